/*
 * Handler type for the MouseMove event, taking buttons, modifier keys and pixel coordinates;
 * hidden from COM.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTaskListWindowEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
}

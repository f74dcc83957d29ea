/*
 * Handler type matching the DblClick event of ICTTAxTaskListWindowEvents; hidden from COM.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTaskListWindowEvents_DblClickEventHandler();
}

/*
 * Handler for KeyUp; a by-reference KeyCode lets handlers change the key.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTaskListWindowEvents_KeyUpEventHandler(ref short KeyCode, short Shift);
}

/*
 * Handler for KeyDown; the by-reference KeyCode lets a handler alter the key.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTestCaseListWindowEvents_KeyDownEventHandler(ref short KeyCode, short Shift);
}

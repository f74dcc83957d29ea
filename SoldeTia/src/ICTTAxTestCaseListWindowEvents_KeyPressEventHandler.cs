/*
 * Handler for KeyPress; the by-reference KeyAscii lets a handler alter the character.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTestCaseListWindowEvents_KeyPressEventHandler(ref short KeyAscii);
}

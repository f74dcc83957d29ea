/*
 * Handler for KeyPress; a by-reference KeyAscii lets handlers change the character.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTaskListWindowEvents_KeyPressEventHandler(ref short KeyAscii);
}

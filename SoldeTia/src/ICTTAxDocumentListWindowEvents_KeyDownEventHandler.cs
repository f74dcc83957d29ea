/*
 * KeyDown callback type: KeyCode 16-bit by reference, Shift input only; hidden from COM.
 */
namespace SoldeTia;

using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ICTTAxDocumentListWindowEvents_KeyDownEventHandler([In, Out, MarshalAs(UnmanagedType.I2)] ref short KeyCode, [In, MarshalAs(UnmanagedType.I2)] short Shift);

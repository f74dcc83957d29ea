/*
 * KeyPress callback type; KeyAscii is 16-bit by reference, hidden from COM.
 */
namespace SoldeTia;

using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ICTTAxRequirementListWindowEvents_KeyPressEventHandler([In, Out, MarshalAs(UnmanagedType.I2)] ref short KeyAscii);

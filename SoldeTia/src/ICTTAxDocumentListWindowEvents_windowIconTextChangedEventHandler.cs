/*
 * Callback type taking the new icon text string, hidden from COM.
 */
namespace SoldeTia;

using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ICTTAxDocumentListWindowEvents_windowIconTextChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string p_iconText);

/*
 * Callback type taking the new window title string, hidden from COM.
 */
namespace SoldeTia;

using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ICTTAxRequirementListWindowEvents_windowTitleChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string p_title);

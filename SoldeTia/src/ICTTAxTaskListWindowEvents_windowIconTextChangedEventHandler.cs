/*
 * Handler for windowIconTextChanged, receiving the new icon text as a BSTR.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTaskListWindowEvents_windowIconTextChangedEventHandler([MarshalAs(UnmanagedType.BStr), In] string p_iconText);
}

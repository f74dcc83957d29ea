/*
 * Handler for windowIconTextChanged, given the new icon text marshalled as a BSTR.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTestCaseListWindowEvents_windowIconTextChangedEventHandler([MarshalAs(UnmanagedType.BStr), In] string p_iconText);
}

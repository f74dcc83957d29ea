/*
 * Handler for windowTitleChanged, given the new title as a BSTR string.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTestCaseListWindowEvents_windowTitleChangedEventHandler([MarshalAs(UnmanagedType.BStr), In] string p_title);
}

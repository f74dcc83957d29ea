/*
 * Handler for objectNameChanged, given the new name marshalled as a BSTR string.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTestCaseListWindowEvents_objectNameChangedEventHandler([MarshalAs(UnmanagedType.BStr), In] string p_objectName);
}

/*
 * Handler for customContextMenuRequested, given the requested position as a QPoint.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTestCaseListWindowEvents_customContextMenuRequestedEventHandler([In] QPoint p_pos);
}

/*
 * Handler type matching the destroyed_1 event of ICTTAxTestCaseListWindowEvents; hidden from COM.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTestCaseListWindowEvents_destroyed_1EventHandler();
}

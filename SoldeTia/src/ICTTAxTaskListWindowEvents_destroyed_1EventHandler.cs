/*
 * Handler type matching the destroyed_1 event of ICTTAxTaskListWindowEvents; hidden from COM.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICTTAxTaskListWindowEvents_destroyed_1EventHandler();
}

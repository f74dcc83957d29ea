/*
 * Parameterless callback type for destroyed_1, kept out of COM visibility.
 */
namespace SoldeTia;

using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ICTTAxDocumentListWindowEvents_destroyed_1EventHandler();

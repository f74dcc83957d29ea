/*
 * Callback type taking a QPoint by value, kept out of COM visibility.
 */
namespace SoldeTia;

using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ICTTAxRequirementListWindowEvents_customContextMenuRequestedEventHandler([In] QPoint p_pos);

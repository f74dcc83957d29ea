/*
 * Parameterless callback type for DblClick, kept out of COM visibility.
 */
namespace SoldeTia;

using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ICTTAxRequirementListWindowEvents_DblClickEventHandler();

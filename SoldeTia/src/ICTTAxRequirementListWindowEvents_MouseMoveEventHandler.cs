/*
 * MouseMove callback type: 16-bit button and shift, then x and y as 32-bit pixel positions; not
 * exposed to COM.
 */
namespace SoldeTia;

using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ICTTAxRequirementListWindowEvents_MouseMoveEventHandler([In, MarshalAs(UnmanagedType.I2)] short Button, [In, MarshalAs(UnmanagedType.I2)] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS"), MarshalAs(UnmanagedType.I4)] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS"), MarshalAs(UnmanagedType.I4)] int y);

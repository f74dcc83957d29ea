/*
 * Dispatch interface of callbacks for the requirement list window's input and state notices, with
 * the same members and DispIds as ICTTAxDocumentListWindowEvents and only a different Guid. Each
 * method is bound through IDispatch by its DispId, so the numbers must stay as declared. The ids
 * -600 to -607 are the standard OLE stock-event DISPIDs for Click, DblClick, KeyDown, KeyPress,
 * KeyUp, MouseDown, MouseMove and MouseUp; the positive ids belong to this object.
 */
namespace SoldeTia;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport(), Guid("EB16E5D0-AEBE-4FE3-BA8B-0F8506AAA036"), TypeLibType((short)0x1000), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]

public interface ICTTAxRequirementListWindowEvents
{
   [DispId(-600), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void Click();
   [DispId(-601), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void DblClick();
   [DispId(-602), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void KeyDown([In, Out, MarshalAs(UnmanagedType.I2)] ref short KeyCode, [In, MarshalAs(UnmanagedType.I2)] short Shift);
   [DispId(-603), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void KeyPress([In, Out, MarshalAs(UnmanagedType.I2)] ref short KeyAscii);
   [DispId(-604), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void KeyUp([In, Out, MarshalAs(UnmanagedType.I2)] ref short KeyCode, [In, MarshalAs(UnmanagedType.I2)] short Shift);
   [DispId(-605), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void MouseDown([In, MarshalAs(UnmanagedType.I2)] short Button, [In, MarshalAs(UnmanagedType.I2)] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS"), MarshalAs(UnmanagedType.I4)] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS"), MarshalAs(UnmanagedType.I4)] int y);
   [DispId(-606), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void MouseMove([In, MarshalAs(UnmanagedType.I2)] short Button, [In, MarshalAs(UnmanagedType.I2)] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS"), MarshalAs(UnmanagedType.I4)] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS"), MarshalAs(UnmanagedType.I4)] int y);
   [DispId(-607), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void MouseUp([In, MarshalAs(UnmanagedType.I2)] short Button, [In, MarshalAs(UnmanagedType.I2)] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS"), MarshalAs(UnmanagedType.I4)] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS"), MarshalAs(UnmanagedType.I4)] int y);
   [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void destroyed_1();
   [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void objectNameChanged([In, MarshalAs(UnmanagedType.BStr)] string p_objectName);
   [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void windowTitleChanged([In, MarshalAs(UnmanagedType.BStr)] string p_title);
   [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void windowIconTextChanged([In, MarshalAs(UnmanagedType.BStr)] string p_iconText);
   [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void customContextMenuRequested([In] QPoint p_pos);
}

/*
 * Dispatch interface through which managed code drives a COM window object: enabling, title, style
 * sheet, focus, visibility, stacking, screen capture and size negotiation. Every call is
 * late-bound through IDispatch and matched by its DispId, so those numbers, not the method names,
 * must stay as declared, and the Guid is the identity COM uses for the interface.
 */
namespace SoldeTia;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// ComImport means the runtime supplies no body here; the instance comes from COM and each call is
/// forwarded to it.
/// </summary>
[ComImport(), Guid("582D49D9-9714-4DA5-A0D6-93A0A758A511"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short)0x1000)]
public interface ICTTAxDocumentListWindow
{
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x29)]
   void setEnabled([In] bool p0);
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2a)]
   void setDisabled([In] bool p0);
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2b)]
   void setWindowModified([In] bool p0);
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2c)]
   void setWindowTitle([In, MarshalAs(UnmanagedType.BStr)] string p0);
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2d)]
   void setStyleSheet([In, MarshalAs(UnmanagedType.BStr)] string p_styleSheet);
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2e)]
   void setFocus();
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2f)]
   void setVisible([In] bool p_visible);
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30)]
   void show();
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x31)]
   void hide();
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(50)]
   bool close();
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x33)]
   void raise();
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x34)]
   void lower();
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x35)]
   [return: MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")]
   stdole.IPictureDisp grab([In, Optional, MarshalAs(UnmanagedType.Struct)] object p_rectangle);
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x36)]
   void AxGetPreferredSize([In, Out, MarshalAs(UnmanagedType.I4)] ref int p_width, [In, Out, MarshalAs(UnmanagedType.I4)] ref int p_height);
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x37)]
   void AxMinimumSizeHint([In, Out, MarshalAs(UnmanagedType.I4)] ref int p_width, [In, Out, MarshalAs(UnmanagedType.I4)] ref int p_height);
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x38)]
   void AxResize([In, MarshalAs(UnmanagedType.I4)] int p_width, [In, MarshalAs(UnmanagedType.I4)] int p_height);
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x39)]
   void AxClose();
}

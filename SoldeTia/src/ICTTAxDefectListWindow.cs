/*
 * Declares a dispatch-only interface for a defect list window control, with the same seventeen
 * members and DispIds 0x29 to 0x39 as the two window classes. Because it is InterfaceIsIDispatch,
 * every call goes through IDispatch::Invoke with the member's DispId. That means the DispIds, not
 * the order of declaration, bind each method, and reordering members here changes nothing while
 * changing a DispId does.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using stdole;

namespace SoldeTia
{
	/// <summary>
	/// The Guid is the identity COM uses when this interface is requested. FDispatchable marks it
	/// as callable through IDispatch.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("AF490B53-E536-44E2-AACD-168949D92310")]
	public interface ICTTAxDefectListWindow
	{
		// Methods
		[DispId(0x29), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void setEnabled([In] bool p0);
		/// <summary>
		/// The parameter names p0 and p_* follow the COM type library as given, and callers pass
		/// values by position.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2a)]
		void setDisabled([In] bool p0);
		[DispId(0x2b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void setWindowModified([In] bool p0);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2c)]
		void setWindowTitle([In, MarshalAs(UnmanagedType.BStr)] string p0);
		/// <summary>
		/// The style sheet string crosses to COM as a BSTR.
		/// </summary>
		[DispId(0x2d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void setStyleSheet([In, MarshalAs(UnmanagedType.BStr)] string p_styleSheet);
		[DispId(0x2e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void setFocus();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2f)]
		void setVisible([In] bool p_visible);
		[DispId(0x30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void show();
		[DispId(0x31), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void hide();
		/// <summary>
		/// DispId(50) in decimal equals 0x32, keeping the numbering continuous between hide and
		/// raise. close is one of two members returning a value, the other being grab.
		/// </summary>
		[DispId(50), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		bool close();
		[DispId(0x33), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void raise();
		[DispId(0x34), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void lower();
		/// <summary>
		/// The return is marshalled as an interface pointer aliased to stdole.IPictureDisp. The
		/// optional rectangle travels as a VARIANT, so it may be omitted.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)]
		[return: MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")]
		IPictureDisp grab([In, Optional, MarshalAs(UnmanagedType.Struct)] object p_rectangle);
		/// <summary>
		/// Both arguments are in/out 32-bit integers. The control reads the caller's values and may
		/// overwrite them.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x36)]
		void AxGetPreferredSize([In, Out, MarshalAs(UnmanagedType.I4)] ref int p_width, [In, Out, MarshalAs(UnmanagedType.I4)] ref int p_height);
		/// <summary>
		/// The minimum size hint comes back through the same two reference parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x37)]
		void AxMinimumSizeHint([In, Out, MarshalAs(UnmanagedType.I4)] ref int p_width, [In, Out, MarshalAs(UnmanagedType.I4)] ref int p_height);
		/// <summary>
		/// AxResize sends its sizes by value and writes nothing back.
		/// </summary>
		[DispId(0x38), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void AxResize([In, MarshalAs(UnmanagedType.I4)] int p_width, [In, MarshalAs(UnmanagedType.I4)] int p_height);
		[DispId(0x39), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void AxClose();
	}
}

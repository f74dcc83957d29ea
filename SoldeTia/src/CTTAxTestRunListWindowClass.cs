/*
 * Gives managed code a class for a second COM window control, with the same members, DispIds and
 * marshalling as the test case list window class but its own Guid and events interface. Each
 * extern method has no managed code: the runtime dispatches the call into the COM object. The
 * class implements the control's interface, its coclass interface and its event interface, so one
 * reference serves for calls and for subscribing to events.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using stdole;

namespace SoldeTia
{
	[ComImport, ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("SoldeTia.ICTTAxTestRunListWindowEvents\0\0"), Guid("DA068ACF-31B4-4349-865B-B5D4A02519C6"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl | TypeLibTypeFlags.FAggregatable)]
	public partial class CTTAxTestRunListWindowClass : ICTTAxTestRunListWindow, CTTAxTestRunListWindow, ICTTAxTestRunListWindowEvents_Event
	{
		// Methods
		[DispId(0x29), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void setEnabled([In] bool p0);
		/// <summary>
		/// setDisabled takes a bool just like setEnabled, at the next DispId, 0x2a (42).
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2a)]
		public extern virtual void setDisabled([In] bool p0);
		[DispId(0x2b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void setWindowModified([In] bool p0);
		/// <summary>
		/// setWindowTitle passes its string to COM as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2c)]
		public extern virtual void setWindowTitle([In, MarshalAs(UnmanagedType.BStr)] string p0);
		[DispId(0x2d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void setStyleSheet([In, MarshalAs(UnmanagedType.BStr)] string p_styleSheet);
		[DispId(0x2e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void setFocus();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2f)]
		public extern virtual void setVisible([In] bool p_visible);
		[DispId(0x30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void show();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x31)]
		public extern virtual void hide();
		/// <summary>
		/// The decimal 50 is 0x32, the slot between hide (0x31) and raise (0x33). The bool result
		/// of close is the control's answer, returned directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
		public extern virtual bool close();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x33)]
		public extern virtual void raise();
		[DispId(0x34), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void lower();
		/// <summary>
		/// grab accepts an optional VARIANT rectangle and returns an OLE picture as IPictureDisp.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)]
		[return: MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")]
		public extern virtual IPictureDisp grab([In, Optional, MarshalAs(UnmanagedType.Struct)] object p_rectangle);
		/// <summary>
		/// Width and height are passed as in/out 32-bit references. Initialise both before the
		/// call, then read back the values the control may have replaced.
		/// </summary>
		[DispId(0x36), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void AxGetPreferredSize([In, Out, MarshalAs(UnmanagedType.I4)] ref int p_width, [In, Out, MarshalAs(UnmanagedType.I4)] ref int p_height);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x37)]
		public extern virtual void AxMinimumSizeHint([In, Out, MarshalAs(UnmanagedType.I4)] ref int p_width, [In, Out, MarshalAs(UnmanagedType.I4)] ref int p_height);
		/// <summary>
		/// AxResize passes its sizes by value, so nothing is written back to the caller.
		/// </summary>
		[DispId(0x38), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void AxResize([In, MarshalAs(UnmanagedType.I4)] int p_width, [In, MarshalAs(UnmanagedType.I4)] int p_height);
		/// <summary>
		/// AxClose is last in the sequence, at DispId 0x39 (57).
		/// </summary>
		[DispId(0x39), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void AxClose();
	}	
}

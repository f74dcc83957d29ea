/*
 * Describes the events a defect list window control fires to its clients, and a delegate type for
 * each event so managed handlers can subscribe. The mouse and keyboard events use the standard OLE
 * stock DISPIDs -600 to -607, while the control's own events use small positive DispIds. Each
 * delegate has the same parameters as the event member of the same name, so a handler's signature
 * matches what the COM object sends.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using stdole;

namespace SoldeTia
{
	/// <summary>
	/// As an IDispatch interface, the COM source calls these members through Invoke using their
	/// DispIds. A sink must answer to those numbers, not to the names.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("FC6F3A1B-A9CE-46C0-A8AC-C7492BEBCCAE"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface ICTTAxDefectListWindowEvents
	{
		// Methods
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-600)]
		void Click();
		/// <summary>
		/// -601 is the stock DblClick DISPID, one below Click at -600.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-601)]
		void DblClick();
		/// <summary>
		/// KeyCode is passed by reference, so a handler can change the value the control sees after
		/// the event. Shift is passed by value.
		/// </summary>
		[DispId(-602), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void KeyDown(ref short KeyCode, short Shift);
		/// <summary>
		/// KeyPress, at -603, also takes its character code by reference.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-603)]
		void KeyPress(ref short KeyAscii);
		[DispId(-604), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void KeyUp(ref short KeyCode, short Shift);
		/// <summary>
		/// The mouse events, at -605 to -607, share one shape. x and y are pixel positions, as
		/// their OLE_XPOS_PIXELS and OLE_YPOS_PIXELS aliases state.
		/// </summary>
		[DispId(-605), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
		[DispId(-606), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
		[DispId(-607), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
		/// <summary>
		/// The custom events use DispIds 2, 3, 4, 6 and 7. 5 is not used here, so a sink must not
		/// assume the numbers are contiguous.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void destroyed_1();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
		void objectNameChanged([In, MarshalAs(UnmanagedType.BStr)] string p_objectName);
		/// <summary>
		/// The new title arrives as a BSTR and is marshalled to a managed string.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
		void windowTitleChanged([In, MarshalAs(UnmanagedType.BStr)] string p_title);
		[DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void windowIconTextChanged([In, MarshalAs(UnmanagedType.BStr)] string p_iconText);
		/// <summary>
		/// The position is passed as a QPoint value.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
		void customContextMenuRequested([In] QPoint p_pos);
	}
	
	/// <summary>
	/// Each delegate is ComVisible(false), so it is a managed-only type and is never exported to
	/// COM. This one matches Click, which has no arguments.
	/// </summary>
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_ClickEventHandler();
	
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_DblClickEventHandler();
	
	/// <summary>
	/// The ref on KeyCode is kept in the delegate, so a handler's change flows back to the control
	/// just as it would through the interface.
	/// </summary>
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_KeyDownEventHandler(ref short KeyCode, short Shift);
	
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_KeyPressEventHandler(ref short KeyAscii);
	
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_KeyUpEventHandler(ref short KeyCode, short Shift);
	
	/// <summary>
	/// The mouse delegates repeat the pixel aliases on x and y so their signatures match the
	/// interface members exactly.
	/// </summary>
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
	
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
	
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_MouseUpEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
	
	/// <summary>
	/// The delegates are not declared in the same order as the interface members, but each still
	/// pairs with the member of the same name.
	/// </summary>
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_customContextMenuRequestedEventHandler([In] QPoint p_pos);
	
	/// <summary>
	/// destroyed_1 has no arguments, like Click and DblClick.
	/// </summary>
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_destroyed_1EventHandler();
	
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_objectNameChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string p_objectName);
	
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_windowIconTextChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string p_iconText);
	
	/// <summary>
	/// windowTitleChanged delivers the title as a BSTR-marshalled string, the same as the interface
	/// member.
	/// </summary>
	[ComVisible(false)]
	public delegate void ICTTAxDefectListWindowEvents_windowTitleChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string p_title);
	
}

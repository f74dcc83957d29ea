/*
 * Wraps an ActiveX control class that COM can create and aggregate, identified by the Guid.
 * Constructing it with new asks COM for that object, and every member forwards there, so this
 * class holds no state and enforces no call order. The extern methods have no managed body; the
 * runtime makes each call, and each DispId (41 to 57) is the number late-bound callers use.
 * ClassInterfaceType.None means no class interface is generated, so callers reach the members
 * through the implemented interfaces, and ComSourceInterfaces links the events interface to the
 * _Event interface that handlers subscribe through.
 */
namespace SoldeTia;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using stdole;

[ComSourceInterfaces(typeof(ICTTAxDefectListWindowEvents))]
[Guid("35CECC4B-6DE7-4273-9912-7036D45AFC42")]
[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl | TypeLibTypeFlags.FAggregatable)]
[ClassInterface(ClassInterfaceType.None)]
[ComImport]
public partial class CTTAxDefectListWindowClass :
  ICTTAxDefectListWindow,
  CTTAxDefectListWindow,
  ICTTAxDefectListWindowEvents_Event
{
  /// <summary>
  /// InternalCall with MethodCodeType.Runtime makes the runtime supply the call into the COM
  /// object. PreserveSig keeps the declared signature as the native one instead of adding a hidden
  /// HRESULT return.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(41)]
  public virtual extern void setEnabled([In] bool p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(42)]
  public virtual extern void setDisabled([In] bool p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(43)]
  public virtual extern void setWindowModified([In] bool p0);

  /// <summary>
  /// The title is marshaled as a BSTR, so a null string reaches the COM object as a null BSTR, not
  /// an empty one.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(44)]
  public virtual extern void setWindowTitle([In, MarshalAs(UnmanagedType.BStr)] string p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(45)]
  public virtual extern void setStyleSheet([In, MarshalAs(UnmanagedType.BStr)] string p_styleSheet);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(46)]
  public virtual extern void setFocus();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(47)]
  public virtual extern void setVisible([In] bool p_visible);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(48)]
  public virtual extern void show();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(49)]
  public virtual extern void hide();

  /// <summary>
  /// Unlike the other window commands, this one hands back the COM object's bool result, which
  /// callers can check after asking for the close.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(50)]
  public virtual extern bool close();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(51)]
  public virtual extern void raise();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(52)]
  public virtual extern void lower();

  /// <summary>
  /// The rectangle travels as a VARIANT and is marked optional, so callers may leave it out; the
  /// result is a stdole IPictureDisp.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)]
  [return: ComAliasName("stdole.IPictureDisp")]
  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(53)]
  public virtual extern IPictureDisp grab([Optional, In, MarshalAs(UnmanagedType.Struct)] object p_rectangle);

  /// <summary>
  /// Both sizes go in and come back by reference. The caller's values are sent to the COM object
  /// and replaced by what it writes, so with int w = 0, h = 0, w and h may hold new numbers after
  /// the call.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(54)]
  public virtual extern void AxGetPreferredSize([In, Out] ref int p_width, [In, Out] ref int p_height);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(55)]
  public virtual extern void AxMinimumSizeHint([In, Out] ref int p_width, [In, Out] ref int p_height);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(56)]
  public virtual extern void AxResize([In] int p_width, [In] int p_height);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(57)]
  public virtual extern void AxClose();
}

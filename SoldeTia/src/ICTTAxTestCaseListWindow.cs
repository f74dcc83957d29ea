/*
 * Declares a dispatch-only COM interface that managed code uses to drive a test case list window
 * hosted as a COM object. Calls are resolved by DispId through IDispatch, so the DispId values
 * rather than member order must match the object's type library. The members cover enabling,
 * titling, styling, visibility, stacking, closing, capturing the window as a picture and
 * negotiating its size. The managed side keeps no state.
 */
namespace SoldeTia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceType 2 routes calls through IDispatch, and TypeLibType 4096 flags the interface as
    /// dispatchable. The Guid is how COM finds this interface, so it must not change.
    /// </summary>
    [Guid("2A2B4893-71DA-41A4-8F54-45D0FA5D75DF")]
    [TypeLibType(4096)]
    [ComImport]
    [InterfaceType(2)]
    public interface ICTTAxTestCaseListWindow
    {
        [DispId(0x29), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void setEnabled([In] bool p0);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2a)]
        void setDisabled([In] bool p0);
        [DispId(0x2b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void setWindowModified([In] bool p0);
        [DispId(0x2c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void setWindowTitle([MarshalAs(UnmanagedType.BStr), In] string p0);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2d)]
        void setStyleSheet([In, MarshalAs(UnmanagedType.BStr)] string p_styleSheet);
        [DispId(0x2e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void setFocus();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2f)]
        void setVisible([In] bool p_visible);
        [DispId(0x30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void show();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x31)]
        void hide();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(50)]
        bool close();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x33)]
        void raise();
        [DispId(0x34), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void lower();
        /// <summary>
        /// Returns the captured image as an IPictureDisp. The rectangle is marshalled as a VARIANT
        /// and can be left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x35)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [return: ComAliasName("stdole.IPictureDisp")]
        stdole.IPictureDisp grab([In, Optional, MarshalAs(UnmanagedType.Struct)] object p_rectangle);
        /// <summary>
        /// Width and height are in/out by reference: the caller's values are sent, and whatever the
        /// object writes replaces them on return.
        /// </summary>
        [DispId(0x36), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AxGetPreferredSize([In, Out] ref int p_width, [In, Out] ref int p_height);
        [DispId(0x37), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AxMinimumSizeHint([In, Out] ref int p_width, [In, Out] ref int p_height);
        [DispId(0x38), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AxResize([In] int p_width, [In] int p_height);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x39)]
        void AxClose();
    }
}

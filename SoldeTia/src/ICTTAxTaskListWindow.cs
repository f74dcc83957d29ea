/*
 * Declares a dispatch-only COM interface that managed code uses to drive a task list window hosted
 * as a COM object. Each call is routed by its DispId through IDispatch rather than by member
 * order, so the DispId values must match the object's type library. The members enable, title,
 * style, show, stack and close the window, capture it as a picture and negotiate its size. No
 * state is kept on the managed side.
 */
namespace SoldeTia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceType 2 makes the runtime call through IDispatch, and TypeLibType 4096 marks the
    /// interface dispatchable. The Guid identifies the interface to COM, so changing it breaks the
    /// binding.
    /// </summary>
    [Guid("1F642F28-D15D-41F3-839B-9B75EFD789B9")]
    [TypeLibType(4096)]
    [ComImport]
    [InterfaceType(2)]
    public interface ICTTAxTaskListWindow
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x29)]
        void setEnabled([In] bool p0);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2a)]
        void setDisabled([In] bool p0);
        [DispId(0x2b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void setWindowModified([In] bool p0);
        [DispId(0x2c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void setWindowTitle([In, MarshalAs(UnmanagedType.BStr)] string p0);
        [DispId(0x2d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void setStyleSheet([In, MarshalAs(UnmanagedType.BStr)] string p_styleSheet);
        [DispId(0x2e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void setFocus();
        [DispId(0x2f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void setVisible([In] bool p_visible);
        [DispId(0x30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void show();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x31)]
        void hide();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(50)]
        bool close();
        [DispId(0x33), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void raise();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x34)]
        void lower();
        /// <summary>
        /// The captured image comes back as an IPictureDisp. The rectangle travels as a VARIANT and
        /// may be omitted.
        /// </summary>
        [DispId(0x35), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: ComAliasName("stdole.IPictureDisp")]
        [return: MarshalAs(UnmanagedType.Interface)]
        stdole.IPictureDisp grab([MarshalAs(UnmanagedType.Struct), In, Optional] object p_rectangle);
        /// <summary>
        /// Both sizes are passed by reference in both directions: the caller's values go in and the
        /// values the object writes come back.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x36)]
        void AxGetPreferredSize([In, Out] ref int p_width, [Out, In] ref int p_height);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x37)]
        void AxMinimumSizeHint([Out, In] ref int p_width, [In, Out] ref int p_height);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x38)]
        void AxResize([In] int p_width, [In] int p_height);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x39)]
        void AxClose();
    }
}

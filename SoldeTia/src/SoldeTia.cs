/*
 * Declares the managed view of a COM control's automation interfaces: one interface for calling
 * the control, one for the events it raises, delegates matching each event, a cursor enumeration
 * and three plain integer structs. Both interfaces are ComImport and IDispatch-only, so calls and
 * events are routed through IDispatch::Invoke by each member's DispId rather than by vtable
 * position. An event sink implements the events interface, and the delegates repeat those
 * signatures so handlers can be attached in managed code.
 */
namespace SoldeTia
{
    using System.Runtime.InteropServices;
    using stdole;


    /// <summary>
    /// Event source interface: a sink implementing it is matched to the control by this Guid. The
    /// ids -600 to -607 are the standard OLE stock ids for click, key and mouse events. Because
    /// KeyCode and KeyAscii are passed by ref, a handler can change the key value seen by the
    /// control.
    /// </summary>
    [Guid("F00D5B20-CBCD-49CD-903A-348E9CCAAEA0")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICTTAxTestRunListWindowEvents
    {

        // Click event
        [DispId(-600)]
        void Click();

        // DblClick event
        [DispId(-601)]
        void DblClick();

        // KeyDown event
        [DispId(-602)]
        void KeyDown(ref short KeyCode, short Shift);

        // KeyPress event
        [DispId(-603)]
        void KeyPress(ref short KeyAscii);

        // KeyUp event
        [DispId(-604)]
        void KeyUp(ref short KeyCode, short Shift);

        // MouseDown event
        [DispId(-605)]
        void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

        // MouseMove event
        [DispId(-606)]
        void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

        // MouseUp event
        [DispId(-607)]
        void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

        /// <summary>
        /// Unlike the negative stock ids above, ids 2 to 7 are specific to this control; 5 does not
        /// appear in this interface. Each number must equal the control's own id, or Invoke will
        /// reach a different event or none.
        /// </summary>
        [DispId(2)]
        void destroyed_1();

        /// <summary>
        /// BStr marshaling turns the incoming BSTR into a managed string for the handler.
        /// </summary>
        [DispId(3)]
        void objectNameChanged([In, MarshalAs(UnmanagedType.BStr)] string p_objectName);

        [DispId(4)]
        void windowTitleChanged([In, MarshalAs(UnmanagedType.BStr)] string p_title);

        [DispId(6)]
        void windowIconTextChanged([In, MarshalAs(UnmanagedType.BStr)] string p_iconText);

        /// <summary>
        /// The point arrives by value as two 4-byte ints laid out as in QPoint below.
        /// </summary>
        [DispId(7)]
        void customContextMenuRequested([In] QPoint p_pos);
    }

    /// <summary>
    /// Method interface of the control, again dispatched only by DispId, so listing order here is
    /// free but ids 41 to 57 must match the control.
    /// </summary>
    [Guid("5E921304-EB03-4567-8648-E8E7513D68A5")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICTTAxTestRunListWindow
    {

        [DispId(41)]
        void setEnabled([In] bool p0);

        [DispId(42)]
        void setDisabled([In] bool p0);

        [DispId(43)]
        void setWindowModified([In] bool p0);

        [DispId(44)]
        void setWindowTitle([In, MarshalAs(UnmanagedType.BStr)] string p0);

        [DispId(45)]
        void setStyleSheet([In, MarshalAs(UnmanagedType.BStr)] string p_styleSheet);

        [DispId(46)]
        void setFocus();

        [DispId(47)]
        void setVisible([In] bool p_visible);

        [DispId(48)]
        void show();

        [DispId(49)]
        void hide();

        /// <summary>
        /// The returned bool comes from the control over Invoke.
        /// </summary>
        [DispId(50)]
        bool close();

        [DispId(51)]
        void raise();

        [DispId(52)]
        void lower();

        /// <summary>
        /// p_rectangle is marshaled as a VARIANT; leaving it out passes a missing-argument VARIANT,
        /// so the control falls back to its own default region. The picture returns as
        /// IPictureDisp.
        /// </summary>
        [DispId(53)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [return: ComAliasName("stdole.IPictureDisp")]
        stdole.IPictureDisp grab([In, Optional, MarshalAs(UnmanagedType.Struct)] object p_rectangle);

        /// <summary>
        /// Both sizes are in/out: the caller's values go in and the control writes its results back
        /// into the same variables.
        /// </summary>
        [DispId(54)]
        void AxGetPreferredSize([In, Out] ref int p_width, [In, Out] ref int p_height);

        [DispId(55)]
        void AxMinimumSizeHint([In, Out] ref int p_width, [In, Out] ref int p_height);

        /// <summary>
        /// Width and height go by value as plain ints, with no unit conversion in the marshaling.
        /// </summary>
        [DispId(56)]
        void AxResize([In] int p_width, [In] int p_height);

        [DispId(57)]
        void AxClose();
    }

    /// <summary>
    /// Cursor shapes numbered 0 to 16 with no gaps, so a raw int in that range maps to exactly one
    /// member.
    /// </summary>
    public enum MousePointer
    {
        ArrowCursor = 0,
        UpArrowCursor = 1,
        CrossCursor = 2,
        WaitCursor = 3,
        IBeamCursor = 4,
        SizeVerCursor = 5,
        SizeHorCursor = 6,
        SizeBDiagCursor = 7,
        SizeFDiagCursor = 8,
        SizeAllCursor = 9,
        BlankCursor = 10,
        SplitVCursor = 11,
        SplitHCursor = 12,
        PointingHandCursor = 13,
        ForbiddenCursor = 14,
        WhatsThisCursor = 15,
        BusyCursor = 16,
    }

    /// <summary>
    /// ComVisible(false) keeps the delegates out of any exported type library; each one copies an
    /// event signature above, including ref and marshaling attributes.
    /// </summary>
    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_ClickEventHandler();

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_DblClickEventHandler();

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_KeyDownEventHandler(ref short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_KeyPressEventHandler(ref short KeyAscii);

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_KeyUpEventHandler(ref short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_MouseUpEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_destroyed_1EventHandler();

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_objectNameChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string p_objectName);

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_windowTitleChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string p_title);

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_windowIconTextChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string p_iconText);

    [ComVisible(false)]
    public delegate void ICTTAxTestRunListWindowEvents_customContextMenuRequestedEventHandler([In] QPoint p_pos);

    /// <summary>
    /// Sequential layout of two ints with Pack 4 gives an 8-byte block with no padding, matching
    /// the native point.
    /// </summary>
    [Guid("3BE838A3-3FAC-BFC4-4C6C-37C44D030252")]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct QPoint
    {
        public int x;

        public int y;
    }

    /// <summary>
    /// Stores four edges, not a width and height; the 16-byte layout follows field order, so
    /// reordering fields changes the native meaning.
    /// </summary>
    [Guid("34030F30-E359-4FE6-AB82-39766F5D91EE")]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct QRect
    {
        public int left;

        public int top;

        public int right;

        public int bottom;
    }

    /// <summary>
    /// Two ints, 8 bytes, in width-then-height order.
    /// </summary>
    [Guid("CB5F84B3-29E5-491D-BA18-5472488EEFBA")]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct QSize
    {
        public int width;

        public int height;
    }
}

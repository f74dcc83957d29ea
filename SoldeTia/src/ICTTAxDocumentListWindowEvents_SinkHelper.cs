/*
 * Receives events from a document list window and hands each one to a matching delegate field, so
 * managed code can subscribe by storing handlers in those fields. Each event method checks only
 * its own field and does nothing when that field is null, so events with no subscriber are
 * dropped. Handlers get the arguments as given, and ref arguments let them write values back to
 * the raiser.
 */
namespace SoldeTia {
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM callers reach the
    /// object only through the events interface it implements.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class ICTTAxDocumentListWindowEvents_SinkHelper : ICTTAxDocumentListWindowEvents {
        /// <summary>
        /// There is one public field per event: outside code assigns or combines a delegate here,
        /// and the event method of the same name invokes it.
        /// </summary>
        public ICTTAxDocumentListWindowEvents_ClickEventHandler m_ClickDelegate;
        public ICTTAxDocumentListWindowEvents_DblClickEventHandler m_DblClickDelegate;
        public ICTTAxDocumentListWindowEvents_KeyDownEventHandler m_KeyDownDelegate;
        public ICTTAxDocumentListWindowEvents_KeyPressEventHandler m_KeyPressDelegate;
        public ICTTAxDocumentListWindowEvents_KeyUpEventHandler m_KeyUpDelegate;
        public ICTTAxDocumentListWindowEvents_MouseDownEventHandler m_MouseDownDelegate;
        public ICTTAxDocumentListWindowEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public ICTTAxDocumentListWindowEvents_MouseUpEventHandler m_MouseUpDelegate;
        public ICTTAxDocumentListWindowEvents_destroyed_1EventHandler m_destroyed_1Delegate;
        public ICTTAxDocumentListWindowEvents_objectNameChangedEventHandler m_objectNameChangedDelegate;
        public ICTTAxDocumentListWindowEvents_windowTitleChangedEventHandler m_windowTitleChangedDelegate;
        public ICTTAxDocumentListWindowEvents_windowIconTextChangedEventHandler m_windowIconTextChangedDelegate;
        public ICTTAxDocumentListWindowEvents_customContextMenuRequestedEventHandler m_customContextMenuRequestedDelegate;
        /// <summary>
        /// This integer is kept alongside the handlers. The class sets it only in the constructor,
        /// to zero, and leaves any later use to other code.
        /// </summary>
        public int m_dwCookie;
        public void Click() {
            if ((m_ClickDelegate != null)) {
                this.m_ClickDelegate();
            }
        }
        public void DblClick() {
            if ((m_DblClickDelegate != null)) {
                this.m_DblClickDelegate();
            }
        }
        /// <summary>
        /// The first argument is passed by ref, so a handler that changes it changes the value the
        /// raiser sees once the call returns.
        /// </summary>
        public void KeyDown(ref short a, short b) {
            if ((m_KeyDownDelegate != null)) {
                this.m_KeyDownDelegate(ref a, b);
            }
        }
        /// <summary>
        /// The single argument is passed through by ref, as in KeyDown, so a handler can replace
        /// it.
        /// </summary>
        public void KeyPress(ref short a) {
            if ((m_KeyPressDelegate != null)) {
                this.m_KeyPressDelegate(ref a);
            }
        }
        public void KeyUp(ref short a, short b) {
            if ((m_KeyUpDelegate != null)) {
                this.m_KeyUpDelegate(ref a, b);
            }
        }
        /// <summary>
        /// The four arguments go to the handler in the same order, and nothing here checks or
        /// changes them.
        /// </summary>
        public void MouseDown(short a, short b, int c, int d) {
            if ((m_MouseDownDelegate != null)) {
                this.m_MouseDownDelegate(a, b, c, d);
            }
        }
        public void MouseMove(short a, short b, int c, int d) {
            if ((m_MouseMoveDelegate != null)) {
                this.m_MouseMoveDelegate(a, b, c, d);
            }
        }
        public void MouseUp(short a, short b, int c, int d) {
            if ((m_MouseUpDelegate != null)) {
                this.m_MouseUpDelegate(a, b, c, d);
            }
        }
        public void destroyed_1() {
            if ((m_destroyed_1Delegate != null)) {
                this.m_destroyed_1Delegate();
            }
        }
        /// <summary>
        /// The string reaches the handler exactly as received, including a null value.
        /// </summary>
        public void objectNameChanged(string a) {
            if ((m_objectNameChangedDelegate != null)) {
                this.m_objectNameChangedDelegate(a);
            }
        }
        public void windowTitleChanged(string a) {
            if ((m_windowTitleChangedDelegate != null)) {
                this.m_windowTitleChangedDelegate(a);
            }
        }
        public void windowIconTextChanged(string a) {
            if ((m_windowIconTextChangedDelegate != null)) {
                this.m_windowIconTextChangedDelegate(a);
            }
        }
        public void customContextMenuRequested(QPoint a) {
            if ((m_customContextMenuRequestedDelegate != null)) {
                this.m_customContextMenuRequestedDelegate(a);
            }
        }
        /// <summary>
        /// Being internal, the helper can only be built from this assembly. Every field starts
        /// null, so each event method is a no-op until a handler is assigned.
        /// </summary>
        internal ICTTAxDocumentListWindowEvents_SinkHelper() {
            m_dwCookie = 0;
            m_ClickDelegate = null;
            m_DblClickDelegate = null;
            m_KeyDownDelegate = null;
            m_KeyPressDelegate = null;
            m_KeyUpDelegate = null;
            m_MouseDownDelegate = null;
            m_MouseMoveDelegate = null;
            m_MouseUpDelegate = null;
            m_destroyed_1Delegate = null;
            m_objectNameChangedDelegate = null;
            m_windowTitleChangedDelegate = null;
            m_windowIconTextChangedDelegate = null;
            m_customContextMenuRequestedDelegate = null;
        }
    }
}

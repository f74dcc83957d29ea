/*
 * Implements ICTTAxTestCaseListWindowEvents by forwarding each event method to the delegate held
 * in its matching public field, and does nothing when that field is null. Code holding an instance
 * assigns or combines the delegates directly, because no method here sets them after construction.
 * The constructor is internal, so only code in the same assembly can create an instance, and it
 * starts with every delegate null and m_dwCookie at 0. ClassInterfaceType.None means COM sees the
 * class only through the interfaces it implements, with no generated class interface, and FHidden
 * hides the type from type library browsers.
 */
namespace SoldeTia {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ICTTAxTestCaseListWindowEvents_SinkHelper
    ///</summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ICTTAxTestCaseListWindowEvents_SinkHelper : ICTTAxTestCaseListWindowEvents {
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_ClickEventHandler m_ClickDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_DblClickEventHandler m_DblClickDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_KeyDownEventHandler m_KeyDownDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_KeyPressEventHandler m_KeyPressDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_KeyUpEventHandler m_KeyUpDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_MouseDownEventHandler m_MouseDownDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_MouseUpEventHandler m_MouseUpDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_destroyed_1EventHandler m_destroyed_1Delegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_objectNameChangedEventHandler m_objectNameChangedDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_windowTitleChangedEventHandler m_windowTitleChangedDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_windowIconTextChangedEventHandler m_windowIconTextChangedDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public ICTTAxTestCaseListWindowEvents_customContextMenuRequestedEventHandler m_customContextMenuRequestedDelegate;
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Click
        ///</summary>
        public void Click() {
            // The field is copied to a local before the null check, so another thread clearing
            // m_ClickDelegate between the check and the call cannot cause a
            // NullReferenceException. If several handlers were combined into the delegate, each
            // runs in order, and an exception from one skips the rest and propagates to the caller
            // of Click.
            ICTTAxTestCaseListWindowEvents_ClickEventHandler tempDelegate = m_ClickDelegate;
            if ((tempDelegate != null)) {
                tempDelegate();
            }
        }
        
        /// <summary>
        /// DblClick
        ///</summary>
        public void DblClick() {
            // Uses the same local-copy pattern as Click, so with no handler assigned, DblClick
            // returns at once without effect.
            ICTTAxTestCaseListWindowEvents_DblClickEventHandler tempDelegate = m_DblClickDelegate;
            if ((tempDelegate != null)) {
                tempDelegate();
            }
        }
        
        /// <summary>
        /// KeyDown
        ///</summary>
        public void KeyDown(ref short a, short b) {
            // Because a is passed by ref, a handler that assigns to it changes the caller's value
            // when KeyDown returns, while b arrives by value and any change to it stays inside the
            // handler. With no handler, a comes back unchanged; for example, a caller passing 65
            // still holds 65.
            ICTTAxTestCaseListWindowEvents_KeyDownEventHandler tempDelegate = m_KeyDownDelegate;
            if ((tempDelegate != null)) {
                tempDelegate(ref a, b);
            }
        }
        
        /// <summary>
        /// KeyPress
        ///</summary>
        public void KeyPress(ref short a) {
            // KeyPress passes a by ref just as KeyDown does, so the last handler in a combined
            // delegate to write a decides what the caller sees.
            ICTTAxTestCaseListWindowEvents_KeyPressEventHandler tempDelegate = m_KeyPressDelegate;
            if ((tempDelegate != null)) {
                tempDelegate(ref a);
            }
        }
        
        /// <summary>
        /// KeyUp
        ///</summary>
        public void KeyUp(ref short a, short b) {
            // KeyUp mirrors KeyDown: a handler's write to a flows back to the caller, and b is
            // read-only as far as the caller can tell.
            ICTTAxTestCaseListWindowEvents_KeyUpEventHandler tempDelegate = m_KeyUpDelegate;
            if ((tempDelegate != null)) {
                tempDelegate(ref a, b);
            }
        }
        
        /// <summary>
        /// MouseDown
        ///</summary>
        public void MouseDown(short a, short b, int c, int d) {
            // The four values reach the handler unchanged and nothing flows back, since none of
            // them is passed by ref.
            ICTTAxTestCaseListWindowEvents_MouseDownEventHandler tempDelegate = m_MouseDownDelegate;
            if ((tempDelegate != null)) {
                tempDelegate(a, b, c, d);
            }
        }
        
        /// <summary>
        /// MouseMove
        ///</summary>
        public void MouseMove(short a, short b, int c, int d) {
            // MouseMove has the same signature and pass-through behaviour as MouseDown, only with
            // its own delegate field.
            ICTTAxTestCaseListWindowEvents_MouseMoveEventHandler tempDelegate = m_MouseMoveDelegate;
            if ((tempDelegate != null)) {
                tempDelegate(a, b, c, d);
            }
        }
        
        /// <summary>
        /// MouseUp
        ///</summary>
        public void MouseUp(short a, short b, int c, int d) {
            // MouseUp likewise forwards its four arguments unchanged to m_MouseUpDelegate, when
            // that field is set.
            ICTTAxTestCaseListWindowEvents_MouseUpEventHandler tempDelegate = m_MouseUpDelegate;
            if ((tempDelegate != null)) {
                tempDelegate(a, b, c, d);
            }
        }
        
        /// <summary>
        /// destroyed_1
        ///</summary>
        public void destroyed_1() {
            // destroyed_1 takes no arguments, so the handler learns only that the event fired.
            ICTTAxTestCaseListWindowEvents_destroyed_1EventHandler tempDelegate = m_destroyed_1Delegate;
            if ((tempDelegate != null)) {
                tempDelegate();
            }
        }
        
        /// <summary>
        /// objectNameChanged
        ///</summary>
        public void objectNameChanged(string a) {
            // The string is handed over as received, with no check or copy, so whatever value
            // arrives here is exactly what the handler gets.
            ICTTAxTestCaseListWindowEvents_objectNameChangedEventHandler tempDelegate = m_objectNameChangedDelegate;
            if ((tempDelegate != null)) {
                tempDelegate(a);
            }
        }
        
        /// <summary>
        /// windowTitleChanged
        ///</summary>
        public void windowTitleChanged(string a) {
            // windowTitleChanged forwards its string in the same way as objectNameChanged.
            ICTTAxTestCaseListWindowEvents_windowTitleChangedEventHandler tempDelegate = m_windowTitleChangedDelegate;
            if ((tempDelegate != null)) {
                tempDelegate(a);
            }
        }
        
        /// <summary>
        /// windowIconTextChanged
        ///</summary>
        public void windowIconTextChanged(string a) {
            // windowIconTextChanged is another single-string pass-through, with its own delegate
            // field.
            ICTTAxTestCaseListWindowEvents_windowIconTextChangedEventHandler tempDelegate = m_windowIconTextChangedDelegate;
            if ((tempDelegate != null)) {
                tempDelegate(a);
            }
        }
        
        /// <summary>
        /// customContextMenuRequested
        ///</summary>
        public void customContextMenuRequested(QPoint a) {
            // The QPoint argument goes to the handler as is, and the method shows the same
            // null-skipping behaviour as the other event methods.
            ICTTAxTestCaseListWindowEvents_customContextMenuRequestedEventHandler tempDelegate = m_customContextMenuRequestedDelegate;
            if ((tempDelegate != null)) {
                tempDelegate(a);
            }
        }
        
        /// <summary>
        /// ICTTAxTestCaseListWindowEvents_SinkHelper
        ///</summary>
        internal ICTTAxTestCaseListWindowEvents_SinkHelper() {
            // These assignments repeat the values the runtime already gives fields, so a new
            // instance ignores every event until a delegate is assigned.
            this.m_dwCookie = 0;
            this.m_ClickDelegate = null;
            this.m_DblClickDelegate = null;
            this.m_KeyDownDelegate = null;
            this.m_KeyPressDelegate = null;
            this.m_KeyUpDelegate = null;
            this.m_MouseDownDelegate = null;
            this.m_MouseMoveDelegate = null;
            this.m_MouseUpDelegate = null;
            this.m_destroyed_1Delegate = null;
            this.m_objectNameChangedDelegate = null;
            this.m_windowTitleChangedDelegate = null;
            this.m_windowIconTextChangedDelegate = null;
            this.m_customContextMenuRequestedDelegate = null;
        }
    }
}

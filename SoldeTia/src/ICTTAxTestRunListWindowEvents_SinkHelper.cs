/*
 * Receives event calls through the ICTTAxTestRunListWindowEvents interface and forwards each one
 * to the matching public delegate field. A field left null makes that event a silent no-op. The
 * fields and m_dwCookie are the only state, and code outside the class sets them. Warning 1591,
 * for public members without XML comments, is turned off for the file and restored at its end.
 */
#pragma warning disable 1591

namespace SoldeTia
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Event sink helper for the ICTTAxTestRunListWindowEvents interface.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class ICTTAxTestRunListWindowEvents_SinkHelper : ICTTAxTestRunListWindowEvents
    {
        
        /// <summary>
        /// Each delegate field maps to exactly one interface method of matching name. Assigning a
        /// field subscribes to that event, and setting it back to null unsubscribes, so one sink
        /// holds at most one delegate per event.
        /// </summary>
        public ICTTAxTestRunListWindowEvents_ClickEventHandler m_ClickDelegate;
        
        public ICTTAxTestRunListWindowEvents_DblClickEventHandler m_DblClickDelegate;
        
        public ICTTAxTestRunListWindowEvents_KeyDownEventHandler m_KeyDownDelegate;
        
        public ICTTAxTestRunListWindowEvents_KeyPressEventHandler m_KeyPressDelegate;
        
        public ICTTAxTestRunListWindowEvents_KeyUpEventHandler m_KeyUpDelegate;
        
        public ICTTAxTestRunListWindowEvents_MouseDownEventHandler m_MouseDownDelegate;
        
        public ICTTAxTestRunListWindowEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        
        public ICTTAxTestRunListWindowEvents_MouseUpEventHandler m_MouseUpDelegate;
        
        public ICTTAxTestRunListWindowEvents_destroyed_1EventHandler m_destroyed_1Delegate;
        
        public ICTTAxTestRunListWindowEvents_objectNameChangedEventHandler m_objectNameChangedDelegate;
        
        public ICTTAxTestRunListWindowEvents_windowTitleChangedEventHandler m_windowTitleChangedDelegate;
        
        public ICTTAxTestRunListWindowEvents_windowIconTextChangedEventHandler m_windowIconTextChangedDelegate;
        
        public ICTTAxTestRunListWindowEvents_customContextMenuRequestedEventHandler m_customContextMenuRequestedDelegate;
        
        /// <summary>
        /// Starts at zero in the constructor; nothing else in this class writes or reads it.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Every forwarder uses this shape: read the field, check for null, then invoke it. An
        /// event that arrives with no handler assigned returns without error instead of throwing
        /// NullReferenceException.
        /// </summary>
        public void Click()
        {
            if ((this.m_ClickDelegate != null))
            {
                this.m_ClickDelegate();
            }
        }
        
        public void DblClick()
        {
            if ((this.m_DblClickDelegate != null))
            {
                this.m_DblClickDelegate();
            }
        }
        
        /// <summary>
        /// The handler receives a by ref, so any value it writes into a is passed back out through
        /// KeyDown's own ref parameter to its caller. For example, a handler that sets a to 0 makes
        /// KeyDown return with a equal to 0, while b is passed by value only.
        /// </summary>
        public void KeyDown(ref short a, short b)
        {
            if ((this.m_KeyDownDelegate != null))
            {
                this.m_KeyDownDelegate(ref a, b);
            }
        }
        
        /// <summary>
        /// Same ref pass-through as KeyDown: a handler can replace a, and the change reaches
        /// KeyPress's caller.
        /// </summary>
        public void KeyPress(ref short a)
        {
            if ((this.m_KeyPressDelegate != null))
            {
                this.m_KeyPressDelegate(ref a);
            }
        }
        
        public void KeyUp(ref short a, short b)
        {
            if ((this.m_KeyUpDelegate != null))
            {
                this.m_KeyUpDelegate(ref a, b);
            }
        }
        
        /// <summary>
        /// All four arguments go to the handler unchanged and in the same order; the two short
        /// values come before the two int values.
        /// </summary>
        public void MouseDown(short a, short b, int c, int d)
        {
            if ((this.m_MouseDownDelegate != null))
            {
                this.m_MouseDownDelegate(a, b, c, d);
            }
        }
        
        public void MouseMove(short a, short b, int c, int d)
        {
            if ((this.m_MouseMoveDelegate != null))
            {
                this.m_MouseMoveDelegate(a, b, c, d);
            }
        }
        
        public void MouseUp(short a, short b, int c, int d)
        {
            if ((this.m_MouseUpDelegate != null))
            {
                this.m_MouseUpDelegate(a, b, c, d);
            }
        }
        
        /// <summary>
        /// Takes no arguments; only the null check stands between the call and the handler.
        /// </summary>
        public void destroyed_1()
        {
            if ((this.m_destroyed_1Delegate != null))
            {
                this.m_destroyed_1Delegate();
            }
        }
        
        /// <summary>
        /// The string goes to the handler as received, and no null or empty check is made on a.
        /// </summary>
        public void objectNameChanged(string a)
        {
            if ((this.m_objectNameChangedDelegate != null))
            {
                this.m_objectNameChangedDelegate(a);
            }
        }
        
        public void windowTitleChanged(string a)
        {
            if ((this.m_windowTitleChangedDelegate != null))
            {
                this.m_windowTitleChangedDelegate(a);
            }
        }
        
        public void windowIconTextChanged(string a)
        {
            if ((this.m_windowIconTextChangedDelegate != null))
            {
                this.m_windowIconTextChangedDelegate(a);
            }
        }
        
        /// <summary>
        /// The QPoint argument is handed to the handler without inspection.
        /// </summary>
        public void customContextMenuRequested(QPoint a)
        {
            if ((this.m_customContextMenuRequestedDelegate != null))
            {
                this.m_customContextMenuRequestedDelegate(a);
            }
        }
        
        /// <summary>
        /// Because the constructor is internal, only code in this assembly can create a sink. Every
        /// delegate starts null, so no event reaches any code until a field is assigned.
        /// </summary>
        internal ICTTAxTestRunListWindowEvents_SinkHelper()
        {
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
#pragma warning restore 1591

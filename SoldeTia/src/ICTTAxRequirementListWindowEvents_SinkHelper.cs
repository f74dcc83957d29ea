/*
 * Receives the events of the ICTTAxRequirementListWindowEvents COM interface and forwards each one
 * to a delegate held in a public field. Each event method checks its own delegate. When one is
 * assigned, the method calls it with the same arguments. When none is assigned, the event is
 * ignored and the method returns. Handlers are set on these fields from outside the class, and a
 * handler sees an event only if it was assigned before that event arrived.
 */
namespace SoldeTia
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FHidden keeps the type out of type-library browsing. ClassInterfaceType.None means COM
    /// callers reach it only through the event interface it implements, not through an automatic
    /// class interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class ICTTAxRequirementListWindowEvents_SinkHelper : ICTTAxRequirementListWindowEvents
    {
        /// <summary>
        /// There is one delegate per event, and a null field means that event is dropped. Because
        /// the fields are public, any code holding the sink can replace or clear a handler at any
        /// time.
        /// </summary>
        public ICTTAxRequirementListWindowEvents_ClickEventHandler m_ClickDelegate;
        public ICTTAxRequirementListWindowEvents_DblClickEventHandler m_DblClickDelegate;
        public ICTTAxRequirementListWindowEvents_KeyDownEventHandler m_KeyDownDelegate;
        public ICTTAxRequirementListWindowEvents_KeyPressEventHandler m_KeyPressDelegate;
        public ICTTAxRequirementListWindowEvents_KeyUpEventHandler m_KeyUpDelegate;
        public ICTTAxRequirementListWindowEvents_MouseDownEventHandler m_MouseDownDelegate;
        public ICTTAxRequirementListWindowEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public ICTTAxRequirementListWindowEvents_MouseUpEventHandler m_MouseUpDelegate;
        public ICTTAxRequirementListWindowEvents_destroyed_1EventHandler m_destroyed_1Delegate;
        public ICTTAxRequirementListWindowEvents_objectNameChangedEventHandler m_objectNameChangedDelegate;
        public ICTTAxRequirementListWindowEvents_windowTitleChangedEventHandler m_windowTitleChangedDelegate;
        public ICTTAxRequirementListWindowEvents_windowIconTextChangedEventHandler m_windowIconTextChangedDelegate;
        public ICTTAxRequirementListWindowEvents_customContextMenuRequestedEventHandler m_customContextMenuRequestedDelegate;
        /// <summary>
        /// Set to 0 in the constructor and not read or changed anywhere else in this class.
        /// </summary>
        public int m_dwCookie;

        public void Click()
        {
            if (this.m_ClickDelegate != null)
            {
                this.m_ClickDelegate();
            }
            else
            {
                return;
            }
        }

        public void DblClick()
        {
            if (this.m_DblClickDelegate != null)
            {
                this.m_DblClickDelegate();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// The first argument is passed by ref, so a handler that changes it hands the new value
        /// back to the caller of KeyDown. With no handler, the value comes back unchanged.
        /// </summary>
        public void KeyDown(ref short a, short b)
        {
            if (this.m_KeyDownDelegate != null)
            {
                this.m_KeyDownDelegate(ref a, b);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// As with KeyDown, a handler may overwrite the argument, and KeyUp follows the same rule.
        /// </summary>
        public void KeyPress(ref short a)
        {
            if (this.m_KeyPressDelegate != null)
            {
                this.m_KeyPressDelegate(ref a);
            }
            else
            {
                return;
            }
        }

        public void KeyUp(ref short a, short b)
        {
            if (this.m_KeyUpDelegate != null)
            {
                this.m_KeyUpDelegate(ref a, b);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// The two shorts and two ints are passed through in order and unchanged. The sink does not
        /// interpret them, and MouseMove and MouseUp behave the same way.
        /// </summary>
        public void MouseDown(short a, short b, int c, int d)
        {
            if (this.m_MouseDownDelegate != null)
            {
                this.m_MouseDownDelegate(a, b, c, d);
            }
            else
            {
                return;
            }
        }

        public void MouseMove(short a, short b, int c, int d)
        {
            if (this.m_MouseMoveDelegate != null)
            {
                this.m_MouseMoveDelegate(a, b, c, d);
            }
            else
            {
                return;
            }
        }

        public void MouseUp(short a, short b, int c, int d)
        {
            if (this.m_MouseUpDelegate != null)
            {
                this.m_MouseUpDelegate(a, b, c, d);
            }
            else
            {
                return;
            }
        }

        public void destroyed_1()
        {
            if (this.m_destroyed_1Delegate != null)
            {
                this.m_destroyed_1Delegate();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// The string goes to the handler exactly as received, null included, with no check here.
        /// The two title and icon-text events below work the same way.
        /// </summary>
        public void objectNameChanged(string a)
        {
            if (this.m_objectNameChangedDelegate != null)
            {
                this.m_objectNameChangedDelegate(a);
            }
            else
            {
                return;
            }
        }

        public void windowTitleChanged(string a)
        {
            if (this.m_windowTitleChangedDelegate != null)
            {
                this.m_windowTitleChangedDelegate(a);
            }
            else
            {
                return;
            }
        }

        public void windowIconTextChanged(string a)
        {
            if (this.m_windowIconTextChangedDelegate != null)
            {
                this.m_windowIconTextChangedDelegate(a);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// The QPoint is handed to the handler as given, with no inspection by the sink.
        /// </summary>
        public void customContextMenuRequested(QPoint a)
        {
            if (this.m_customContextMenuRequestedDelegate != null)
            {
                this.m_customContextMenuRequestedDelegate(a);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// The constructor is internal, so only this assembly can create a sink. Every delegate
        /// starts null, so each event method returns without doing anything until a handler is
        /// assigned.
        /// </summary>
        internal ICTTAxRequirementListWindowEvents_SinkHelper()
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

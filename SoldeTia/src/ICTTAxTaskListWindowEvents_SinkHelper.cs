/*
 * Receives the task list window's events through the ICTTAxTaskListWindowEvents interface and
 * forwards each one to a delegate held in a public field. Each interface method checks only its
 * own field and calls it with the same arguments, so an event whose field is null is dropped. The
 * internal constructor leaves every field null, so events are forwarded only after code outside
 * this class assigns a handler, and setting a field back to null stops forwarding for that event.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace SoldeTia
{
    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated for COM, so callers reach this
    /// object only through the interfaces it implements; FHidden hides the type in type library
    /// browsers.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class ICTTAxTaskListWindowEvents_SinkHelper : SoldeTia.ICTTAxTaskListWindowEvents
    {
        /// <summary>
        /// Set to zero by the constructor and neither read nor changed by any method here.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// One field per interface method, matched by name; null means that event has no handler.
        /// </summary>
        public ICTTAxTaskListWindowEvents_ClickEventHandler m_ClickDelegate;
        public ICTTAxTaskListWindowEvents_DblClickEventHandler m_DblClickDelegate;
        public ICTTAxTaskListWindowEvents_KeyDownEventHandler m_KeyDownDelegate;
        public ICTTAxTaskListWindowEvents_KeyPressEventHandler m_KeyPressDelegate;
        public ICTTAxTaskListWindowEvents_KeyUpEventHandler m_KeyUpDelegate;
        public ICTTAxTaskListWindowEvents_MouseDownEventHandler m_MouseDownDelegate;
        public ICTTAxTaskListWindowEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public ICTTAxTaskListWindowEvents_MouseUpEventHandler m_MouseUpDelegate;
        public ICTTAxTaskListWindowEvents_destroyed_1EventHandler m_destroyed_1Delegate;
        public ICTTAxTaskListWindowEvents_objectNameChangedEventHandler m_objectNameChangedDelegate;
        public ICTTAxTaskListWindowEvents_windowTitleChangedEventHandler m_windowTitleChangedDelegate;
        public ICTTAxTaskListWindowEvents_windowIconTextChangedEventHandler m_windowIconTextChangedDelegate;
        public ICTTAxTaskListWindowEvents_customContextMenuRequestedEventHandler m_customContextMenuRequestedDelegate;

        /// <summary>
        /// With no handler the call returns without doing anything, so the event source sees no
        /// error.
        /// </summary>
        public void Click()
        {
            if (m_ClickDelegate != null)
            {
                m_ClickDelegate();
            }
        }

        public void DblClick()
        {
            if (m_DblClickDelegate != null)
            {
                m_DblClickDelegate();
            }
        }

        /// <summary>
        /// keyCode is passed by reference, so a handler that changes it, for example to 0, changes
        /// the value the event source sees after this call returns.
        /// </summary>
        public void KeyDown(ref short keyCode, short shift)
        {
            if (m_KeyDownDelegate != null)
            {
                m_KeyDownDelegate(ref keyCode, shift);
            }
        }

        /// <summary>
        /// The same by-reference rule as KeyDown applies to keyAscii.
        /// </summary>
        public void KeyPress(ref short keyAscii)
        {
            if (m_KeyPressDelegate != null)
            {
                m_KeyPressDelegate(ref keyAscii);
            }
        }

        public void KeyUp(ref short keyCode, short shift)
        {
            if (m_KeyUpDelegate != null)
            {
                m_KeyUpDelegate(ref keyCode, shift);
            }
        }

        /// <summary>
        /// The button, shift and coordinate values are passed through unchanged, with no conversion
        /// or range check.
        /// </summary>
        public void MouseDown(short button, short shift, int x, int y)
        {
            if (m_MouseDownDelegate != null)
            {
                m_MouseDownDelegate(button, shift, x, y);
            }
        }

        public void MouseMove(short button, short shift, int x, int y)
        {
            if (m_MouseMoveDelegate != null)
            {
                m_MouseMoveDelegate(button, shift, x, y);
            }
        }

        public void MouseUp(short button, short shift, int x, int y)
        {
            if (m_MouseUpDelegate != null)
            {
                m_MouseUpDelegate(button, shift, x, y);
            }
        }

        /// <summary>
        /// Has no arguments and, like Click, simply forwards to its handler when one is assigned.
        /// </summary>
        public void destroyed_1()
        {
            if (m_destroyed_1Delegate != null)
            {
                m_destroyed_1Delegate();
            }
        }

        /// <summary>
        /// The string goes to the handler as received, including null, because only the delegate is
        /// checked.
        /// </summary>
        public void objectNameChanged(string name)
        {
            if (m_objectNameChangedDelegate != null)
            {
                m_objectNameChangedDelegate(name);
            }
        }

        public void windowTitleChanged(string title)
        {
            if (m_windowTitleChangedDelegate != null)
            {
                m_windowTitleChangedDelegate(title);
            }
        }

        public void windowIconTextChanged(string iconText)
        {
            if (m_windowIconTextChangedDelegate != null)
            {
                m_windowIconTextChangedDelegate(iconText);
            }
        }

        /// <summary>
        /// The QPoint argument is passed through as received.
        /// </summary>
        public void customContextMenuRequested(SoldeTia.QPoint pos)
        {
            if (m_customContextMenuRequestedDelegate != null)
            {
                m_customContextMenuRequestedDelegate(pos);
            }
        }

        /// <summary>
        /// Internal, so only code in the same assembly can create a sink; every handler starts
        /// unassigned.
        /// </summary>
        internal ICTTAxTaskListWindowEvents_SinkHelper()
        {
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

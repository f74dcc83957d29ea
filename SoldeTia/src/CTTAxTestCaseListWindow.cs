/*
 * Makes a COM control's events usable as ordinary C# events. When code subscribes to one of the
 * thirteen events on the CTTAxTestCaseListWindow interface,
 * ICTTAxTestCaseListWindowEvents_EventProvider wraps the handler in a new sink helper. It Advises
 * that sink on the control's connection point through a ConnectionPointSinks instance and keeps
 * the returned cookie on the sink. Unsubscribing finds the sink by its delegate and Unadvises it
 * with that cookie, and Dispose Unadvises the sinks that remain. All sinks of one provider share
 * the connection point for the ICTTAxTestCaseListWindowEvents GUID, which is looked up when the
 * first sink is added.
 */
namespace SoldeTia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Joins the control's method interface and its event interface into one type. Because of the
    /// CoClass attribute, new CTTAxTestCaseListWindow() in C# creates a
    /// CTTAxTestCaseListWindowClass instance.
    /// </summary>
    [ComImport, Guid("2A2B4893-71DA-41A4-8F54-45D0FA5D75DF"), CoClass(typeof(CTTAxTestCaseListWindowClass))]
    public interface CTTAxTestCaseListWindow : ICTTAxTestCaseListWindow, ICTTAxTestCaseListWindowEvents_Event
    {
    }

    /// <summary>
    /// Links this event interface to the COM source interface ICTTAxTestCaseListWindowEvents. It
    /// also names the provider type that the runtime creates, with the COM object as its argument,
    /// when a handler is attached. Being hidden and not COM visible, it serves only .NET callers.
    /// </summary>
    [ComEventInterface(typeof(ICTTAxTestCaseListWindowEvents), typeof(ICTTAxTestCaseListWindowEvents_EventProvider))]
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ICTTAxTestCaseListWindowEvents_Event
    {
        /// <summary>
        /// Each event here has a matching delegate field on
        /// ICTTAxTestCaseListWindowEvents_SinkHelper, and the provider fills that field when the
        /// event is subscribed.
        /// </summary>
        event ICTTAxTestCaseListWindowEvents_ClickEventHandler Click;
        event ICTTAxTestCaseListWindowEvents_DblClickEventHandler DblClick;
        event ICTTAxTestCaseListWindowEvents_KeyDownEventHandler KeyDown;
        event ICTTAxTestCaseListWindowEvents_KeyPressEventHandler KeyPress;
        event ICTTAxTestCaseListWindowEvents_KeyUpEventHandler KeyUp;
        event ICTTAxTestCaseListWindowEvents_MouseDownEventHandler MouseDown;
        event ICTTAxTestCaseListWindowEvents_MouseMoveEventHandler MouseMove;
        event ICTTAxTestCaseListWindowEvents_MouseUpEventHandler MouseUp;
        event ICTTAxTestCaseListWindowEvents_destroyed_1EventHandler destroyed_1;
        event ICTTAxTestCaseListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        event ICTTAxTestCaseListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        event ICTTAxTestCaseListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        event ICTTAxTestCaseListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }

    /// <summary>
    /// Keeps one sink helper per attached handler, not one per event. Attaching two handlers to
    /// Click therefore Advises two separate sinks on the same connection point.
    /// </summary>
    internal sealed class ICTTAxTestCaseListWindowEvents_EventProvider : ICTTAxTestCaseListWindowEvents_Event, IDisposable
    {
        /// <summary>
        /// Owns the connection point lookup, the list of advised sinks and the locking, and every
        /// add and remove below goes through it.
        /// </summary>
        private readonly ConnectionPointSinks<ICTTAxTestCaseListWindowEvents_SinkHelper> m_Sinks;

        public ICTTAxTestCaseListWindowEvents_EventProvider(object pointContainer)
        {
            // The cast to IConnectionPointContainer happens here, so a pointContainer that is not
            // one fails at construction. The lambda lets ConnectionPointSinks read back each
            // sink's cookie, which Unadvise and Dispose both need.
            m_Sinks = new ConnectionPointSinks<ICTTAxTestCaseListWindowEvents_SinkHelper>(pointContainer, typeof(ICTTAxTestCaseListWindowEvents).GUID, sink => sink.m_dwCookie);
        }

        private void Add(ICTTAxTestCaseListWindowEvents_SinkHelper sink)
        {
            // The cookie has to live on the sink because removal and Dispose hand it back to the
            // connection point. It is written after Advise returns, and nothing reads it before
            // then.
            sink.m_dwCookie = m_Sinks.Advise(sink);
        }

        public event ICTTAxTestCaseListWindowEvents_ClickEventHandler Click
        {
            // The new sink has only its Click field set, and its other delegate fields stay null.
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_ClickDelegate = value }); }
            // Unadvises only the first listed sink whose Click delegate equals the handler. If the
            // same handler was attached twice, each removal detaches one of the two sinks.
            // Removing a handler that was never attached changes nothing.
            remove { m_Sinks.Unadvise(sink => sink.m_ClickDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_DblClickEventHandler DblClick
        {
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_DblClickDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_DblClickDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_KeyDownEventHandler KeyDown
        {
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_KeyDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyDownDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_KeyPressEventHandler KeyPress
        {
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_KeyPressDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyPressDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_KeyUpEventHandler KeyUp
        {
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_KeyUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyUpDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_MouseDownEventHandler MouseDown
        {
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_MouseDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseDownDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_MouseMoveEventHandler MouseMove
        {
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_MouseMoveDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseMoveDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_MouseUpEventHandler MouseUp
        {
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_MouseUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseUpDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_destroyed_1EventHandler destroyed_1
        {
            // A sink made for another event leaves this field null. Removing a non-null handler
            // here therefore only matches sinks that were added through destroyed_1.
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_destroyed_1Delegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_destroyed_1Delegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_objectNameChangedEventHandler objectNameChanged
        {
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_objectNameChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_objectNameChangedDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_windowTitleChangedEventHandler windowTitleChanged
        {
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_windowTitleChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowTitleChangedDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged
        {
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_windowIconTextChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowIconTextChangedDelegate == value); }
        }

        public event ICTTAxTestCaseListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested
        {
            // As with every event above, only sinks added through customContextMenuRequested can
            // hold a non-null value in this field, so removal never detaches another event's
            // handler.
            add { Add(new ICTTAxTestCaseListWindowEvents_SinkHelper { m_customContextMenuRequestedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_customContextMenuRequestedDelegate == value); }
        }

        public void Dispose()
        {
            // Unadvises every sink still attached, whichever event it came from, and clears the
            // connection point so that a later add looks it up again.
            m_Sinks.Dispose();
        }
    }

    public partial class CTTAxTestCaseListWindowClass
    {
        /// <summary>
        /// The coclass side of the control declares the same thirteen events as virtual extern, and
        /// no C# accessors are written for them here.
        /// </summary>
        public virtual extern event ICTTAxTestCaseListWindowEvents_ClickEventHandler Click;
        public virtual extern event ICTTAxTestCaseListWindowEvents_DblClickEventHandler DblClick;
        public virtual extern event ICTTAxTestCaseListWindowEvents_KeyDownEventHandler KeyDown;
        public virtual extern event ICTTAxTestCaseListWindowEvents_KeyPressEventHandler KeyPress;
        public virtual extern event ICTTAxTestCaseListWindowEvents_KeyUpEventHandler KeyUp;
        public virtual extern event ICTTAxTestCaseListWindowEvents_MouseDownEventHandler MouseDown;
        public virtual extern event ICTTAxTestCaseListWindowEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event ICTTAxTestCaseListWindowEvents_MouseUpEventHandler MouseUp;
        public virtual extern event ICTTAxTestCaseListWindowEvents_destroyed_1EventHandler destroyed_1;
        public virtual extern event ICTTAxTestCaseListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        public virtual extern event ICTTAxTestCaseListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        public virtual extern event ICTTAxTestCaseListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        public virtual extern event ICTTAxTestCaseListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }
}

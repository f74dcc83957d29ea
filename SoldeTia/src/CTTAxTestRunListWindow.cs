/*
 * Lets .NET code handle the test run list control's COM events as C# events. Attaching a handler
 * to one of the thirteen events on CTTAxTestRunListWindow reaches
 * ICTTAxTestRunListWindowEvents_EventProvider, which puts the handler into a new sink helper. The
 * provider Advises that sink through a ConnectionPointSinks instance and records the cookie on the
 * sink. Detaching finds the sink holding that handler and Unadvises it with its cookie, while
 * Dispose Unadvises every sink left. One connection point, found for the
 * ICTTAxTestRunListWindowEvents GUID when the first sink is added, serves all of a provider's
 * sinks.
 */
namespace SoldeTia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Presents the control's methods and events as one interface type. The CoClass attribute makes
    /// new CTTAxTestRunListWindow() in C# create a CTTAxTestRunListWindowClass instance.
    /// </summary>
    [ComImport, Guid("5E921304-EB03-4567-8648-E8E7513D68A5"), CoClass(typeof(CTTAxTestRunListWindowClass))]
    public interface CTTAxTestRunListWindow : ICTTAxTestRunListWindow, ICTTAxTestRunListWindowEvents_Event
    {
    }

    /// <summary>
    /// Maps this interface to the COM source interface ICTTAxTestRunListWindowEvents and to the
    /// provider type the runtime creates, with the COM object as its argument, when a handler is
    /// attached. It is hidden from COM and meant only for .NET callers.
    /// </summary>
    [ComEventInterface(typeof(ICTTAxTestRunListWindowEvents), typeof(ICTTAxTestRunListWindowEvents_EventProvider))]
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ICTTAxTestRunListWindowEvents_Event
    {
        /// <summary>
        /// For every event listed here, ICTTAxTestRunListWindowEvents_SinkHelper has a delegate
        /// field of the same event, and that field is set when the event is subscribed.
        /// </summary>
        event ICTTAxTestRunListWindowEvents_ClickEventHandler Click;
        event ICTTAxTestRunListWindowEvents_DblClickEventHandler DblClick;
        event ICTTAxTestRunListWindowEvents_KeyDownEventHandler KeyDown;
        event ICTTAxTestRunListWindowEvents_KeyPressEventHandler KeyPress;
        event ICTTAxTestRunListWindowEvents_KeyUpEventHandler KeyUp;
        event ICTTAxTestRunListWindowEvents_MouseDownEventHandler MouseDown;
        event ICTTAxTestRunListWindowEvents_MouseMoveEventHandler MouseMove;
        event ICTTAxTestRunListWindowEvents_MouseUpEventHandler MouseUp;
        event ICTTAxTestRunListWindowEvents_destroyed_1EventHandler destroyed_1;
        event ICTTAxTestRunListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        event ICTTAxTestRunListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        event ICTTAxTestRunListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        event ICTTAxTestRunListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }

    /// <summary>
    /// Creates a separate sink helper for each attached handler. For example, two handlers on
    /// KeyDown mean two Advise calls and two cookies on one connection point.
    /// </summary>
    internal sealed class ICTTAxTestRunListWindowEvents_EventProvider : ICTTAxTestRunListWindowEvents_Event, IDisposable
    {
        /// <summary>
        /// Shared by all thirteen events: it holds the connection point, the advised sinks and the
        /// lock.
        /// </summary>
        private readonly ConnectionPointSinks<ICTTAxTestRunListWindowEvents_SinkHelper> m_Sinks;

        public ICTTAxTestRunListWindowEvents_EventProvider(object pointContainer)
        {
            // The control must be an IConnectionPointContainer, or the constructor fails on the
            // cast. The lambda gives ConnectionPointSinks access to the cookie each sink was
            // given, for Unadvise and Dispose.
            m_Sinks = new ConnectionPointSinks<ICTTAxTestRunListWindowEvents_SinkHelper>(pointContainer, typeof(ICTTAxTestRunListWindowEvents).GUID, sink => sink.m_dwCookie);
        }

        private void Add(ICTTAxTestRunListWindowEvents_SinkHelper sink)
        {
            // Removal and Dispose both need the cookie back, so it is stored on the sink as soon
            // as Advise returns it.
            sink.m_dwCookie = m_Sinks.Advise(sink);
        }

        public event ICTTAxTestRunListWindowEvents_ClickEventHandler Click
        {
            // Only the Click delegate is set on this sink, and its remaining fields are left null.
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_ClickDelegate = value }); }
            // Removes just the first sink whose Click delegate equals the handler. A handler
            // attached twice needs two removals, and an unknown handler leaves every sink in
            // place.
            remove { m_Sinks.Unadvise(sink => sink.m_ClickDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_DblClickEventHandler DblClick
        {
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_DblClickDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_DblClickDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_KeyDownEventHandler KeyDown
        {
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_KeyDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyDownDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_KeyPressEventHandler KeyPress
        {
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_KeyPressDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyPressDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_KeyUpEventHandler KeyUp
        {
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_KeyUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyUpDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_MouseDownEventHandler MouseDown
        {
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_MouseDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseDownDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_MouseMoveEventHandler MouseMove
        {
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_MouseMoveDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseMoveDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_MouseUpEventHandler MouseUp
        {
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_MouseUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseUpDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_destroyed_1EventHandler destroyed_1
        {
            // Sinks built for any other event keep this field null, so a non-null handler only
            // matches sinks that were attached through destroyed_1.
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_destroyed_1Delegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_destroyed_1Delegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_objectNameChangedEventHandler objectNameChanged
        {
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_objectNameChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_objectNameChangedDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_windowTitleChangedEventHandler windowTitleChanged
        {
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_windowTitleChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowTitleChangedDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged
        {
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_windowIconTextChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowIconTextChangedDelegate == value); }
        }

        public event ICTTAxTestRunListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested
        {
            // Like the events above, the sink only carries this one delegate, so its removal
            // cannot detach handlers attached to another event.
            add { Add(new ICTTAxTestRunListWindowEvents_SinkHelper { m_customContextMenuRequestedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_customContextMenuRequestedDelegate == value); }
        }

        public void Dispose()
        {
            // Detaches all sinks still advised for any of the events and drops the connection
            // point, so a later add looks it up again.
            m_Sinks.Dispose();
        }
    }

    public partial class CTTAxTestRunListWindowClass
    {
        /// <summary>
        /// The coclass part declares the same thirteen events as virtual extern, without accessors
        /// written in C#.
        /// </summary>
        public virtual extern event ICTTAxTestRunListWindowEvents_ClickEventHandler Click;
        public virtual extern event ICTTAxTestRunListWindowEvents_DblClickEventHandler DblClick;
        public virtual extern event ICTTAxTestRunListWindowEvents_KeyDownEventHandler KeyDown;
        public virtual extern event ICTTAxTestRunListWindowEvents_KeyPressEventHandler KeyPress;
        public virtual extern event ICTTAxTestRunListWindowEvents_KeyUpEventHandler KeyUp;
        public virtual extern event ICTTAxTestRunListWindowEvents_MouseDownEventHandler MouseDown;
        public virtual extern event ICTTAxTestRunListWindowEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event ICTTAxTestRunListWindowEvents_MouseUpEventHandler MouseUp;
        public virtual extern event ICTTAxTestRunListWindowEvents_destroyed_1EventHandler destroyed_1;
        public virtual extern event ICTTAxTestRunListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        public virtual extern event ICTTAxTestRunListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        public virtual extern event ICTTAxTestRunListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        public virtual extern event ICTTAxTestRunListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }
}

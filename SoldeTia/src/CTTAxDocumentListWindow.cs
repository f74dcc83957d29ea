/*
 * Exposes the document list COM control's thirteen events to .NET as ordinary events. Subscribing
 * through the coclass interface reaches the event provider, which the runtime builds from the
 * ComEventInterface pairing and gives the COM object as its connection point container. An add
 * wraps the handler in a new sink helper and advises it on the source interface, keeping the
 * cookie on the sink. A remove has the sink collection unadvise sinks whose delegate for that
 * event equals the handler, and Dispose passes cleanup to the same collection.
 */
namespace SoldeTia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With the CoClass attribute, new on this interface creates a CTTAxDocumentListWindowClass.
    /// The interface combines ICTTAxDocumentListWindow with the event interface, and its GUID is
    /// the interface ID casts rely on, so it must match the COM server's.
    /// </summary>
    [ComImport, Guid("582D49D9-9714-4DA5-A0D6-93A0A758A511"), CoClass(typeof(CTTAxDocumentListWindowClass))]
    public interface CTTAxDocumentListWindow : ICTTAxDocumentListWindow, ICTTAxDocumentListWindowEvents_Event
    {
    }

    /// <summary>
    /// Subscriptions on this interface are routed by the runtime to the provider type named second,
    /// for the source interface named first. ComVisible(false) and the hidden flag keep this
    /// interface out of COM and out of type browsers.
    /// </summary>
    [ComEventInterface(typeof(ICTTAxDocumentListWindowEvents), typeof(ICTTAxDocumentListWindowEvents_EventProvider))]
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ICTTAxDocumentListWindowEvents_Event
    {
        /// <summary>
        /// The delegate types are distinct per control, so a handler typed for another list
        /// window's events will not compile here.
        /// </summary>
        event ICTTAxDocumentListWindowEvents_ClickEventHandler Click;
        event ICTTAxDocumentListWindowEvents_DblClickEventHandler DblClick;
        event ICTTAxDocumentListWindowEvents_KeyDownEventHandler KeyDown;
        event ICTTAxDocumentListWindowEvents_KeyPressEventHandler KeyPress;
        event ICTTAxDocumentListWindowEvents_KeyUpEventHandler KeyUp;
        event ICTTAxDocumentListWindowEvents_MouseDownEventHandler MouseDown;
        event ICTTAxDocumentListWindowEvents_MouseMoveEventHandler MouseMove;
        event ICTTAxDocumentListWindowEvents_MouseUpEventHandler MouseUp;
        event ICTTAxDocumentListWindowEvents_destroyed_1EventHandler destroyed_1;
        event ICTTAxDocumentListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        event ICTTAxDocumentListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        event ICTTAxDocumentListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        event ICTTAxDocumentListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }

    /// <summary>
    /// Turns each subscription to a document list window event into its own connection-point sink.
    /// </summary>
    internal sealed class ICTTAxDocumentListWindowEvents_EventProvider : ICTTAxDocumentListWindowEvents_Event, IDisposable
    {
        /// <summary>
        /// The one collection all thirteen events advise into. It is readonly, so it lives as long
        /// as the provider.
        /// </summary>
        private readonly ConnectionPointSinks<ICTTAxDocumentListWindowEvents_SinkHelper> m_Sinks;

        public ICTTAxDocumentListWindowEvents_EventProvider(object pointContainer)
        {
            // The source interface's GUID picks the connection point, and the lambda gives the
            // collection each sink's cookie.
            m_Sinks = new ConnectionPointSinks<ICTTAxDocumentListWindowEvents_SinkHelper>(pointContainer, typeof(ICTTAxDocumentListWindowEvents).GUID, sink => sink.m_dwCookie);
        }

        private void Add(ICTTAxDocumentListWindowEvents_SinkHelper sink)
        {
            // Storing the cookie on the sink ties it to this registration for a later remove. The
            // same handler subscribed twice yields two sinks and two cookies.
            sink.m_dwCookie = m_Sinks.Advise(sink);
        }

        public event ICTTAxDocumentListWindowEvents_ClickEventHandler Click
        {
            // Only the Click delegate is set on the new sink, so its other delegate fields remain
            // null.
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_ClickDelegate = value }); }
            // Uses delegate equality, meaning the same target and method, so any equal delegate
            // removes the sink. Sinks for other events hold null in this field and do not match a
            // non-null handler.
            remove { m_Sinks.Unadvise(sink => sink.m_ClickDelegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_DblClickEventHandler DblClick
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_DblClickDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_DblClickDelegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_KeyDownEventHandler KeyDown
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_KeyDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyDownDelegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_KeyPressEventHandler KeyPress
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_KeyPressDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyPressDelegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_KeyUpEventHandler KeyUp
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_KeyUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyUpDelegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_MouseDownEventHandler MouseDown
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_MouseDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseDownDelegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_MouseMoveEventHandler MouseMove
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_MouseMoveDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseMoveDelegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_MouseUpEventHandler MouseUp
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_MouseUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseUpDelegate == value); }
        }

        /// <summary>
        /// destroyed_1 and the four events after it use the same pattern, each with its own
        /// delegate field on the sink.
        /// </summary>
        public event ICTTAxDocumentListWindowEvents_destroyed_1EventHandler destroyed_1
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_destroyed_1Delegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_destroyed_1Delegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_objectNameChangedEventHandler objectNameChanged
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_objectNameChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_objectNameChangedDelegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_windowTitleChangedEventHandler windowTitleChanged
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_windowTitleChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowTitleChangedDelegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_windowIconTextChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowIconTextChangedDelegate == value); }
        }

        public event ICTTAxDocumentListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested
        {
            add { Add(new ICTTAxDocumentListWindowEvents_SinkHelper { m_customContextMenuRequestedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_customContextMenuRequestedDelegate == value); }
        }

        /// <summary>
        /// Cleanup of every advised sink is left to the collection.
        /// </summary>
        public void Dispose()
        {
            m_Sinks.Dispose();
        }
    }

    public partial class CTTAxDocumentListWindowClass
    {
        /// <summary>
        /// Declared extern without bodies, these give the class the event interface's thirteen
        /// events, with accessors supplied outside the C# code.
        /// </summary>
        public virtual extern event ICTTAxDocumentListWindowEvents_ClickEventHandler Click;
        public virtual extern event ICTTAxDocumentListWindowEvents_DblClickEventHandler DblClick;
        public virtual extern event ICTTAxDocumentListWindowEvents_KeyDownEventHandler KeyDown;
        public virtual extern event ICTTAxDocumentListWindowEvents_KeyPressEventHandler KeyPress;
        public virtual extern event ICTTAxDocumentListWindowEvents_KeyUpEventHandler KeyUp;
        public virtual extern event ICTTAxDocumentListWindowEvents_MouseDownEventHandler MouseDown;
        public virtual extern event ICTTAxDocumentListWindowEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event ICTTAxDocumentListWindowEvents_MouseUpEventHandler MouseUp;
        public virtual extern event ICTTAxDocumentListWindowEvents_destroyed_1EventHandler destroyed_1;
        public virtual extern event ICTTAxDocumentListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        public virtual extern event ICTTAxDocumentListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        public virtual extern event ICTTAxDocumentListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        public virtual extern event ICTTAxDocumentListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }
}

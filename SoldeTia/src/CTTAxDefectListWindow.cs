/*
 * Exposes the defect list COM control's thirteen events to .NET as ordinary events. A subscription
 * made through the coclass interface goes to the event provider, which the runtime creates from
 * the ComEventInterface pairing and hands the COM object as its connection point container. Each
 * add wraps the handler in its own sink helper and advises it, keeping the returned cookie on that
 * sink. Each remove asks the sink collection to unadvise sinks whose delegate for that event
 * equals the handler, and disposing the provider passes cleanup to the same collection.
 */
namespace SoldeTia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The CoClass attribute lets new on this interface create a CTTAxDefectListWindowClass. The
    /// interface joins ICTTAxDefectListWindow with the event interface, and its GUID is the
    /// interface ID used when casting, so it must match the one the COM server uses.
    /// </summary>
    [ComImport, Guid("AF490B53-E536-44E2-AACD-168949D92310"), CoClass(typeof(CTTAxDefectListWindowClass))]
    public interface CTTAxDefectListWindow : ICTTAxDefectListWindow, ICTTAxDefectListWindowEvents_Event
    {
    }

    /// <summary>
    /// The runtime looks up the source interface named first and sends add and remove calls to the
    /// provider type named second. ComVisible(false) and the hidden flag keep this interface out of
    /// COM and out of type browsers.
    /// </summary>
    [ComEventInterface(typeof(ICTTAxDefectListWindowEvents), typeof(ICTTAxDefectListWindowEvents_EventProvider))]
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ICTTAxDefectListWindowEvents_Event
    {
        /// <summary>
        /// Each delegate type is specific to this control, so handlers written for another list
        /// window's events cannot be attached here.
        /// </summary>
        event ICTTAxDefectListWindowEvents_ClickEventHandler Click;
        event ICTTAxDefectListWindowEvents_DblClickEventHandler DblClick;
        event ICTTAxDefectListWindowEvents_KeyDownEventHandler KeyDown;
        event ICTTAxDefectListWindowEvents_KeyPressEventHandler KeyPress;
        event ICTTAxDefectListWindowEvents_KeyUpEventHandler KeyUp;
        event ICTTAxDefectListWindowEvents_MouseDownEventHandler MouseDown;
        event ICTTAxDefectListWindowEvents_MouseMoveEventHandler MouseMove;
        event ICTTAxDefectListWindowEvents_MouseUpEventHandler MouseUp;
        event ICTTAxDefectListWindowEvents_destroyed_1EventHandler destroyed_1;
        event ICTTAxDefectListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        event ICTTAxDefectListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        event ICTTAxDefectListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        event ICTTAxDefectListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }

    /// <summary>
    /// Implements the event interface by turning each subscription into a connection-point sink on
    /// the defect list window's source interface.
    /// </summary>
    internal sealed class ICTTAxDefectListWindowEvents_EventProvider : ICTTAxDefectListWindowEvents_Event, IDisposable
    {
        /// <summary>
        /// Holds every sink advised through this provider. Because it is readonly, all thirteen
        /// events share one collection for the provider's lifetime.
        /// </summary>
        private readonly ConnectionPointSinks<ICTTAxDefectListWindowEvents_SinkHelper> m_Sinks;

        public ICTTAxDefectListWindowEvents_EventProvider(object pointContainer)
        {
            // The source interface's GUID selects the connection point, and the selector hands the
            // collection a way to read a sink's cookie back.
            m_Sinks = new ConnectionPointSinks<ICTTAxDefectListWindowEvents_SinkHelper>(pointContainer, typeof(ICTTAxDefectListWindowEvents).GUID, sink => sink.m_dwCookie);
        }

        private void Add(ICTTAxDefectListWindowEvents_SinkHelper sink)
        {
            // The cookie is stored on the sink itself so a later remove can be tied to this
            // registration. Subscribing the same handler twice produces two sinks with two
            // cookies.
            sink.m_dwCookie = m_Sinks.Advise(sink);
        }

        public event ICTTAxDefectListWindowEvents_ClickEventHandler Click
        {
            // A fresh sink per handler with only the Click delegate set, so its other delegate
            // fields stay null.
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_ClickDelegate = value }); }
            // Matches by delegate equality, meaning the same target and method, so an equal
            // delegate removes the sink even if it is a different instance. Sinks added for other
            // events hold null here and do not match a non-null handler.
            remove { m_Sinks.Unadvise(sink => sink.m_ClickDelegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_DblClickEventHandler DblClick
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_DblClickDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_DblClickDelegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_KeyDownEventHandler KeyDown
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_KeyDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyDownDelegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_KeyPressEventHandler KeyPress
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_KeyPressDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyPressDelegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_KeyUpEventHandler KeyUp
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_KeyUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyUpDelegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_MouseDownEventHandler MouseDown
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_MouseDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseDownDelegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_MouseMoveEventHandler MouseMove
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_MouseMoveDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseMoveDelegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_MouseUpEventHandler MouseUp
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_MouseUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseUpDelegate == value); }
        }

        /// <summary>
        /// destroyed_1 and the four events after it follow the same add and remove pattern, each
        /// with its own delegate field on the sink.
        /// </summary>
        public event ICTTAxDefectListWindowEvents_destroyed_1EventHandler destroyed_1
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_destroyed_1Delegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_destroyed_1Delegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_objectNameChangedEventHandler objectNameChanged
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_objectNameChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_objectNameChangedDelegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_windowTitleChangedEventHandler windowTitleChanged
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_windowTitleChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowTitleChangedDelegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_windowIconTextChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowIconTextChangedDelegate == value); }
        }

        public event ICTTAxDefectListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested
        {
            add { Add(new ICTTAxDefectListWindowEvents_SinkHelper { m_customContextMenuRequestedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_customContextMenuRequestedDelegate == value); }
        }

        /// <summary>
        /// Leaves all cleanup of the advised sinks to the collection.
        /// </summary>
        public void Dispose()
        {
            m_Sinks.Dispose();
        }
    }

    public partial class CTTAxDefectListWindowClass
    {
        /// <summary>
        /// Declared extern with no body, these give the class the same thirteen events as the event
        /// interface, and their accessors are supplied outside the C# code.
        /// </summary>
        public virtual extern event ICTTAxDefectListWindowEvents_ClickEventHandler Click;
        public virtual extern event ICTTAxDefectListWindowEvents_DblClickEventHandler DblClick;
        public virtual extern event ICTTAxDefectListWindowEvents_KeyDownEventHandler KeyDown;
        public virtual extern event ICTTAxDefectListWindowEvents_KeyPressEventHandler KeyPress;
        public virtual extern event ICTTAxDefectListWindowEvents_KeyUpEventHandler KeyUp;
        public virtual extern event ICTTAxDefectListWindowEvents_MouseDownEventHandler MouseDown;
        public virtual extern event ICTTAxDefectListWindowEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event ICTTAxDefectListWindowEvents_MouseUpEventHandler MouseUp;
        public virtual extern event ICTTAxDefectListWindowEvents_destroyed_1EventHandler destroyed_1;
        public virtual extern event ICTTAxDefectListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        public virtual extern event ICTTAxDefectListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        public virtual extern event ICTTAxDefectListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        public virtual extern event ICTTAxDefectListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }
}

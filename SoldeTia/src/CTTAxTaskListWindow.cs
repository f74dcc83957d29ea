/*
 * Exposes the task list COM control's thirteen events to .NET as ordinary events. Subscribing
 * through the coclass interface reaches the event provider, which the runtime builds from the
 * ComEventInterface pairing and hands the COM object as its connection point container. An add
 * wraps the handler in its own sink helper, advises it and keeps the cookie on the sink. A remove
 * has the sink collection unadvise sinks whose delegate for that event equals the handler, and
 * Dispose leaves cleanup to that collection.
 */
namespace SoldeTia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The CoClass attribute makes new on this interface create a CTTAxTaskListWindowClass. The
    /// interface joins ICTTAxTaskListWindow with the event interface, and its GUID is the interface
    /// ID used in casts, so it must match the COM server's.
    /// </summary>
    [ComImport, Guid("1F642F28-D15D-41F3-839B-9B75EFD789B9"), CoClass(typeof(CTTAxTaskListWindowClass))]
    public interface CTTAxTaskListWindow : ICTTAxTaskListWindow, ICTTAxTaskListWindowEvents_Event
    {
    }

    /// <summary>
    /// The runtime uses the source interface named first and sends subscriptions to the provider
    /// type named second. ComVisible(false) and the hidden flag keep this interface out of COM and
    /// out of type browsers.
    /// </summary>
    [ComEventInterface(typeof(ICTTAxTaskListWindowEvents), typeof(ICTTAxTaskListWindowEvents_EventProvider))]
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ICTTAxTaskListWindowEvents_Event
    {
        /// <summary>
        /// Each delegate type is specific to the task list control, so another list window's
        /// handler types do not fit these events.
        /// </summary>
        event ICTTAxTaskListWindowEvents_ClickEventHandler Click;
        event ICTTAxTaskListWindowEvents_DblClickEventHandler DblClick;
        event ICTTAxTaskListWindowEvents_KeyDownEventHandler KeyDown;
        event ICTTAxTaskListWindowEvents_KeyPressEventHandler KeyPress;
        event ICTTAxTaskListWindowEvents_KeyUpEventHandler KeyUp;
        event ICTTAxTaskListWindowEvents_MouseDownEventHandler MouseDown;
        event ICTTAxTaskListWindowEvents_MouseMoveEventHandler MouseMove;
        event ICTTAxTaskListWindowEvents_MouseUpEventHandler MouseUp;
        event ICTTAxTaskListWindowEvents_destroyed_1EventHandler destroyed_1;
        event ICTTAxTaskListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        event ICTTAxTaskListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        event ICTTAxTaskListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        event ICTTAxTaskListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }

    /// <summary>
    /// Turns each subscription to a task list window event into its own connection-point sink.
    /// </summary>
    internal sealed class ICTTAxTaskListWindowEvents_EventProvider : ICTTAxTaskListWindowEvents_Event, IDisposable
    {
        /// <summary>
        /// The single readonly collection into which all thirteen events advise their sinks.
        /// </summary>
        private readonly ConnectionPointSinks<ICTTAxTaskListWindowEvents_SinkHelper> m_Sinks;

        public ICTTAxTaskListWindowEvents_EventProvider(object pointContainer)
        {
            // The source interface's GUID selects the connection point, and the lambda tells the
            // collection how to get a sink's cookie.
            m_Sinks = new ConnectionPointSinks<ICTTAxTaskListWindowEvents_SinkHelper>(pointContainer, typeof(ICTTAxTaskListWindowEvents).GUID, sink => sink.m_dwCookie);
        }

        private void Add(ICTTAxTaskListWindowEvents_SinkHelper sink)
        {
            // The cookie stays on the sink, tying it to this registration for a later remove. The
            // same handler added twice gives two sinks and two cookies.
            sink.m_dwCookie = m_Sinks.Advise(sink);
        }

        public event ICTTAxTaskListWindowEvents_ClickEventHandler Click
        {
            // A new sink per handler with only its Click delegate set, leaving the rest null.
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_ClickDelegate = value }); }
            // Matches by delegate equality, meaning the same target and method, rather than by
            // instance. Sinks registered for other events hold null here and do not match a
            // non-null handler.
            remove { m_Sinks.Unadvise(sink => sink.m_ClickDelegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_DblClickEventHandler DblClick
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_DblClickDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_DblClickDelegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_KeyDownEventHandler KeyDown
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_KeyDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyDownDelegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_KeyPressEventHandler KeyPress
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_KeyPressDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyPressDelegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_KeyUpEventHandler KeyUp
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_KeyUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyUpDelegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_MouseDownEventHandler MouseDown
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_MouseDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseDownDelegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_MouseMoveEventHandler MouseMove
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_MouseMoveDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseMoveDelegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_MouseUpEventHandler MouseUp
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_MouseUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseUpDelegate == value); }
        }

        /// <summary>
        /// destroyed_1 and the next four events use the same pattern, each with its own delegate
        /// field.
        /// </summary>
        public event ICTTAxTaskListWindowEvents_destroyed_1EventHandler destroyed_1
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_destroyed_1Delegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_destroyed_1Delegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_objectNameChangedEventHandler objectNameChanged
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_objectNameChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_objectNameChangedDelegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_windowTitleChangedEventHandler windowTitleChanged
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_windowTitleChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowTitleChangedDelegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_windowIconTextChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowIconTextChangedDelegate == value); }
        }

        public event ICTTAxTaskListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested
        {
            add { Add(new ICTTAxTaskListWindowEvents_SinkHelper { m_customContextMenuRequestedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_customContextMenuRequestedDelegate == value); }
        }

        /// <summary>
        /// The collection does all cleanup of the advised sinks.
        /// </summary>
        public void Dispose()
        {
            m_Sinks.Dispose();
        }
    }

    public partial class CTTAxTaskListWindowClass
    {
        /// <summary>
        /// Bodiless extern declarations that give the class the event interface's thirteen events,
        /// with accessors supplied outside the C# code.
        /// </summary>
        public virtual extern event ICTTAxTaskListWindowEvents_ClickEventHandler Click;
        public virtual extern event ICTTAxTaskListWindowEvents_DblClickEventHandler DblClick;
        public virtual extern event ICTTAxTaskListWindowEvents_KeyDownEventHandler KeyDown;
        public virtual extern event ICTTAxTaskListWindowEvents_KeyPressEventHandler KeyPress;
        public virtual extern event ICTTAxTaskListWindowEvents_KeyUpEventHandler KeyUp;
        public virtual extern event ICTTAxTaskListWindowEvents_MouseDownEventHandler MouseDown;
        public virtual extern event ICTTAxTaskListWindowEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event ICTTAxTaskListWindowEvents_MouseUpEventHandler MouseUp;
        public virtual extern event ICTTAxTaskListWindowEvents_destroyed_1EventHandler destroyed_1;
        public virtual extern event ICTTAxTaskListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        public virtual extern event ICTTAxTaskListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        public virtual extern event ICTTAxTaskListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        public virtual extern event ICTTAxTaskListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }
}

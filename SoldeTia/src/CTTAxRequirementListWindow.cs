/*
 * Exposes the requirement list COM control's thirteen events to .NET as ordinary events. A
 * subscription through the coclass interface arrives at the event provider, which the runtime
 * creates from the ComEventInterface pairing, passing the COM object as the connection point
 * container. Each add puts the handler into a new sink helper, advises it on the source interface
 * and stores the cookie on that sink. Each remove has the sink collection unadvise sinks whose
 * delegate for that event equals the handler, and disposing the provider passes cleanup to that
 * collection.
 */
namespace SoldeTia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The CoClass attribute lets new on this interface create a CTTAxRequirementListWindowClass.
    /// The interface combines ICTTAxRequirementListWindow with the event interface, and its GUID
    /// serves as the interface ID for casts, so it must match the COM server's.
    /// </summary>
    [ComImport, Guid("9B4D607C-DE53-4B9A-A1AF-D92F49D2F830"), CoClass(typeof(CTTAxRequirementListWindowClass))]
    public interface CTTAxRequirementListWindow : ICTTAxRequirementListWindow, ICTTAxRequirementListWindowEvents_Event
    {
    }

    /// <summary>
    /// The runtime takes the source interface named first and routes add and remove calls to the
    /// provider type named second. ComVisible(false) and the hidden flag keep this interface out of
    /// COM and out of type browsers.
    /// </summary>
    [ComEventInterface(typeof(ICTTAxRequirementListWindowEvents), typeof(ICTTAxRequirementListWindowEvents_EventProvider))]
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ICTTAxRequirementListWindowEvents_Event
    {
        /// <summary>
        /// These delegate types belong to this control alone, so handlers typed for another list
        /// window's events cannot be attached.
        /// </summary>
        event ICTTAxRequirementListWindowEvents_ClickEventHandler Click;
        event ICTTAxRequirementListWindowEvents_DblClickEventHandler DblClick;
        event ICTTAxRequirementListWindowEvents_KeyDownEventHandler KeyDown;
        event ICTTAxRequirementListWindowEvents_KeyPressEventHandler KeyPress;
        event ICTTAxRequirementListWindowEvents_KeyUpEventHandler KeyUp;
        event ICTTAxRequirementListWindowEvents_MouseDownEventHandler MouseDown;
        event ICTTAxRequirementListWindowEvents_MouseMoveEventHandler MouseMove;
        event ICTTAxRequirementListWindowEvents_MouseUpEventHandler MouseUp;
        event ICTTAxRequirementListWindowEvents_destroyed_1EventHandler destroyed_1;
        event ICTTAxRequirementListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        event ICTTAxRequirementListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        event ICTTAxRequirementListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        event ICTTAxRequirementListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }

    /// <summary>
    /// Implements the event interface by advising one connection-point sink per subscribed handler
    /// on the requirement list window's source interface.
    /// </summary>
    internal sealed class ICTTAxRequirementListWindowEvents_EventProvider : ICTTAxRequirementListWindowEvents_Event, IDisposable
    {
        /// <summary>
        /// Shared by all thirteen events and readonly, so every sink advised through this provider
        /// stays in one collection for its lifetime.
        /// </summary>
        private readonly ConnectionPointSinks<ICTTAxRequirementListWindowEvents_SinkHelper> m_Sinks;

        public ICTTAxRequirementListWindowEvents_EventProvider(object pointContainer)
        {
            // The GUID of the source interface chooses the connection point, and the lambda lets
            // the collection read a sink's cookie.
            m_Sinks = new ConnectionPointSinks<ICTTAxRequirementListWindowEvents_SinkHelper>(pointContainer, typeof(ICTTAxRequirementListWindowEvents).GUID, sink => sink.m_dwCookie);
        }

        private void Add(ICTTAxRequirementListWindowEvents_SinkHelper sink)
        {
            // The cookie is kept on the sink so a later remove can be tied to this registration.
            // Adding one handler twice creates two sinks with two cookies.
            sink.m_dwCookie = m_Sinks.Advise(sink);
        }

        public event ICTTAxRequirementListWindowEvents_ClickEventHandler Click
        {
            // The new sink holds only the Click delegate, and every other delegate field stays
            // null.
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_ClickDelegate = value }); }
            // Compares delegates by equality, meaning the same target and method, so an equal but
            // different instance still removes the sink. Sinks for other events have null here and
            // do not match a non-null handler.
            remove { m_Sinks.Unadvise(sink => sink.m_ClickDelegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_DblClickEventHandler DblClick
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_DblClickDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_DblClickDelegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_KeyDownEventHandler KeyDown
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_KeyDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyDownDelegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_KeyPressEventHandler KeyPress
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_KeyPressDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyPressDelegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_KeyUpEventHandler KeyUp
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_KeyUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_KeyUpDelegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_MouseDownEventHandler MouseDown
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_MouseDownDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseDownDelegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_MouseMoveEventHandler MouseMove
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_MouseMoveDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseMoveDelegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_MouseUpEventHandler MouseUp
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_MouseUpDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_MouseUpDelegate == value); }
        }

        /// <summary>
        /// destroyed_1 and the four events after it repeat this add and remove pattern with their
        /// own delegate field.
        /// </summary>
        public event ICTTAxRequirementListWindowEvents_destroyed_1EventHandler destroyed_1
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_destroyed_1Delegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_destroyed_1Delegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_objectNameChangedEventHandler objectNameChanged
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_objectNameChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_objectNameChangedDelegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_windowTitleChangedEventHandler windowTitleChanged
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_windowTitleChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowTitleChangedDelegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_windowIconTextChangedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_windowIconTextChangedDelegate == value); }
        }

        public event ICTTAxRequirementListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested
        {
            add { Add(new ICTTAxRequirementListWindowEvents_SinkHelper { m_customContextMenuRequestedDelegate = value }); }
            remove { m_Sinks.Unadvise(sink => sink.m_customContextMenuRequestedDelegate == value); }
        }

        /// <summary>
        /// All cleanup of the advised sinks is handed to the collection.
        /// </summary>
        public void Dispose()
        {
            m_Sinks.Dispose();
        }
    }

    public partial class CTTAxRequirementListWindowClass
    {
        /// <summary>
        /// Extern and bodiless, these declare the class's thirteen events to match the event
        /// interface, with accessors supplied outside the C# code.
        /// </summary>
        public virtual extern event ICTTAxRequirementListWindowEvents_ClickEventHandler Click;
        public virtual extern event ICTTAxRequirementListWindowEvents_DblClickEventHandler DblClick;
        public virtual extern event ICTTAxRequirementListWindowEvents_KeyDownEventHandler KeyDown;
        public virtual extern event ICTTAxRequirementListWindowEvents_KeyPressEventHandler KeyPress;
        public virtual extern event ICTTAxRequirementListWindowEvents_KeyUpEventHandler KeyUp;
        public virtual extern event ICTTAxRequirementListWindowEvents_MouseDownEventHandler MouseDown;
        public virtual extern event ICTTAxRequirementListWindowEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event ICTTAxRequirementListWindowEvents_MouseUpEventHandler MouseUp;
        public virtual extern event ICTTAxRequirementListWindowEvents_destroyed_1EventHandler destroyed_1;
        public virtual extern event ICTTAxRequirementListWindowEvents_objectNameChangedEventHandler objectNameChanged;
        public virtual extern event ICTTAxRequirementListWindowEvents_windowTitleChangedEventHandler windowTitleChanged;
        public virtual extern event ICTTAxRequirementListWindowEvents_windowIconTextChangedEventHandler windowIconTextChanged;
        public virtual extern event ICTTAxRequirementListWindowEvents_customContextMenuRequestedEventHandler customContextMenuRequested;
    }
}

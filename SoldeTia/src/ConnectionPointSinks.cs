/*
 * Manages the COM connection for one events interface on one control, for any number of sink
 * objects. The connection point is looked up on the first Advise and dropped when the last sink is
 * removed or on Dispose. As a result, the list and the connection point are either both null or
 * both set. Each operation locks the instance, so adds and removes from several threads run one at
 * a time.
 */
namespace SoldeTia
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices.ComTypes;

    // The connection point work that the six ICTTAx*ListWindowEvents_EventProvider classes share:
    // it finds the control's connection point for an events interface, Advises and Unadvises the sinks.
    internal sealed class ConnectionPointSinks<TSink> : IDisposable where TSink : class
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private IConnectionPoint m_ConnectionPoint;
        private List<TSink> m_aEventSinkHelpers;
        private readonly Guid m_EventsGuid;
        /// <summary>
        /// Reads the cookie that the owner stored on a sink after Advise, which every Unadvise
        /// needs.
        /// </summary>
        private readonly Func<TSink, int> m_GetCookie;

        internal ConnectionPointSinks(object pointContainer, Guid eventsGuid, Func<TSink, int> getCookie)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)pointContainer;
            m_EventsGuid = eventsGuid;
            m_GetCookie = getCookie;
        }

        // Advises the sink on the connection point and returns its cookie.
        internal int Advise(TSink sink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // Copied to a local because FindConnectionPoint takes the GUID by ref, and a
                    // readonly field cannot be passed by ref outside the constructor.
                    Guid eventsGuid = m_EventsGuid;
                    m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out m_ConnectionPoint);
                    m_aEventSinkHelpers = new List<TSink>();
                }
                int cookie;
                m_ConnectionPoint.Advise(sink, out cookie);
                m_aEventSinkHelpers.Add(sink);
                return cookie;
            }
        }

        // Unadvises the sink that holds the handler.
        internal void Unadvise(Predicate<TSink> holdsHandler)
        {
            lock (this)
            {
                // Either nothing has been advised yet or everything has already been removed, so
                // the call does nothing.
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }
                TSink sink = m_aEventSinkHelpers.Find(holdsHandler);
                if (sink != null)
                {
                    m_aEventSinkHelpers.Remove(sink);
                    m_ConnectionPoint.Unadvise(m_GetCookie(sink));
                    // For example, adding Click, adding DblClick and then removing both does one
                    // lookup and clears it on the second removal, so the next add looks the
                    // connection point up again.
                    if (m_aEventSinkHelpers.Count == 0)
                    {
                        m_ConnectionPoint = null;
                        m_aEventSinkHelpers = null;
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                // A second Dispose finds the list null and does nothing.
                if (m_aEventSinkHelpers != null)
                {
                    foreach (TSink sink in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(m_GetCookie(sink));
                    }
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}

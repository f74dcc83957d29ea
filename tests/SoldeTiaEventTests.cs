/*
 * Checks that the event provider turns each added handler into its own advised sink on the
 * control's connection point, forwards calls from that sink to the handler, and unadvises by
 * cookie when the handler is removed or the provider is disposed. FakeControl records the
 * interface GUID it was asked for, the live sinks keyed by cookie and every cookie unadvised, so
 * each step can be asserted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using SoldeTia;
using Xunit;

namespace Tests
{
    // Stands for the list control's connection point container and its connection point.
    class FakeControl : IConnectionPointContainer, IConnectionPoint
    {
        /// <summary>
        /// Last interface GUID asked for, compared with the events interface GUID.
        /// </summary>
        public Guid FoundGuid;
        public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
        public readonly List<int> Unadvised = new List<int>();
        /// <summary>
        /// Cookies count up from 100, so the first Advise hands out 100 and the second 101, each
        /// unique.
        /// </summary>
        private int m_nextCookie = 100;

        /// <summary>
        /// Hands back itself, so container and connection point are one object.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { FoundGuid = riid; ppCP = this; }
        public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = m_nextCookie++; Sinks.Add(pdwCookie, pUnkSink); }
        public void Unadvise(int dwCookie) { Sinks.Remove(dwCookie); Unadvised.Add(dwCookie); }
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();
        public void GetConnectionInterface(out Guid pIID) => throw new NotImplementedException();
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotImplementedException();
        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
    }

    public class SoldeTiaEventTests
    {
        [Fact]
        public void HandlerIsAdvisedFiredWithArgumentsAndUnadvised()
        {
            var control = new FakeControl();
            ICTTAxDefectListWindowEvents_Event events = new ICTTAxDefectListWindowEvents_EventProvider(control);
            short seenShift = 0;
            // Writes 27 into the ref key code so the test can see the change come back to the
            // caller through the sink.
            ICTTAxDefectListWindowEvents_KeyDownEventHandler handler = (ref short keyCode, short shift) => { seenShift = shift; keyCode = 27; };

            events.KeyDown += handler;

            Assert.Equal(typeof(ICTTAxDefectListWindowEvents).GUID, control.FoundGuid);
            var pair = Assert.Single(control.Sinks);
            var sink = Assert.IsType<ICTTAxDefectListWindowEvents_SinkHelper>(pair.Value);
            // The sink must keep the cookie Advise returned, since that cookie is what gets
            // unadvised later.
            Assert.Equal(pair.Key, sink.m_dwCookie);
            short code = 13;
            ((ICTTAxDefectListWindowEvents)sink).KeyDown(ref code, 4);
            Assert.Equal(4, seenShift);
            Assert.Equal(27, code);

            events.KeyDown -= handler;
            Assert.Equal(new[] { pair.Key }, control.Unadvised);
            Assert.Empty(control.Sinks);
        }

        [Fact]
        public void TwoHandlersGetTheirOwnSinksAndDisposeUnadvisesTheRest()
        {
            var control = new FakeControl();
            var provider = new ICTTAxTaskListWindowEvents_EventProvider(control);
            ICTTAxTaskListWindowEvents_Event events = provider;
            var titles = new List<string>();
            ICTTAxTaskListWindowEvents_windowTitleChangedEventHandler first = t => titles.Add("1:" + t);
            ICTTAxTaskListWindowEvents_windowTitleChangedEventHandler second = t => titles.Add("2:" + t);

            events.windowTitleChanged += first;
            events.windowTitleChanged += second;
            // Each += advises a separate sink, here with cookies 100 and 101.
            Assert.Equal(2, control.Sinks.Count);
            foreach (ICTTAxTaskListWindowEvents sink in control.Sinks.Values)
            {
                sink.windowTitleChanged("Tasks");
            }
            Assert.Equal(new[] { "1:Tasks", "2:Tasks" }, titles);

            events.windowTitleChanged -= first;
            var left = Assert.Single(control.Sinks);
            // Removing the first handler unadvises only its sink; the remaining sink still holds
            // the second delegate.
            Assert.Same(second, ((ICTTAxTaskListWindowEvents_SinkHelper)left.Value).m_windowTitleChangedDelegate);

            provider.Dispose();
            Assert.Empty(control.Sinks);
            // One cookie from the -= above plus one from Dispose.
            Assert.Equal(2, control.Unadvised.Count);
        }
    }
}

/*
 * Checks the provider's subscribe, remove and dispose paths through _IKTPCBizXEvents_Event against
 * the stub container. Each test creates the provider as the runtime does, through CreateProvider,
 * and subscribes handlers that append a label to heard. It then raises events on the container and
 * compares heard, in order, with what the subscriptions should produce, while SinkCount shows how
 * many sinks stay advised. xUnit builds a new instance for each test and calls Dispose after it,
 * so every test gets a fresh container and its provider is disposed.
 */
namespace KTPCBizLib.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using KTPCBizLib;
    using Stubs;
    using Xunit;

    public sealed class EventProviderTests : IDisposable
    {
        /// <summary>
        /// A fresh stub per test instance, so sink counts start at 0.
        /// </summary>
        private readonly ConnectionPointContainer component = new ConnectionPointContainer();
        private readonly List<string> heard = new List<string>();
        /// <summary>
        /// The last provider CreateProvider made, kept as IDisposable so Dispose can end its
        /// subscriptions; stays null if construction failed.
        /// </summary>
        private IDisposable provider;

        // Ends the test's subscriptions as the runtime does when it releases the component. Left
        // to the finalizer, Mono may release the connection point's wrapper first and abort.
        public void Dispose()
        {
            // Null when the provider's constructor threw, as in
            // AContainerWithoutConnectionPointsFailsInTheConstructor.
            if (this.provider != null)
            {
                this.provider.Dispose();
            }
        }

        // Does the runtime's part: creates the provider that the event interface names.
        private _IKTPCBizXEvents_Event CreateProvider(object container)
        {
            ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(
                typeof(_IKTPCBizXEvents_Event), typeof(ComEventInterfaceAttribute));
            // Activator wraps an exception from the constructor in TargetInvocationException,
            // which the constructor-failure test unwraps.
            object created = Activator.CreateInstance(attribute.EventProvider, container);
            this.provider = (IDisposable)created;
            return (_IKTPCBizXEvents_Event)created;
        }

        private void Hear(string call)
        {
            this.heard.Add(call);
        }

        /// <summary>
        /// Each label joins the arguments with no separator, so EventSyncAddressData(10, "y")
        /// becomes "SyncAddressData 10y". Exactly sixteen entries, one per raise, show that each
        /// call reached only the handler of its own event.
        /// </summary>
        [Fact]
        public void EachEventReachesOnlyItsOwnHandlerWithTheRaisedArguments()
        {
            _IKTPCBizXEvents_Event events = this.CreateProvider(this.component);
            events.EventAddinCall += (n, s) => this.Hear("AddinCall " + n + s);
            events.EventCallTerminate += (a, b, n) => this.Hear("CallTerminate " + a + b + n);
            events.EventChangePasswd += s => this.Hear("ChangePasswd " + s);
            events.EventCID += (a, b, n) => this.Hear("CID " + a + b + n);
            events.EventCON += (a, b, n) => this.Hear("CON " + a + b + n);
            events.EventConnect += n => this.Hear("Connect " + n);
            events.EventCTC += (a, b, n) => this.Hear("CTC " + a + b + n);
            events.EventFaxRecv += (a, b, c) => this.Hear("FaxRecv " + a + b + c);
            events.EventFaxRecvDetail += (a, b, n) => this.Hear("FaxRecvDetail " + a + b + n);
            events.EventFaxSendDetail += (a, b, n) => this.Hear("FaxSendDetail " + a + b + n);
            events.EventLogin += n => this.Hear("Login " + n);
            events.EventMMS += (a, b, c, d) => this.Hear("MMS " + a + b + c + d);
            events.EventSMS += (a, b, c) => this.Hear("SMS " + a + b + c);
            events.EventSyncAddressData += (n, s) => this.Hear("SyncAddressData " + n + s);
            events.EventSyncAddressGroup += (n, s) => this.Hear("SyncAddressGroup " + n + s);
            events.EventSyncCallMemo += (n, s) => this.Hear("SyncCallMemo " + n + s);

            this.component.Raise(sink => sink.EventAddinCall(1, "a"));
            this.component.Raise(sink => sink.EventCallTerminate("b", "c", 2));
            this.component.Raise(sink => sink.EventChangePasswd("d"));
            this.component.Raise(sink => sink.EventCID("e", "f", 3));
            this.component.Raise(sink => sink.EventCON("g", "h", 4));
            this.component.Raise(sink => sink.EventConnect(5));
            this.component.Raise(sink => sink.EventCTC("i", "j", 6));
            this.component.Raise(sink => sink.EventFaxRecv("k", "l", "m"));
            this.component.Raise(sink => sink.EventFaxRecvDetail("n", "o", 7));
            this.component.Raise(sink => sink.EventFaxSendDetail("p", "q", 8));
            this.component.Raise(sink => sink.EventLogin(9));
            this.component.Raise(sink => sink.EventMMS("r", "s", "t", "u"));
            this.component.Raise(sink => sink.EventSMS("v", "w", "x"));
            this.component.Raise(sink => sink.EventSyncAddressData(10, "y"));
            this.component.Raise(sink => sink.EventSyncAddressGroup(11, "z"));
            this.component.Raise(sink => sink.EventSyncCallMemo(12, "!"));

            Assert.Equal(
                new[]
                {
                    "AddinCall 1a", "CallTerminate bc2", "ChangePasswd d", "CID ef3", "CON gh4", "Connect 5",
                    "CTC ij6", "FaxRecv klm", "FaxRecvDetail no7", "FaxSendDetail pq8", "Login 9", "MMS rstu",
                    "SMS vwx", "SyncAddressData 10y", "SyncAddressGroup 11z", "SyncCallMemo 12!",
                },
                this.heard);
        }

        /// <summary>
        /// Three additions give three sinks, one per +=, even when the same delegate is added
        /// twice. Removing first ends only its sink, and removing a lambda never added changes
        /// nothing and does not throw, so two sinks stay and "twice" is heard twice. Removing twice
        /// once then leaves a single registration of it.
        /// </summary>
        [Fact]
        public void RemovingEndsOneRegistrationOfThatHandlerOnly()
        {
            _IKTPCBizXEvents_Event events = this.CreateProvider(this.component);
            _IKTPCBizXEvents_EventCIDEventHandler first = (a, b, n) => this.Hear("first");
            _IKTPCBizXEvents_EventCIDEventHandler twice = (a, b, n) => this.Hear("twice");
            events.EventCID += first;
            events.EventCID += twice;
            events.EventCID += twice;

            events.EventCID -= first;
            events.EventCID -= (a, b, n) => this.Hear("never added");
            this.component.Raise(sink => sink.EventCID("a", "b", 1));
            Assert.Equal(new[] { "twice", "twice" }, this.heard);
            Assert.Equal(2, this.component.SinkCount);

            events.EventCID -= twice;
            this.heard.Clear();
            this.component.Raise(sink => sink.EventCID("a", "b", 1));
            Assert.Equal(new[] { "twice" }, this.heard);
        }

        /// <summary>
        /// Removing the only handler leaves no advised sink, so the next += has to subscribe from
        /// that empty state; the raise shows that it works.
        /// </summary>
        [Fact]
        public void SubscribingAfterTheLastRemovalLooksTheConnectionPointUpAgain()
        {
            _IKTPCBizXEvents_Event events = this.CreateProvider(this.component);
            _IKTPCBizXEvents_EventLoginEventHandler handler = n => this.Hear("Login " + n);
            events.EventLogin += handler;
            events.EventLogin -= handler;
            Assert.Equal(0, this.component.SinkCount);

            events.EventLogin += handler;
            this.component.Raise(sink => sink.EventLogin(1));
            Assert.Equal(new[] { "Login 1" }, this.heard);
        }

        /// <summary>
        /// Three subscriptions on two events are ended by one Dispose call: the count drops to 0
        /// and raising either event records nothing.
        /// </summary>
        [Fact]
        public void DisposeEndsEverySubscription()
        {
            _IKTPCBizXEvents_Event events = this.CreateProvider(this.component);
            events.EventLogin += n => this.Hear("Login");
            events.EventSMS += (a, b, c) => this.Hear("SMS");
            events.EventSMS += (a, b, c) => this.Hear("SMS again");

            this.provider.Dispose();

            Assert.Equal(0, this.component.SinkCount);
            this.component.Raise(sink => sink.EventLogin(1));
            this.component.Raise(sink => sink.EventSMS("a", "b", "c"));
            Assert.Empty(this.heard);
        }

        /// <summary>
        /// A plain object is not an IConnectionPointContainer, so the provider's constructor fails
        /// with InvalidCastException, which reaches the test wrapped by Activator.
        /// </summary>
        [Fact]
        public void AContainerWithoutConnectionPointsFailsInTheConstructor()
        {
            TargetInvocationException error = Assert.Throws<TargetInvocationException>(() => this.CreateProvider(new object()));
            Assert.IsType<InvalidCastException>(error.InnerException);
        }

        /// <summary>
        /// The first += fails at the container lookup and its COMException reaches the subscriber;
        /// the second += looks up again and succeeds. Only "Connect 1" is heard, so the failed
        /// attempt left no sink behind.
        /// </summary>
        [Fact]
        public void AFailedLookupSubscribesNothingAndTheNextSubscriptionTriesAgain()
        {
            _IKTPCBizXEvents_Event events = this.CreateProvider(new FailingOnceContainer(this.component));

            Assert.Throws<COMException>(() => events.EventConnect += n => this.Hear("refused"));
            events.EventConnect += n => this.Hear("Connect " + n);
            this.component.Raise(sink => sink.EventConnect(1));

            Assert.Equal(new[] { "Connect 1" }, this.heard);
        }

        // A container whose first lookup fails, as the component's does when it has no such
        // connection point; later lookups go to the stand-in.
        private sealed class FailingOnceContainer : IConnectionPointContainer
        {
            private readonly IConnectionPointContainer inner;
            /// <summary>
            /// Set on the first lookup so that every later one reaches inner.
            /// </summary>
            private bool failed;

            public FailingOnceContainer(IConnectionPointContainer inner)
            {
                this.inner = inner;
            }

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
            {
                if (!this.failed)
                {
                    this.failed = true;
                    // The same HRESULT as the stub's CONNECT_E_NOCONNECTION.
                    throw new COMException("No connection point.", unchecked((int)0x80040200));
                }

                this.inner.FindConnectionPoint(ref riid, out ppCP);
            }

            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
            {
                throw new NotImplementedException();
            }
        }
    }
}

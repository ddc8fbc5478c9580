/*
 * Connects .NET event handlers to a COM object's outgoing event interface through the standard
 * connection-point mechanism. The constructor keeps the object as an IConnectionPointContainer,
 * and the first add_ call runs Init, which looks up the connection point for one fixed interface
 * ID and creates the sink-helper list. Each add_ method creates a new _IKTPCBizXEvents_SinkHelper,
 * advises it on that connection point, and stores the returned cookie and the handler in it before
 * appending it to the list. Each remove_ method finds the first helper holding an equal handler
 * for its own event, drops it and unadvises its cookie. When that helper was the only one, the
 * connection point is released and both fields return to null, so a later add_ starts again from
 * Init. Every add_ and remove_ method locks on the instance, so only one thread at a time changes
 * the list and the connection point.
 */
namespace KTPCBizLib
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    [ClassInterface(ClassInterfaceType.None)]
    internal sealed partial class _IKTPCBizXEvents_EventProvider : _IKTPCBizXEvents_Event, IDisposable
    {
        /// <summary>
        /// COM object passed to the constructor. Only Init reads it, each time the connection point
        /// has to be looked up, including again after the last handler has been removed.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one _IKTPCBizXEvents_SinkHelper per successful add_ call, in the order added, each
        /// with a single handler and its cookie. It is null before the first add_ and again after
        /// the last helper is removed, and the remove_ methods treat null as nothing to remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point found by Init; null means no sink is advised. The add_ methods test
        /// this field, not the list, to decide whether Init must run.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// No COM call is made here. The connection-point lookup waits until the first add_ call,
        /// so a provider whose events are never subscribed never touches the connection point.
        /// </summary>
        public _IKTPCBizXEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException if the object does not implement
            // IConnectionPointContainer. A null argument passes the cast and fails only later,
            // when Init calls FindConnectionPoint on it.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// Runs the type's finalizer code at once instead of waiting for the garbage collector. The
        /// lock is not taken here, so Dispose is not serialized with the add_ and remove_ methods.
        /// </summary>
        public void Dispose()
        {
            // Looks up the non-public instance method named Finalize by reflection and invokes it
            // on this object with no arguments. An exception it throws arrives wrapped in a
            // TargetInvocationException.
            typeof(_IKTPCBizXEvents_EventProvider)
                .GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(this, null);
            // Removes the object from the finalization queue after the explicit call, so the
            // garbage collector does not run the same finalizer code a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called only from the add_ methods, while they hold the instance lock, and only when
        /// m_ConnectionPoint is null. That happens at the first subscription and again after a
        /// removal has released the previous connection point.
        /// </summary>
        private void Init()
        {
            IConnectionPoint connectionPoint = null;
            // The Guid(byte[]) constructor needs exactly 16 bytes and throws ArgumentException for
            // any other length. This ID selects which outgoing interface's connection point the
            // container returns.
            Guid iid = new Guid(new byte[] {
                0xfe, 0x62, 0xb0, 0x32, 0x69, 0x4e, 0x38, 0x47, 0xbc, 0x0a, 0x7b, 0xb4, 0xfe, 0x27,
                0x7c, 0x92 });
            // FindConnectionPoint is declared without PreserveSig in the ComTypes interface, so a
            // failing HRESULT surfaces as a COMException. In that case neither field is assigned,
            // and the next add_ call tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref iid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            // Creates the list together with the connection point, so the two fields are set up at
            // the same point and later cleared at the same point by a remove_ method.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Subscribes one handler to EventAddinCall. The other add_ methods below repeat these
        /// steps exactly, differing only in which delegate field of the new helper receives the
        /// handler.
        /// </summary>
        public void add_EventAddinCall(_IKTPCBizXEvents_EventAddinCallEventHandler handler)
        {
            // Locks on the provider object itself. Monitor.Exit in the finally block releases the
            // lock even when Init or Advise throws, so a failed subscription does not block later
            // add_ or remove_ calls.
            Monitor.Enter(this);
        
            try
            {
                // True at the first subscription and after the last handler was removed. In the
                // second case Init looks up the connection point again rather than reusing the
                // released one.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                // One helper per handler, not per event. Two handlers for EventAddinCall produce
                // two helpers and two separate connections on the same connection point.
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                // Advise registers the helper as a sink and returns the cookie for this
                // connection. If Advise throws, the helper is never added to the list, so no
                // remove_ call can find it.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie is the only value Unadvise accepts, so it stays on the helper for the
                // matching remove_ call.
                sinkHelper.m_dwCookie = cookie;
                // Only this event's field is assigned. The remove_ methods skip helpers whose
                // field for their own event is null, so each helper is undone only by the remove_
                // method of its own event.
                sinkHelper.m_EventAddinCallDelegate = handler;
                // Appending keeps registration order, and each remove_ method scans from index 0.
                // The oldest equal handler is therefore the one removed first.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same sequence as add_EventAddinCall, storing the handler in
        /// m_EventCallTerminateDelegate. Adding the same handler twice creates two helpers with two
        /// cookies, and each must be removed by its own remove_EventCallTerminate call.
        /// </summary>
        public void add_EventCallTerminate(_IKTPCBizXEvents_EventCallTerminateEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                // Skipped whenever any handler for any event is still registered, because all
                // events share one connection point. For example, with an EventAddinCall handler
                // present, this add reuses that connection point.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventCallTerminateDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventChangePasswd by advising a new helper whose
        /// m_EventChangePasswdDelegate holds the handler. With two helpers already in the list for
        /// other events, this call makes the list three long and adds a third cookie, without
        /// running Init.
        /// </summary>
        public void add_EventChangePasswd(_IKTPCBizXEvents_EventChangePasswdEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                // The helper is built before Advise because the connection point needs the sink
                // object itself to register it.
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventChangePasswdDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventCID in the same way. The new helper's cookie is stored before the
        /// handler, but both are set before the helper is added to the shared list.
        /// </summary>
        public void add_EventCID(_IKTPCBizXEvents_EventCIDEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventCIDDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventCON. Like the other add_ methods, it holds the instance lock
        /// throughout, so a concurrent remove_ call cannot release the connection point between the
        /// null check and Advise.
        /// </summary>
        public void add_EventCON(_IKTPCBizXEvents_EventCONEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                // A helper created here serves only EventCON. A handler meant for several events
                // must be added once through each event's own add_ method.
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventCONDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventConnect through a new helper stored in the shared list. Registering
        /// on a fresh provider first runs Init, then advises, leaving one helper with one cookie.
        /// </summary>
        public void add_EventConnect(_IKTPCBizXEvents_EventConnectEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                // Each Advise call yields its own cookie, so two helpers for EventConnect can be
                // unadvised independently.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventConnectDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventCTC through a new helper in m_EventCTCDelegate, following the same
        /// lazy-Init, Advise and append order as the other add_ methods.
        /// </summary>
        public void add_EventCTC(_IKTPCBizXEvents_EventCTCEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                // The list only ever grows here, one helper per call. Nothing merges handlers of
                // the same event into an existing helper.
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventCTCDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventFaxRecv. A throw from Init or Advise propagates to the caller after
        /// the finally block releases the lock, and the list is left unchanged.
        /// </summary>
        public void add_EventFaxRecv(_IKTPCBizXEvents_EventFaxRecvEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                // Fresh helper, advised on the shared connection point, with
                // m_EventFaxRecvDelegate as its only assigned handler field.
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventFaxRecvDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventFaxRecvDetail, storing the handler in a new helper. This is a
        /// separate field from EventFaxRecv's, so removing an EventFaxRecv handler never touches
        /// these helpers.
        /// </summary>
        public void add_EventFaxRecvDetail(_IKTPCBizXEvents_EventFaxRecvDetailEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                // The cookie from this call is the key that remove_EventFaxRecvDetail later passes
                // to Unadvise.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventFaxRecvDetailDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventFaxSendDetail with one new helper and one new cookie, appended after
        /// any earlier registrations for any event.
        /// </summary>
        public void add_EventFaxSendDetail(_IKTPCBizXEvents_EventFaxSendDetailEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                // Creates one helper per registration, so the shared list length equals the number
                // of active subscriptions across all events.
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventFaxSendDetailDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventLogin through a new helper. If this is the first subscription on the
        /// provider, Init runs first and the list starts with this helper as its only entry.
        /// </summary>
        public void add_EventLogin(_IKTPCBizXEvents_EventLoginEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                // The helper object, not the provider, is what the connection point holds as the
                // sink for this registration.
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventLoginDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventMMS in the same lock, lazy-Init, Advise and append sequence, putting
        /// the handler into m_EventMMSDelegate.
        /// </summary>
        public void add_EventMMS(_IKTPCBizXEvents_EventMMSEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                // Advise happens before the helper enters the list. A list entry therefore always
                // carries a cookie from a successful Advise.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventMMSDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventSMS. This handler is kept apart from EventMMS's: each event's remove_
        /// method only compares its own delegate field.
        /// </summary>
        public void add_EventSMS(_IKTPCBizXEvents_EventSMSEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                // A new helper even when an EventSMS handler is already registered, so duplicates
                // are counted and removed one per call.
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventSMSDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventSyncAddressData through a new helper whose
        /// m_EventSyncAddressDataDelegate holds the handler.
        /// </summary>
        public void add_EventSyncAddressData(_IKTPCBizXEvents_EventSyncAddressDataEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                // Cookie for this connection, later handed to Unadvise by
                // remove_EventSyncAddressData.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventSyncAddressDataDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventSyncAddressGroup through a new helper. This field is distinct from
        /// EventSyncAddressData's, even though the two events are named alike.
        /// </summary>
        public void add_EventSyncAddressGroup(_IKTPCBizXEvents_EventSyncAddressGroupEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                // Only m_EventSyncAddressGroupDelegate is set on this helper, so only
                // remove_EventSyncAddressGroup can match it.
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventSyncAddressGroupDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes to EventSyncCallMemo. The lock, lazy Init, Advise, cookie and append steps
        /// are the same as in every add_ method above.
        /// </summary>
        public void add_EventSyncCallMemo(_IKTPCBizXEvents_EventSyncCallMemoEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
        
                // New helper for EventSyncCallMemo, appended after all earlier subscriptions in
                // the shared list.
                _IKTPCBizXEvents_SinkHelper sinkHelper = new _IKTPCBizXEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EventSyncCallMemoDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventAddinCall registration. The other remove_ methods below repeat
        /// these steps, differing only in which delegate field is compared.
        /// </summary>
        public void remove_EventAddinCall(_IKTPCBizXEvents_EventAddinCallEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                // Null when nothing was ever added or the last helper was already removed. The
                // method then returns without error, and so does a handler that is not found.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Captured before any removal. The later check cnt == 1 therefore means the
                    // list held only this helper, so it was the last subscription of any event.
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        // Every list entry is a helper added by an add_ method, so this cast
                        // matches what the list holds.
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        // Delegate.Equals compares target and method, so a different delegate
                        // instance built from the same method and object still matches. Helpers
                        // registered for other events leave this field unset and are skipped.
                        if ((sinkHelper.m_EventAddinCallDelegate != null) && sinkHelper.m_EventAddinCallDelegate.Equals(handler))
                        {
                            // Taken out of the list before Unadvise. If Unadvise throws, the entry
                            // is already gone from the list, the exception propagates, and the
                            // finally block still releases the lock.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Ends the connection made by this helper's Advise call, using the
                            // cookie stored at subscription time.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Example: with list [A, B], removing A gives cnt 2, so the connection
                            // point stays for B. Removing B afterwards gives cnt 1, so everything
                            // is torn down.
                            if (cnt == 1)
                            {
                                // Releases this provider's runtime-callable-wrapper reference to
                                // the connection point. Both fields are then nulled so the next
                                // add_ runs Init and obtains a new one.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            // Stops at the first match, so one call undoes one registration. The
                            // break also ends the loop before it reads past the list, which is now
                            // one shorter than cnt.
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes the first EventCallTerminate helper whose handler equals the argument,
        /// tearing down the connection point if it was the last helper.
        /// </summary>
        public void remove_EventCallTerminate(_IKTPCBizXEvents_EventCallTerminateEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        // Only helpers added by add_EventCallTerminate have this field set. An
                        // equal handler registered for another event is not matched here.
                        if ((sinkHelper.m_EventCallTerminateDelegate != null) && sinkHelper.m_EventCallTerminateDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventChangePasswd registration. For example, with [EventCID helper,
        /// EventChangePasswd helper], index 0 is skipped, index 1 matches, and the EventCID
        /// subscription keeps the connection point alive.
        /// </summary>
        public void remove_EventChangePasswd(_IKTPCBizXEvents_EventChangePasswdEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventChangePasswdDelegate != null) && sinkHelper.m_EventChangePasswdDelegate.Equals(handler))
                        {
                            // After RemoveAt, later helpers shift down one index, which is
                            // harmless because the loop breaks right after.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventCID registration using the same scan, remove, Unadvise and
        /// last-helper teardown as the other remove_ methods.
        /// </summary>
        public void remove_EventCID(_IKTPCBizXEvents_EventCIDEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventCIDDelegate != null) && sinkHelper.m_EventCIDDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The cookie was stored by add_EventCID after its Advise call and
                            // identifies only this helper's connection.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventCON registration. An unknown handler leaves the list and
        /// connection point untouched and raises no error.
        /// </summary>
        public void remove_EventCON(_IKTPCBizXEvents_EventCONEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventCONDelegate != null) && sinkHelper.m_EventCONDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Only when the list held just this helper before removal. With any
                            // other subscription remaining, the shared connection point is kept.
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventConnect registration. If the same handler was added twice, the
        /// older helper is removed and the newer one stays advised.
        /// </summary>
        public void remove_EventConnect(_IKTPCBizXEvents_EventConnectEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        // Skips null fields first, so helpers of other events never have Equals
                        // called on an unset delegate.
                        if ((sinkHelper.m_EventConnectDelegate != null) && sinkHelper.m_EventConnectDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventCTC registration, holding the instance lock so no add_ call can
        /// advise on the connection point while it may be released.
        /// </summary>
        public void remove_EventCTC(_IKTPCBizXEvents_EventCTCEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventCTCDelegate != null) && sinkHelper.m_EventCTCDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Example: a single EventCTC subscription gives cnt 1, so after
                            // Unadvise the connection point is released and both fields become
                            // null.
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventFaxRecv registration. Removing the last helper of all events
        /// releases the connection point, so the next subscription triggers a new lookup.
        /// </summary>
        public void remove_EventFaxRecv(_IKTPCBizXEvents_EventFaxRecvEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventFaxRecvDelegate != null) && sinkHelper.m_EventFaxRecvDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise runs while the lock is held, so it is serialized with
                            // Advise calls from the add_ methods.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventFaxRecvDetail registration, matching only
        /// m_EventFaxRecvDetailDelegate and not EventFaxRecv's field.
        /// </summary>
        public void remove_EventFaxRecvDetail(_IKTPCBizXEvents_EventFaxRecvDetailEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventFaxRecvDetailDelegate != null) && sinkHelper.m_EventFaxRecvDetailDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                // Released only after Unadvise, because the release follows the
                                // call to this connection point.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventFaxSendDetail registration by the same first-match rule, one
        /// helper per call.
        /// </summary>
        public void remove_EventFaxSendDetail(_IKTPCBizXEvents_EventFaxSendDetailEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventFaxSendDetailDelegate != null) && sinkHelper.m_EventFaxSendDetailDelegate.Equals(handler))
                        {
                            // The removed helper is no longer referenced by the list, so this
                            // provider keeps no reference to it after the method returns.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventLogin registration. When the list is null because nothing is
        /// subscribed, the whole body is skipped.
        /// </summary>
        public void remove_EventLogin(_IKTPCBizXEvents_EventLoginEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventLoginDelegate != null) && sinkHelper.m_EventLoginDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Example: if an EventLogin helper is one of three entries, cnt is 3,
                            // and only its connection ends.
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventMMS registration, leaving EventSMS helpers untouched even when
        /// they hold an equal delegate.
        /// </summary>
        public void remove_EventMMS(_IKTPCBizXEvents_EventMMSEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventMMSDelegate != null) && sinkHelper.m_EventMMSDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Nulling the list with the connection point keeps the two in
                                // step: both are set by Init and both are cleared here.
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventSMS registration through the shared scan of all helpers, comparing
        /// only m_EventSMSDelegate.
        /// </summary>
        public void remove_EventSMS(_IKTPCBizXEvents_EventSMSEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventSMSDelegate != null) && sinkHelper.m_EventSMSDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Ends only this helper's connection. Other EventSMS helpers with
                            // different handlers remain advised.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventSyncAddressData registration. Helpers for EventSyncAddressGroup
        /// are skipped even though both events share the list.
        /// </summary>
        public void remove_EventSyncAddressData(_IKTPCBizXEvents_EventSyncAddressDataEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventSyncAddressDataDelegate != null) && sinkHelper.m_EventSyncAddressDataDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Checks the count taken before removal, so a list that held one
                            // helper is now empty and is dropped entirely.
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventSyncAddressGroup registration, matching
        /// m_EventSyncAddressGroupDelegate only.
        /// </summary>
        public void remove_EventSyncAddressGroup(_IKTPCBizXEvents_EventSyncAddressGroupEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventSyncAddressGroupDelegate != null) && sinkHelper.m_EventSyncAddressGroupDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            // One registration per call; removing a duplicated handler needs as
                            // many calls as it was added.
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one EventSyncCallMemo registration with the same scan, Unadvise and
        /// last-helper release as every remove_ method above.
        /// </summary>
        public void remove_EventSyncCallMemo(_IKTPCBizXEvents_EventSyncCallMemoEventHandler handler)
        {
            Monitor.Enter(this);
        
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        _IKTPCBizXEvents_SinkHelper sinkHelper = (_IKTPCBizXEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((sinkHelper.m_EventSyncCallMemoDelegate != null) && sinkHelper.m_EventSyncCallMemoDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                // Last subscription of any event: the connection point is released
                                // here, and a later add_ looks it up again through Init.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
        
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}

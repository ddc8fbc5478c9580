/*
 * Completes the event provider with the interface's event accessors and its finalizer. Each
 * accessor hands the delegate to the add_ or remove_ method of the same event, so every
 * subscription made through _IKTPCBizXEvents_Event goes through those methods. The finalizer works
 * on two fields, m_ConnectionPoint and m_aEventSinkHelpers, under a lock on the provider itself.
 * It treats a null connection point as nothing left to end.
 */
namespace KTPCBizLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    internal sealed partial class _IKTPCBizXEvents_EventProvider
    {
        // C# does not let the public add_ and remove_ methods implement the interface's events,
        // so each event is implemented here and hands on to them.

        event _IKTPCBizXEvents_EventAddinCallEventHandler _IKTPCBizXEvents_Event.EventAddinCall
        {
            // A handler is passed on as given; the test that removes a never-added lambda expects
            // that removal to change nothing and not throw.
            add { this.add_EventAddinCall(value); }
            remove { this.remove_EventAddinCall(value); }
        }

        event _IKTPCBizXEvents_EventCallTerminateEventHandler _IKTPCBizXEvents_Event.EventCallTerminate
        {
            add { this.add_EventCallTerminate(value); }
            remove { this.remove_EventCallTerminate(value); }
        }

        event _IKTPCBizXEvents_EventChangePasswdEventHandler _IKTPCBizXEvents_Event.EventChangePasswd
        {
            add { this.add_EventChangePasswd(value); }
            remove { this.remove_EventChangePasswd(value); }
        }

        event _IKTPCBizXEvents_EventCIDEventHandler _IKTPCBizXEvents_Event.EventCID
        {
            add { this.add_EventCID(value); }
            remove { this.remove_EventCID(value); }
        }

        event _IKTPCBizXEvents_EventCONEventHandler _IKTPCBizXEvents_Event.EventCON
        {
            add { this.add_EventCON(value); }
            remove { this.remove_EventCON(value); }
        }

        event _IKTPCBizXEvents_EventConnectEventHandler _IKTPCBizXEvents_Event.EventConnect
        {
            add { this.add_EventConnect(value); }
            remove { this.remove_EventConnect(value); }
        }

        event _IKTPCBizXEvents_EventCTCEventHandler _IKTPCBizXEvents_Event.EventCTC
        {
            add { this.add_EventCTC(value); }
            remove { this.remove_EventCTC(value); }
        }

        event _IKTPCBizXEvents_EventFaxRecvEventHandler _IKTPCBizXEvents_Event.EventFaxRecv
        {
            add { this.add_EventFaxRecv(value); }
            remove { this.remove_EventFaxRecv(value); }
        }

        event _IKTPCBizXEvents_EventFaxRecvDetailEventHandler _IKTPCBizXEvents_Event.EventFaxRecvDetail
        {
            add { this.add_EventFaxRecvDetail(value); }
            remove { this.remove_EventFaxRecvDetail(value); }
        }

        event _IKTPCBizXEvents_EventFaxSendDetailEventHandler _IKTPCBizXEvents_Event.EventFaxSendDetail
        {
            add { this.add_EventFaxSendDetail(value); }
            remove { this.remove_EventFaxSendDetail(value); }
        }

        event _IKTPCBizXEvents_EventLoginEventHandler _IKTPCBizXEvents_Event.EventLogin
        {
            add { this.add_EventLogin(value); }
            remove { this.remove_EventLogin(value); }
        }

        event _IKTPCBizXEvents_EventMMSEventHandler _IKTPCBizXEvents_Event.EventMMS
        {
            add { this.add_EventMMS(value); }
            remove { this.remove_EventMMS(value); }
        }

        event _IKTPCBizXEvents_EventSMSEventHandler _IKTPCBizXEvents_Event.EventSMS
        {
            add { this.add_EventSMS(value); }
            remove { this.remove_EventSMS(value); }
        }

        event _IKTPCBizXEvents_EventSyncAddressDataEventHandler _IKTPCBizXEvents_Event.EventSyncAddressData
        {
            add { this.add_EventSyncAddressData(value); }
            remove { this.remove_EventSyncAddressData(value); }
        }

        event _IKTPCBizXEvents_EventSyncAddressGroupEventHandler _IKTPCBizXEvents_Event.EventSyncAddressGroup
        {
            add { this.add_EventSyncAddressGroup(value); }
            remove { this.remove_EventSyncAddressGroup(value); }
        }

        event _IKTPCBizXEvents_EventSyncCallMemoEventHandler _IKTPCBizXEvents_Event.EventSyncCallMemo
        {
            add { this.add_EventSyncCallMemo(value); }
            remove { this.remove_EventSyncCallMemo(value); }
        }

        /// <summary>
        /// Ends every subscription: each listed helper is unadvised by its cookie, the connection
        /// point is released, and both fields go back to null together, as on the last removal.
        /// Dispose runs this through reflection.
        /// </summary>
        ~_IKTPCBizXEvents_EventProvider()
        {
            // Entered before the try so that the finally only exits a lock that was taken.
            Monitor.Enter(this);

            try
            {
                // Null before any subscription and after the last removal or an earlier run, so a
                // second run, as when the finalizer follows Dispose, does nothing.
                if (this.m_ConnectionPoint != null)
                {
                    // Each helper is unadvised by its own m_dwCookie; in the stub that removes one
                    // sink per helper, so DisposeEndsEverySubscription sees SinkCount fall to 0.
                    foreach (_IKTPCBizXEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                    {
                        // A failing Unadvise throws a COMException here; the catch below then
                        // skips the remaining helpers and the release, leaving both fields set.
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }

                    // Drops the provider's reference to the runtime wrapper of the connection
                    // point before the fields are cleared.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
                // A finalizer must not throw, so an error from the component here is dropped.
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}

/*
 * Receives the component's event calls for one subscription and forwards them to a managed
 * handler. The provider sets one delegate field on a helper and keeps the helper in its list. Its
 * finalizer later unadvises each helper by m_dwCookie. The stub's Raise calls every advised sink
 * for each event, so each method's null check is what lets a helper ignore events that were not
 * subscribed through it.
 */
namespace KTPCBizLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// One sink per subscription: the provider advises it on the connection point and sets only
    /// the field of the event subscribed to, so each method forwards to its delegate when that is
    /// set and does nothing otherwise.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class _IKTPCBizXEvents_SinkHelper : _IKTPCBizXEvents
    {
        /// <summary>
        /// Identifies this helper's advise on the connection point; the provider's finalizer passes
        /// it to Unadvise. In the stub, cookies count up from 1 per container.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// The fields are public so the provider can set them directly; each starts null, which
        /// makes its method a no-op.
        /// </summary>
        public _IKTPCBizXEvents_EventAddinCallEventHandler m_EventAddinCallDelegate;
        public _IKTPCBizXEvents_EventCallTerminateEventHandler m_EventCallTerminateDelegate;
        public _IKTPCBizXEvents_EventChangePasswdEventHandler m_EventChangePasswdDelegate;
        public _IKTPCBizXEvents_EventCIDEventHandler m_EventCIDDelegate;
        public _IKTPCBizXEvents_EventCONEventHandler m_EventCONDelegate;
        public _IKTPCBizXEvents_EventConnectEventHandler m_EventConnectDelegate;
        public _IKTPCBizXEvents_EventCTCEventHandler m_EventCTCDelegate;
        public _IKTPCBizXEvents_EventFaxRecvEventHandler m_EventFaxRecvDelegate;
        public _IKTPCBizXEvents_EventFaxRecvDetailEventHandler m_EventFaxRecvDetailDelegate;
        public _IKTPCBizXEvents_EventFaxSendDetailEventHandler m_EventFaxSendDetailDelegate;
        public _IKTPCBizXEvents_EventLoginEventHandler m_EventLoginDelegate;
        public _IKTPCBizXEvents_EventMMSEventHandler m_EventMMSDelegate;
        public _IKTPCBizXEvents_EventSMSEventHandler m_EventSMSDelegate;
        public _IKTPCBizXEvents_EventSyncAddressDataEventHandler m_EventSyncAddressDataDelegate;
        public _IKTPCBizXEvents_EventSyncAddressGroupEventHandler m_EventSyncAddressGroupDelegate;
        public _IKTPCBizXEvents_EventSyncCallMemoEventHandler m_EventSyncCallMemoDelegate;

        /// <summary>
        /// Arguments go to the delegate in the same order; an exception from the handler is not
        /// caught here and reaches whoever raised the event.
        /// </summary>
        public void EventAddinCall(int nType, string sData)
        {
            if (this.m_EventAddinCallDelegate != null)
            {
                this.m_EventAddinCallDelegate(nType, sData);
            }
        }

        public void EventCallTerminate(string sCaller, string sCallee, int nResult)
        {
            if (this.m_EventCallTerminateDelegate != null)
            {
                this.m_EventCallTerminateDelegate(sCaller, sCallee, nResult);
            }
        }

        public void EventChangePasswd(string sPasswd)
        {
            if (this.m_EventChangePasswdDelegate != null)
            {
                this.m_EventChangePasswdDelegate(sPasswd);
            }
        }

        /// <summary>
        /// In EachEventReachesOnlyItsOwnHandlerWithTheRaisedArguments, raising EventCID("e", "f",
        /// 3) reaches every helper. Only the one with this field set calls its handler, which
        /// records "CID ef3"; the other fifteen return at the null check.
        /// </summary>
        public void EventCID(string sCaller, string sCallee, int nResult)
        {
            if (this.m_EventCIDDelegate != null)
            {
                this.m_EventCIDDelegate(sCaller, sCallee, nResult);
            }
        }

        public void EventCON(string sCaller, string sCallee, int nResult)
        {
            if (this.m_EventCONDelegate != null)
            {
                this.m_EventCONDelegate(sCaller, sCallee, nResult);
            }
        }

        public void EventConnect(int nResult)
        {
            if (this.m_EventConnectDelegate != null)
            {
                this.m_EventConnectDelegate(nResult);
            }
        }

        public void EventCTC(string sCaller, string sCallee, int nResult)
        {
            if (this.m_EventCTCDelegate != null)
            {
                this.m_EventCTCDelegate(sCaller, sCallee, nResult);
            }
        }

        public void EventFaxRecv(string sCaller, string sCallee, string sFileName)
        {
            if (this.m_EventFaxRecvDelegate != null)
            {
                this.m_EventFaxRecvDelegate(sCaller, sCallee, sFileName);
            }
        }

        /// <summary>
        /// Caller, file name and result are passed in that order: EventFaxRecvDetail("n", "o", 7)
        /// reaches the handler as "FaxRecvDetail no7".
        /// </summary>
        public void EventFaxRecvDetail(string sCaller, string sFileName, int nResult)
        {
            if (this.m_EventFaxRecvDetailDelegate != null)
            {
                this.m_EventFaxRecvDetailDelegate(sCaller, sFileName, nResult);
            }
        }

        /// <summary>
        /// Takes the callee where the receive-detail event takes the caller; the order is otherwise
        /// the same.
        /// </summary>
        public void EventFaxSendDetail(string sCallee, string sFileName, int nResult)
        {
            if (this.m_EventFaxSendDetailDelegate != null)
            {
                this.m_EventFaxSendDetailDelegate(sCallee, sFileName, nResult);
            }
        }

        /// <summary>
        /// After a Login subscription is removed, the stub no longer holds its helper, so a later
        /// login call does not reach it at all.
        /// </summary>
        public void EventLogin(int nResult)
        {
            if (this.m_EventLoginDelegate != null)
            {
                this.m_EventLoginDelegate(nResult);
            }
        }

        public void EventMMS(string sCaller, string sCallee, string sMessage, string sFileName)
        {
            if (this.m_EventMMSDelegate != null)
            {
                this.m_EventMMSDelegate(sCaller, sCallee, sMessage, sFileName);
            }
        }

        public void EventSMS(string sCaller, string sCallee, string sMessage)
        {
            if (this.m_EventSMSDelegate != null)
            {
                this.m_EventSMSDelegate(sCaller, sCallee, sMessage);
            }
        }

        /// <summary>
        /// The three sync events share the (nMode, sData) shape, but each method reads only its own
        /// field, so a handler for address data never sees group or memo calls.
        /// </summary>
        public void EventSyncAddressData(int nMode, string sData)
        {
            if (this.m_EventSyncAddressDataDelegate != null)
            {
                this.m_EventSyncAddressDataDelegate(nMode, sData);
            }
        }

        public void EventSyncAddressGroup(int nMode, string sData)
        {
            if (this.m_EventSyncAddressGroupDelegate != null)
            {
                this.m_EventSyncAddressGroupDelegate(nMode, sData);
            }
        }

        public void EventSyncCallMemo(int nMode, string sData)
        {
            if (this.m_EventSyncCallMemoDelegate != null)
            {
                this.m_EventSyncCallMemoDelegate(nMode, sData);
            }
        }
    }
}

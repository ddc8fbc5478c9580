namespace KTPCBizLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The .NET side of the component's events. The attribute names the provider that the runtime
    /// creates, with the component as its container, when a caller first subscribes.
    /// </summary>
    [ComEventInterface(typeof(_IKTPCBizXEvents), typeof(_IKTPCBizXEvents_EventProvider))]
    public interface _IKTPCBizXEvents_Event
    {
        event _IKTPCBizXEvents_EventAddinCallEventHandler EventAddinCall;
        event _IKTPCBizXEvents_EventCallTerminateEventHandler EventCallTerminate;
        event _IKTPCBizXEvents_EventChangePasswdEventHandler EventChangePasswd;
        event _IKTPCBizXEvents_EventCIDEventHandler EventCID;
        event _IKTPCBizXEvents_EventCONEventHandler EventCON;
        event _IKTPCBizXEvents_EventConnectEventHandler EventConnect;
        event _IKTPCBizXEvents_EventCTCEventHandler EventCTC;
        event _IKTPCBizXEvents_EventFaxRecvEventHandler EventFaxRecv;
        event _IKTPCBizXEvents_EventFaxRecvDetailEventHandler EventFaxRecvDetail;
        event _IKTPCBizXEvents_EventFaxSendDetailEventHandler EventFaxSendDetail;
        event _IKTPCBizXEvents_EventLoginEventHandler EventLogin;
        event _IKTPCBizXEvents_EventMMSEventHandler EventMMS;
        event _IKTPCBizXEvents_EventSMSEventHandler EventSMS;
        event _IKTPCBizXEvents_EventSyncAddressDataEventHandler EventSyncAddressData;
        event _IKTPCBizXEvents_EventSyncAddressGroupEventHandler EventSyncAddressGroup;
        event _IKTPCBizXEvents_EventSyncCallMemoEventHandler EventSyncCallMemo;
    }
}

/*
 * Declares one delegate type per event of _IKTPCBizXEvents_Event. Each signature matches,
 * parameter for parameter, the sink helper method of the same event, which passes its arguments on
 * unchanged.
 */
namespace KTPCBizLib
{
    public delegate void _IKTPCBizXEvents_EventAddinCallEventHandler(int nType, string sData);
    public delegate void _IKTPCBizXEvents_EventCallTerminateEventHandler(string sCaller, string sCallee, int nResult);
    public delegate void _IKTPCBizXEvents_EventChangePasswdEventHandler(string sPasswd);
    /// <summary>
    /// CID, CON, CTC and CallTerminate share this shape but are distinct types, so a delegate
    /// instance of one cannot be subscribed to another without wrapping it; a lambda converts to
    /// any of them.
    /// </summary>
    public delegate void _IKTPCBizXEvents_EventCIDEventHandler(string sCaller, string sCallee, int nResult);
    public delegate void _IKTPCBizXEvents_EventCONEventHandler(string sCaller, string sCallee, int nResult);
    public delegate void _IKTPCBizXEvents_EventConnectEventHandler(int nResult);
    public delegate void _IKTPCBizXEvents_EventCTCEventHandler(string sCaller, string sCallee, int nResult);
    public delegate void _IKTPCBizXEvents_EventFaxRecvEventHandler(string sCaller, string sCallee, string sFileName);
    /// <summary>
    /// The two detail events differ in their first argument: received faxes carry the caller, sent
    /// faxes the callee.
    /// </summary>
    public delegate void _IKTPCBizXEvents_EventFaxRecvDetailEventHandler(string sCaller, string sFileName, int nResult);
    public delegate void _IKTPCBizXEvents_EventFaxSendDetailEventHandler(string sCallee, string sFileName, int nResult);
    public delegate void _IKTPCBizXEvents_EventLoginEventHandler(int nResult);
    public delegate void _IKTPCBizXEvents_EventMMSEventHandler(string sCaller, string sCallee, string sMessage, string sFileName);
    public delegate void _IKTPCBizXEvents_EventSMSEventHandler(string sCaller, string sCallee, string sMessage);
    public delegate void _IKTPCBizXEvents_EventSyncAddressDataEventHandler(int nMode, string sData);
    public delegate void _IKTPCBizXEvents_EventSyncAddressGroupEventHandler(int nMode, string sData);
    public delegate void _IKTPCBizXEvents_EventSyncCallMemoEventHandler(int nMode, string sData);
}

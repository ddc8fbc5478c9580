/*
 * Declares the dispatch-only callback interface that the component raises its events through. The
 * paired .NET event interface names it in its ComEventInterface attribute, so each subscribed
 * handler is reached through one of these methods.
 */
namespace KTPCBizLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The component's source interface: its connection point calls these methods on every
    /// advised sink. The ID is the one Init asks the container for.
    /// </summary>
    [ComImport]
    [Guid("32B062FE-4E69-4738-BC0A-7BB4FE277C92")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IKTPCBizXEvents
    {
        /// <summary>
        /// Because the interface is dispatch-only, arguments travel as variants: each string as a
        /// BSTR and each int as a 32-bit integer.
        /// </summary>
        void EventAddinCall(int nType, string sData);
        void EventCallTerminate(string sCaller, string sCallee, int nResult);
        void EventChangePasswd(string sPasswd);
        void EventCID(string sCaller, string sCallee, int nResult);
        void EventCON(string sCaller, string sCallee, int nResult);
        void EventConnect(int nResult);
        void EventCTC(string sCaller, string sCallee, int nResult);
        void EventFaxRecv(string sCaller, string sCallee, string sFileName);
        void EventFaxRecvDetail(string sCaller, string sFileName, int nResult);
        void EventFaxSendDetail(string sCallee, string sFileName, int nResult);
        void EventLogin(int nResult);
        void EventMMS(string sCaller, string sCallee, string sMessage, string sFileName);
        void EventSMS(string sCaller, string sCallee, string sMessage);
        /// <summary>
        /// The three sync events share one shape, a mode number and a data string, and neither
        /// value is interpreted here.
        /// </summary>
        void EventSyncAddressData(int nMode, string sData);
        void EventSyncAddressGroup(int nMode, string sData);
        void EventSyncCallMemo(int nMode, string sData);
    }
}

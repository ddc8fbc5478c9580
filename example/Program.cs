/*
 * Runs the subscription path once against the stub container. It builds the provider as the
 * runtime would, subscribes three handlers and raises one event of each kind. It then removes the
 * login handler, raises login again and disposes the provider, printing the advised sink count
 * after each of the last two steps.
 */
namespace KTPCBizLib.Example
{
    using System;
    using System.Runtime.InteropServices;
    using KTPCBizLib;
    using Stubs;

    internal static class Program
    {
        private static void Main()
        {
            ConnectionPointContainer component = new ConnectionPointContainer();

            // The runtime's part: find the provider that the event interface names and create it
            // with the component as its container.
            ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(
                typeof(_IKTPCBizXEvents_Event), typeof(ComEventInterfaceAttribute));
            _IKTPCBizXEvents_Event events = (_IKTPCBizXEvents_Event)Activator.CreateInstance(attribute.EventProvider, component);

            // Kept in a variable because -= needs this same delegate instance.
            _IKTPCBizXEvents_EventLoginEventHandler onLogin = nResult => Console.WriteLine("EventLogin: result {0}", nResult);
            events.EventLogin += onLogin;
            events.EventCID += (sCaller, sCallee, nResult) => Console.WriteLine("EventCID: {0} -> {1}, result {2}", sCaller, sCallee, nResult);
            events.EventSMS += (sCaller, sCallee, sMessage) => Console.WriteLine("EventSMS: {0} -> {1}: {2}", sCaller, sCallee, sMessage);

            component.Raise(sink => sink.EventLogin(0));
            component.Raise(sink => sink.EventCID("0212345678", "0298765432", 1));
            component.Raise(sink => sink.EventSMS("01011112222", "01033334444", "Call me back"));

            events.EventLogin -= onLogin;
            Console.WriteLine("EventLogin handler removed; raising EventLogin again:");
            component.Raise(sink => sink.EventLogin(1));
            // Each += advised its own sink, so the CID and SMS subscriptions remain and this
            // prints 2.
            Console.WriteLine("{0} subscriptions left", component.SinkCount);

            ((IDisposable)events).Dispose();
            // Dispose unadvised every remaining sink, so this prints 0.
            Console.WriteLine("Disposed: {0} subscriptions left", component.SinkCount);
        }
    }
}

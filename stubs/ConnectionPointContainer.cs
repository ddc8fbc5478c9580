// Stand-in for the telephony COM component, whose events the library receives. The component
// cannot run here; this container gives the provider a connection point that is a real COM
// object to the runtime, keeps the sinks advised on it, and calls them as the component would.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using KTPCBizLib;

    public sealed class ConnectionPointContainer : IConnectionPointContainer
    {
        private const int S_OK = 0;
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        private const int CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);

        private delegate int QueryInterfaceMethod(IntPtr self, ref Guid iid, out IntPtr ppv);
        private delegate int RefCountMethod(IntPtr self);
        private delegate int NotImplementedMethod(IntPtr self, IntPtr argument);
        private delegate int AdviseMethod(IntPtr self, IntPtr pUnkSink, out int pdwCookie);
        private delegate int UnadviseMethod(IntPtr self, int dwCookie);

        // The vtable's delegates live in static fields so that they outlive every wrapper.
        private static readonly QueryInterfaceMethod queryInterface = QueryInterface;
        private static readonly RefCountMethod addRef = AddRef;
        private static readonly RefCountMethod release = Release;
        private static readonly NotImplementedMethod notImplemented = NotImplemented;
        private static readonly AdviseMethod advise = Advise;
        private static readonly UnadviseMethod unadvise = Unadvise;
        private static readonly IntPtr vtable = MakeVtable();

        private static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");

        // The connection point in unmanaged memory: the vtable pointer, then a handle to this container.
        private readonly IntPtr connectionPoint;
        private readonly SortedList<int, _IKTPCBizXEvents> sinks = new SortedList<int, _IKTPCBizXEvents>();
        private int refCount = 1;
        private int nextCookie;

        public ConnectionPointContainer()
        {
            this.connectionPoint = Marshal.AllocHGlobal(2 * IntPtr.Size);
            Marshal.WriteIntPtr(this.connectionPoint, vtable);
            Marshal.WriteIntPtr(this.connectionPoint, IntPtr.Size, GCHandle.ToIntPtr(GCHandle.Alloc(this)));
        }

        /// <summary>The number of sinks advised and not yet unadvised.</summary>
        public int SinkCount
        {
            get { return this.sinks.Count; }
        }

        /// <summary>Fires an event as the component does: every kept sink, in the order advised.</summary>
        public void Raise(Action<_IKTPCBizXEvents> call)
        {
            foreach (_IKTPCBizXEvents sink in new List<_IKTPCBizXEvents>(this.sinks.Values))
            {
                call(sink);
            }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_IKTPCBizXEvents).GUID)
            {
                throw new COMException("No connection point for this interface.", CONNECT_E_NOCONNECTION);
            }

            ppCP = (IConnectionPoint)Marshal.GetObjectForIUnknown(this.connectionPoint);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            // Throws in this stub, where a COM container returns an enumerator over its connection
            // points.
            throw new NotImplementedException();
        }

        private static IntPtr MakeVtable()
        {
            // Slots 3, 4 and 7 are GetConnectionInterface, GetConnectionPointContainer and
            // EnumConnections and return E_NOTIMPL here, where IConnectionPoint defines them to
            // give the interface's IID, the container and an enumerator of connections.
            Delegate[] slots = { queryInterface, addRef, release, notImplemented, notImplemented, advise, unadvise, notImplemented };
            IntPtr table = Marshal.AllocHGlobal(slots.Length * IntPtr.Size);
            for (int slot = 0; slot < slots.Length; slot++)
            {
                Marshal.WriteIntPtr(table, slot * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(slots[slot]));
            }

            return table;
        }

        private static ConnectionPointContainer Of(IntPtr self)
        {
            return (ConnectionPointContainer)GCHandle.FromIntPtr(Marshal.ReadIntPtr(self, IntPtr.Size)).Target;
        }

        private static int QueryInterface(IntPtr self, ref Guid iid, out IntPtr ppv)
        {
            if (iid != IID_IUnknown && iid != typeof(IConnectionPoint).GUID)
            {
                ppv = IntPtr.Zero;
                return E_NOINTERFACE;
            }

            AddRef(self);
            ppv = self;
            return S_OK;
        }

        private static int AddRef(IntPtr self)
        {
            return ++Of(self).refCount;
        }

        private static int Release(IntPtr self)
        {
            // Only counts down here; under COM the last Release frees the object, while this stub
            // frees neither the memory nor the handle.
            return --Of(self).refCount;
        }

        private static int NotImplemented(IntPtr self, IntPtr argument)
        {
            return E_NOTIMPL;
        }

        private static int Advise(IntPtr self, IntPtr pUnkSink, out int pdwCookie)
        {
            pdwCookie = 0;
            _IKTPCBizXEvents sink = Marshal.GetObjectForIUnknown(pUnkSink) as _IKTPCBizXEvents;
            if (sink == null)
            {
                return CONNECT_E_CANNOTCONNECT;
            }

            ConnectionPointContainer container = Of(self);
            pdwCookie = ++container.nextCookie;
            container.sinks.Add(pdwCookie, sink);
            return S_OK;
        }

        private static int Unadvise(IntPtr self, int dwCookie)
        {
            return Of(self).sinks.Remove(dwCookie) ? S_OK : CONNECT_E_NOCONNECTION;
        }
    }
}

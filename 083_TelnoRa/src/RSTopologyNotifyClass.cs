/*
 * Declares a COM-imported notification class whose calls the runtime routes to the native object,
 * exposing a port bus-state callback and bus events.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace TelnoRa
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("79E799D4-94D8-11D0-AD56-00C04FD915B9")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ComImport]
    [ComSourceInterfaces("TelnoRa.ITopologyBusEvents\0\0")]
    public class RSTopologyNotifyClass : ITopologyDeviceEvents, RSTopologyNotify, ITopologyBusEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnPortChangeBusState([In, MarshalAs(UnmanagedType.Interface)] ITopologyPort pPort, [In, ComAliasName("TelnoRa.RSPortState")] RSPortState BusState);
    }
}

/*
 * Declares the callback interface a caller implements to receive notifications from a bus: ports
 * connecting, disconnecting, changing address or changing state, and the progress of an address
 * browse. Addresses arrive as objects marshalled as VARIANTs, so their concrete type is whatever
 * the bus supplies.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace TelnoRa
{
    /// <summary>Interface for responding to events from an ITopologyBus object.</summary>
    [Guid("AFF2BF80-8D86-11D0-B77F-F87205C10000"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType((short)16)]
    public interface ITopologyBusEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnPortConnect([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus, [MarshalAs(UnmanagedType.Interface), In] ITopologyPort pPort, [MarshalAs(UnmanagedType.Struct), In] object addr);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnPortDisconnect([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus, [MarshalAs(UnmanagedType.Interface), In] ITopologyPort pPort, [MarshalAs(UnmanagedType.Struct), In] object addr);
        /// <summary>
        /// Both the previous and the new address are given, so a handler can move any entry it
        /// keyed by the old address.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnPortChangeAddress([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus, [MarshalAs(UnmanagedType.Interface), In] ITopologyPort pPort, [MarshalAs(UnmanagedType.Struct), In] object oldAddr, [MarshalAs(UnmanagedType.Struct), In] object newAddr);
        /// <summary>
        /// Unlike the other callbacks, this one receives no bus, only the port and its new state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnPortChangeState([MarshalAs(UnmanagedType.Interface), In] ITopologyPort pPort, [ComAliasName("TelnoRa.RSPortState"), In] RSPortState State);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnBrowseStarted([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnBrowseCycled([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnBrowseEnded([In, MarshalAs(UnmanagedType.Interface)] ITopologyBus pBus);
        /// <summary>
        /// Found and not-found reports both carry the probed address, so a handler can record the
        /// outcome for each address while a browse runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnBrowseAddressFound([In, MarshalAs(UnmanagedType.Interface)] ITopologyBus pBus, [In, MarshalAs(UnmanagedType.Struct)] object addr);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnBrowseAddressNotFound([In, MarshalAs(UnmanagedType.Interface)] ITopologyBus pBus, [MarshalAs(UnmanagedType.Struct), In] object addr);
    }
}

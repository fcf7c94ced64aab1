/*
 * Defines one delegate for each callback of ITopologyBusEvents, with the same parameters and
 * marshalling, so managed code can attach a handler to a single bus notification instead of
 * implementing the whole interface. Each delegate is marked ComVisible(false), which keeps these
 * managed-only types out of what is exposed to COM.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace TelnoRa
{
    // for documentation on these delegates, see ITopologyBusEvents interface
    [ComVisible(false)]
    public delegate void ITopologyBusEvents_OnPortConnectEventHandler([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus, [In, MarshalAs(UnmanagedType.Interface)] ITopologyPort pPort, [In, MarshalAs(UnmanagedType.Struct)] object addr);
    [ComVisible(false)]
    public delegate void ITopologyBusEvents_OnPortDisconnectEventHandler([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus, [MarshalAs(UnmanagedType.Interface), In] ITopologyPort pPort, [In, MarshalAs(UnmanagedType.Struct)] object addr);
    /// <summary>
    /// Carries both the old and the new address VARIANTs, in that order, as OnPortChangeAddress
    /// does.
    /// </summary>
    [ComVisible(false)]
    public delegate void ITopologyBusEvents_OnPortChangeAddressEventHandler([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus, [MarshalAs(UnmanagedType.Interface), In] ITopologyPort pPort, [MarshalAs(UnmanagedType.Struct), In] object oldAddr, [In, MarshalAs(UnmanagedType.Struct)] object newAddr);
    /// <summary>
    /// Takes only the port and the state, matching OnPortChangeState, which has no bus argument.
    /// </summary>
    [ComVisible(false)]
    public delegate void ITopologyBusEvents_OnPortChangeStateEventHandler([MarshalAs(UnmanagedType.Interface), In] ITopologyPort pPort, [In, ComAliasName("TelnoRa.RSPortState")] RSPortState State);
    [ComVisible(false)]
    public delegate void ITopologyBusEvents_OnBrowseStartedEventHandler([In, MarshalAs(UnmanagedType.Interface)] ITopologyBus pBus);
    [ComVisible(false)]
    public delegate void ITopologyBusEvents_OnBrowseCycledEventHandler([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus);
    [ComVisible(false)]
    public delegate void ITopologyBusEvents_OnBrowseEndedEventHandler([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus);
    /// <summary>
    /// The address parameter is a VARIANT, so handlers must check its runtime type before
    /// converting it.
    /// </summary>
    [ComVisible(false)]
    public delegate void ITopologyBusEvents_OnBrowseAddressFoundEventHandler([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus, [MarshalAs(UnmanagedType.Struct), In] object addr);
    [ComVisible(false)]
    public delegate void ITopologyBusEvents_OnBrowseAddressNotFoundEventHandler([MarshalAs(UnmanagedType.Interface), In] ITopologyBus pBus, [MarshalAs(UnmanagedType.Struct), In] object addr);
}

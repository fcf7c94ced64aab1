/*
 * Declares the dual COM interface of a bus in a device topology. It combines the naming and path
 * members of ITopologyObject with the collections of devices and ports on the bus, and with
 * operations to connect, disconnect, locate and readdress devices by bus address. Addresses travel
 * as VARIANTs, and the bus converts them to and from display strings and validates them. Every
 * member carries a DispId, so late-bound calls resolve by number.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime;
using stdole;

namespace TelnoRa
{
    /// <summary>
    /// The base interface's members are declared again here, as DispIds 1 through 7, because a COM
    /// import interface does not inherit its base's slots; they must come before the bus members
    /// and stay in the same order.
    /// </summary>
    [TypeLibType(4160), ComImport, Guid("25C81D16-F7BA-11D0-AD73-00C04FD915B9")]
    public interface ITopologyBus : ITopologyObject
    {
        [DispId(1)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; }
        [DispId(2)]
        string ObjectID { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// IndexerName makes this indexer surface as a property called Type that takes a bool
        /// argument.
        /// </summary>
        [DispId(3), IndexerName("Type")]
        string this[[In] bool guidValue] { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(3)] get; }
        /// <summary>
        /// Path takes a flags argument, so its getter and setter appear as the methods get_path and
        /// set_path, both bound to DispId 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RSTopologyPath get_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(4)]
        void set_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        bool get_Connected([In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);
        /// <summary>
        /// Returns a bool for another topology object under the given flags, with an optional depth
        /// argument.
        /// </summary>
        [SpecialName, DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        bool get_ConnectedTo([In, MarshalAs(UnmanagedType.IUnknown)] object other, [In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [In, Optional, MarshalAs(UnmanagedType.Struct)] object depth);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        bool Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        [DispId(50)]
        ITopologyCollection Devices { [DispId(50)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(51)]
        ITopologyCollection Ports { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(51)] get; }
        /// <summary>
        /// Port and address are passed by reference, so the call can write values back into the
        /// caller's variables as well as return its bool.
        /// </summary>
        [DispId(52), MethodImpl(MethodImplOptions.InternalCall)]
        bool CanConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, MarshalAs(UnmanagedType.Struct), Out] ref object port, [In, MarshalAs(UnmanagedType.Struct), Optional, Out] ref object address);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(53)]
        void ConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, MarshalAs(UnmanagedType.Struct), Out] ref object port, [In, Optional, MarshalAs(UnmanagedType.Struct)] object address);
        /// <summary>
        /// Takes a type string and returns the resulting port through the out parameter; name, port
        /// label and address are optional.
        /// </summary>
        [DispId(54), MethodImpl(MethodImplOptions.InternalCall)]
        void ConnectNewDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [MarshalAs(UnmanagedType.BStr), In] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Name, [Optional, In, MarshalAs(UnmanagedType.Struct)] object portLabel, [Optional, In, MarshalAs(UnmanagedType.Struct)] object address);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(55)]
        void DisconnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(56)]
        void DisconnectAddress([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.Struct)] object address);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(57)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AddressOf([In, MarshalAs(UnmanagedType.IUnknown)] object device);
        [DispId(58), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITopologyPort PortAt([In, MarshalAs(UnmanagedType.Struct)] object address);
        [DispId(59), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITopologyDevice DeviceAt([In, MarshalAs(UnmanagedType.Struct)] object address);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(60)]
        bool IsAddressUsed([In, MarshalAs(UnmanagedType.Struct)] object address);
        /// <summary>
        /// Together with DisplayStringToAddress, this converts between an address VARIANT and its
        /// text form.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(61)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AddressToDisplayString([In, MarshalAs(UnmanagedType.Struct)] object address);
        [DispId(62), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DisplayStringToAddress([In, MarshalAs(UnmanagedType.BStr)] string addressString);
        /// <summary>
        /// The address is passed by reference, so the call may replace it as well as return a bool.
        /// </summary>
        [DispId(63), MethodImpl(MethodImplOptions.InternalCall)]
        bool ValidateAddress([In, MarshalAs(UnmanagedType.Struct), Out] ref object address);
        /// <summary>
        /// DispId 0x40 is 64, which continues the run of bus members numbered 50 through 63.
        /// </summary>
        [DispId(0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void ChangeAddress([In, MarshalAs(UnmanagedType.Struct)] object oldAddress, [In, MarshalAs(UnmanagedType.Struct)] object newAddress);
    }
}

/*
 * Wraps a COM chassis-and-bus topology object so .NET code can call it. Every member is an extern
 * InternalCall stub with no managed body, so each call goes through the runtime to the COM object,
 * and the MarshalAs attributes decide how arguments cross. Addresses travel as VARIANTs, names as
 * BSTR or LPWStr, and devices and ports as COM interface pointers. Several operations appear more
 * than once: as public methods, as explicit ITopologyBus, ITopologyObject or _ITopologyBus
 * members, and as slot-based overloads. Which entry a call reaches depends on the static type of
 * the reference and the argument types.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TelnoRa {
    /// <summary>
    /// Because of ComImport, creating this class with new makes the runtime create the COM class
    /// identified by the Guid. ClassInterfaceType.None means no extra class interface is generated,
    /// so callers reach the object only through the interfaces it lists. ComSourceInterfaces names
    /// the event source interfaces as a single string; each name ends with \0, and the list ends
    /// with a double \0.
    /// </summary>
    [ComImport(), TypeLibType((short)0x12), Guid("65508364-A8C6-11CF-AC15-A07C03C10E27"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("TelnoRa.ITopologyBusEvents\0" + "TelnoRa.IRSTopologyOnlineNotify\0\0")]
    public class RSTopologyGenericChassisClass : RSTopologyGenericChassis, ITopologyChassis, ITopologyBusEvents_Event, ITopologyBus, ITopologyObject, _ITopologyBus, IRSTopologyChassis, IRSTopologyOnlineNotify, IRSTopologyOnlineNotify_Event {
        /// <summary>
        /// get_path and set_path both carry DispId 4 because they are the read and write accessors
        /// of one parameterised property. A late-bound caller reaches both through the same
        /// dispatch id, and the call kind picks the accessor.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern RSTopologyPath get_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        /// <summary>
        /// The path is passed as a raw IUnknown, so any COM object can be handed in. The stub
        /// itself checks nothing before forwarding.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);
        /// <summary>
        /// Returns a plain bool. The flags argument is forwarded unchanged to choose what kind of
        /// connection is tested.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_Connected([In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);
        /// <summary>
        /// depth is an optional VARIANT, so callers may leave it out and the runtime passes a
        /// missing-argument value in its place.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_ConnectedTo([MarshalAs(UnmanagedType.IUnknown), In] object other, [In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [MarshalAs(UnmanagedType.Struct), In, Optional] object depth);
        /// <summary>
        /// The public Save and the explicit ITopologyBus.Save and ITopologyObject.Save are separate
        /// entries. A reference typed as one of those interfaces reaches the explicit one.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        /// <summary>
        /// port and address are In/Out VARIANTs passed by ref, so the callee may replace either
        /// value and the caller sees the new contents after the call. This holds even when the
        /// method returns false. address is optional, but C# callers still need a variable for it
        /// because it is ref.
        /// </summary>
        [DispId(52), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CanConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object address);
        /// <summary>
        /// Unlike CanConnectDevice, only port is ref here. Changes the callee makes to address are
        /// not copied back.
        /// </summary>
        [DispId(53), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [MarshalAs(UnmanagedType.Struct), In, Optional] object address);
        /// <summary>
        /// port is out-only: whatever the caller held before is ignored, and the VARIANT the callee
        /// produces is returned. Name, portLabel and address are optional VARIANTs that may be
        /// omitted.
        /// </summary>
        [DispId(54), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectNewDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [MarshalAs(UnmanagedType.Struct), In, Optional] object Name, [MarshalAs(UnmanagedType.Struct), In, Optional] object portLabel, [MarshalAs(UnmanagedType.Struct), In, Optional] object address);
        [DispId(55), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device);
        [DispId(56), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectAddress([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [MarshalAs(UnmanagedType.Struct), In] object address);
        /// <summary>
        /// The device is passed as IUnknown, and its address comes back as a VARIANT. That VARIANT
        /// is unmarshalled to whatever managed type matches its variant type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(57), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object AddressOf([In, MarshalAs(UnmanagedType.IUnknown)] object device);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(58), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ITopologyPort PortAt([MarshalAs(UnmanagedType.Struct), In] object address);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(59), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ITopologyDevice DeviceAt([MarshalAs(UnmanagedType.Struct), In] object address);
        [DispId(60), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsAddressUsed([MarshalAs(UnmanagedType.Struct), In] object address);
        /// <summary>
        /// The returned BSTR is turned into a managed string, and the marshaller frees the native
        /// copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(61), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string AddressToDisplayString([MarshalAs(UnmanagedType.Struct), In] object address);
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(62), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object DisplayStringToAddress([In, MarshalAs(UnmanagedType.BStr)] string addressString);
        /// <summary>
        /// address is In/Out by ref, so the callee can rewrite the caller's value in place as well
        /// as returning a bool.
        /// </summary>
        [DispId(63), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ValidateAddress([In, Out, MarshalAs(UnmanagedType.Struct)] ref object address);
        [DispId(64), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ChangeAddress([MarshalAs(UnmanagedType.Struct), In] object oldAddress, [In, MarshalAs(UnmanagedType.Struct)] object newAddress);
        /// <summary>
        /// Explicit implementations such as this are reached only through a reference typed as
        /// ITopologyBus. The public members with matching names on this class do not satisfy these
        /// slots.
        /// </summary>
        extern string ITopologyBus.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string ITopologyBus.ObjectID {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// A read-only string indexer keyed by a bool. It exists only on the ITopologyBus view, and
        /// the bool is forwarded as is.
        /// </summary>
        extern string ITopologyBus.this[[In] bool guidValue] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Through here to ITopologyBus.ChangeAddress, each ITopologyBus member repeats a public
        /// method's signature. It is listed separately because an explicit implementation binds to
        /// that interface's own slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        extern ITopologyCollection ITopologyBus.Devices {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern ITopologyCollection ITopologyBus.Ports {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Same ref rule as the public CanConnectDevice: both port and address may come back
        /// changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.CanConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object address);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [MarshalAs(UnmanagedType.Struct), In, Optional] object address);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ConnectNewDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [MarshalAs(UnmanagedType.Struct), In, Optional] object Name, [MarshalAs(UnmanagedType.Struct), In, Optional] object portLabel, [MarshalAs(UnmanagedType.Struct), In, Optional] object address);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.DisconnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.DisconnectAddress([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [MarshalAs(UnmanagedType.Struct), In] object address);
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object ITopologyBus.AddressOf([In, MarshalAs(UnmanagedType.IUnknown)] object device);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ITopologyPort ITopologyBus.PortAt([MarshalAs(UnmanagedType.Struct), In] object address);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ITopologyDevice ITopologyBus.DeviceAt([MarshalAs(UnmanagedType.Struct), In] object address);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.IsAddressUsed([MarshalAs(UnmanagedType.Struct), In] object address);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string ITopologyBus.AddressToDisplayString([MarshalAs(UnmanagedType.Struct), In] object address);
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object ITopologyBus.DisplayStringToAddress([In, MarshalAs(UnmanagedType.BStr)] string addressString);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.ValidateAddress([In, Out, MarshalAs(UnmanagedType.Struct)] ref object address);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ChangeAddress([MarshalAs(UnmanagedType.Struct), In] object oldAddress, [In, MarshalAs(UnmanagedType.Struct)] object newAddress);
        extern string ITopologyObject.Name {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string ITopologyObject.ObjectID {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string ITopologyObject.this[[In] bool guidValue] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyObject.Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        /// <summary>
        /// This is a third ChangeAddress entry, reached only through an _ITopologyBus reference.
        /// Code that must hit a particular one has to cast to the matching interface first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void _ITopologyBus.ChangeAddress([MarshalAs(UnmanagedType.Struct), In] object oldAddr, [MarshalAs(UnmanagedType.Struct), In] object newAddr);
        /// <summary>
        /// The string is marshalled as an [Out] LPWStr buffer: the caller supplies the buffer and
        /// length gives its capacity in characters; the callee writes its text into it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddressToString([MarshalAs(UnmanagedType.LPWStr), Out] System.Text.StringBuilder @string, [In] uint length, [MarshalAs(UnmanagedType.Struct), In] object address);
        /// <summary>
        /// addr is out, so any prior value is ignored. The input string is marshalled as a
        /// null-terminated UTF-16 buffer for the duration of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StringToAddress([MarshalAs(UnmanagedType.Struct), Out] out object addr, [MarshalAs(UnmanagedType.LPWStr), In] string @string);
        /// <summary>
        /// pPort is passed as IUnknown and address as a VARIANT. sendNotify is a plain int passed
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalConnectPort([MarshalAs(UnmanagedType.IUnknown), In] object pPort, [MarshalAs(UnmanagedType.Struct), In] object address, [In] int sendNotify);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectPort([MarshalAs(UnmanagedType.Struct), In] object address, [In] int sendNotify);
        /// <summary>
        /// device is a Guid passed by reference, which the marshaller hands over as a pointer to
        /// it. portName goes as an LPWStr, and pPort as an ITopologyPort pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectDevice([In] ref Guid device, [MarshalAs(UnmanagedType.LPWStr), In] string portName, [MarshalAs(UnmanagedType.Interface), In] ITopologyPort pPort, [In] int sendNotify);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TriggerConnectionEvent([In] int connect, [MarshalAs(UnmanagedType.Interface), In] ITopologyPort port, [MarshalAs(UnmanagedType.Struct), In] object address);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetConnectionState([In] int State);
        /// <summary>
        /// The class id comes back as an out Guid. No value is returned through the method result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out Guid pClsId);
        /// <summary>
        /// The requested interface comes back as a raw IntPtr, so no runtime wrapper manages it.
        /// Under COM rules the caller owns that reference and must release it, for example with
        /// Marshal.Release, or wrap it with Marshal.GetObjectForIUnknown.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClass([In] ref Guid iid, out IntPtr ppIClassUnknown);
        /// <summary>
        /// Name is an [Out] LPWStr StringBuilder. The caller must give it enough capacity before
        /// the call, and the text the callee writes is copied back into it afterward.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetName([MarshalAs(UnmanagedType.LPWStr), Out] System.Text.StringBuilder Name, [In] uint Count);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectID(out Guid pobjectid);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetOID(out uint pOID);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern RSTopologyPath GetPath([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetPath([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnected([In] uint dwFlags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnectedTo([MarshalAs(UnmanagedType.IUnknown), In] object other, [In] uint depth, [In] uint dwFlags);
        /// <summary>
        /// Filled by the callee into out structs or handles. Structs such as tagSIZE and tagRECT
        /// are copied back field by field after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafile([Out, ComAliasName("TelnoRa.wireHENHMETAFILE")] IntPtr phMetafile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafileSize(out tagSIZE pSize);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortCount(out uint pdwCount);
        /// <summary>
        /// Same ownership rule as GetClass: the list comes back as a raw interface pointer that the
        /// caller must release.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortList([In] ref Guid iid, out IntPtr ppPortList);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AreAddressesEqual([MarshalAs(UnmanagedType.LPWStr), In] string pwszAddr1, [MarshalAs(UnmanagedType.LPWStr), In] string pwszAddr2);
        /// <summary>
        /// A slot-based overload of ConnectDevice. Passing an IRSTopologyDevice and a ushort slot
        /// selects this one instead of the flags-and-VARIANT version. DisconnectDevice and
        /// CanConnectDevice below have the same pairing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectDevice([MarshalAs(UnmanagedType.Interface), In] IRSTopologyDevice pDevice, [In] ushort wSlot);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectDevice([MarshalAs(UnmanagedType.Interface), In] IRSTopologyDevice pDevice, [In] ushort wSlot);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsSlotAvailable([In] ushort wSlot);
        /// <summary>
        /// Takes a device id by value and returns the slot through an out ushort, so the result is
        /// limited to 0 to 65535.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LocateDevice([In] uint pDeviceId, out ushort pwSlot);
        /// <summary>
        /// Unlike the bool-returning CanConnectDevice, this overload returns nothing directly. Its
        /// only output is the hint slot written to pwHintSlot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CanConnectDevice([MarshalAs(UnmanagedType.Interface), In] IRSTopologyDevice pDevice, [In] ushort wSlot, out ushort pwHintSlot);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSlotCount(out ushort wCount);
        /// <summary>
        /// wSlot picks the slot, and its region comes back in an out tagRECT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSlotRegion([In] ushort wSlot, out tagRECT pRegion);
        /// <summary>
        /// ppIDevice is an out interface, so the runtime wraps whatever pointer the callee returns.
        /// bSearch is forwarded as a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetDeviceAtSlot([In] ushort wSlot, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppIDevice, [In] int bSearch);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetDeviceList([In] ref Guid iid, out IntPtr ppDeviceList);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseStarted();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseCycled();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseEnded();
        /// <summary>
        /// key is a ref to a single byte, which the marshaller passes as a pointer. To hand over a
        /// longer key, pass a ref to the first element of an array holding at least length bytes.
        /// Name is passed as LPWStr and address as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Found([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length, [MarshalAs(UnmanagedType.Struct), In] object address, [In, MarshalAs(UnmanagedType.LPWStr)] string Name);
        /// <summary>
        /// Takes only an address VARIANT, has no outputs, and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NothingAtAddress([MarshalAs(UnmanagedType.Struct), In] object address);
    }

}

/*
 * Describes a COM object that manages devices, ports and addresses on a bus, and exposes it
 * through several interfaces. Every member is extern with InternalCall and has no managed body, so
 * the runtime forwards each call to the COM object. Arguments cross according to their MarshalAs
 * settings: addresses and ports go as VARIANTs, text goes as BSTR or LPWStr, and objects go as
 * IUnknown or typed interface pointers. The class declares no fields, so all state lives in the
 * COM object. A failing HRESULT from any member reaches the caller as a thrown exception.
 */
namespace TelnoRa
{
    /// <summary>
    /// COM class wrapper for the network object; the GUID is its class ID, so `new
    /// TelnoRaGenericNetworkClass()` creates the COM object through that ID because of FCanCreate. No
    /// class interface is generated, so every member reaches the object only through one of the
    /// listed interfaces. The source-interface list is separated by nulls and ends with a double
    /// null; its order must match the event interfaces whose `_Event` counterparts appear in the
    /// implements list.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("6550835E-A8C6-11CF-AC15-A07C03C10E27")]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ComSourceInterfaces("TelnoRa.ITopologyBusEvents\0TelnoRa.IRSTopologyOnlineNotify\0\0")]
    public class TelnoRaGenericNetworkClass : global::TelnoRa.ITopologyNetwork, global::TelnoRa.TelnoRaGenericNetwork, global::TelnoRa.ITopologyBusEvents_Event, global::TelnoRa.ITopologyBus, global::TelnoRa.ITopologyObject, global::TelnoRa._ITopologyBus, global::TelnoRa.IRSTopologyNetwork, global::TelnoRa.IRSTopologyOnlineNotify, global::TelnoRa.IRSTopologyOnlineNotify_Event
    {
        /// <summary>
        /// This is the getter half of the indexed path property, which SpecialName marks as an
        /// accessor. Because the property takes a flags argument, C# shows it as an ordinary
        /// get_path method instead of property syntax. It shares DispId 4 with set_path, as a
        /// property's get and put share one ID under IDispatch. A late-bound caller therefore
        /// reaches both through one ID, and the invoke kind picks the direction. The returned
        /// interface pointer is wrapped as an RSTopologyPath.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern global::TelnoRa.RSTopologyPath get_path([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] global::TelnoRa.RSObjectPathFlags flags);
        /// <summary>
        /// This is the setter half of path and uses the same DispId 4. The flags come first and the
        /// new value comes last, which matches a COM property put, where the value is always the
        /// final argument. path is sent as a bare IUnknown, so any COM-visible object fits the
        /// managed signature. The COM object decides what it accepts, and a refusal comes back as a
        /// failing HRESULT, which is thrown.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_path([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] global::TelnoRa.RSObjectPathFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object path);
        /// <summary>
        /// This is a read-only accessor with DispId 5 that has no set_ counterpart. The bool result
        /// crosses as a COM VARIANT_BOOL and is converted to true or false here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern bool get_Connected([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectionFlags")] global::TelnoRa.RSConnectionFlags flags);
        /// <summary>
        /// This accessor, DispId 6, compares this object with other, which is sent as IUnknown.
        /// depth is an optional VARIANT, so a C# caller can leave it out. The marshaler then sends
        /// a missing-argument VARIANT, and the COM side applies whatever default it has. Note that
        /// the flags-then-depth order here is the reverse of IsConnectedTo further down.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern bool get_ConnectedTo([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object other, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectionFlags")] global::TelnoRa.RSConnectionFlags __MIDL__ITopologyObject0000, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object depth);
        /// <summary>
        /// This public Save uses DispId 7. The same signature also appears as the explicit members
        /// ITopologyBus.Save and ITopologyObject.Save. Which entry runs depends on the static type
        /// of the reference. A reference typed as this class resolves to this member. A reference
        /// cast to either of those two interfaces resolves to that interface's explicit member.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool Save([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.TelnoRaSaveFlags")] global::TelnoRa.TelnoRaSaveFlags flags);
        /// <summary>
        /// This asks whether device could be attached, without attaching it. port and address are
        /// in/out VARIANTs: the caller's values are sent, and whatever the COM object writes is
        /// copied back into the caller's variables. address is optional. If the caller omits it, C#
        /// uses a temporary, so any value written back for it is dropped.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(52)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool CanConnectDevice([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectFlags")] global::TelnoRa.RSConnectFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object device, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object port, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object address);
        /// <summary>
        /// This attaches an existing device, using DispId 53. Unlike CanConnectDevice, address here
        /// is in-only while port stays in/out, so after the call port holds what the COM object
        /// returned. There is a second ConnectDevice near the end that takes an IRSTopologyPort and
        /// an LPWStr address. C# picks between the two overloads by argument types, so passing
        /// RSConnectFlags first selects this one.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(53)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ConnectDevice([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectFlags")] global::TelnoRa.RSConnectFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object device, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object port, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// This creates a device from the Type string, which is sent as a BSTR, and attaches it.
        /// port is out-only, so whatever the caller held is not sent, and it is replaced by the COM
        /// object's result. Name, portLabel and address are optional VARIANTs in that order. A
        /// caller that wants to supply only address can skip the first two by using a named
        /// argument, for example address: a.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(54)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ConnectNewDevice([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectFlags")] global::TelnoRa.RSConnectFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Type, [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object port, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Name, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object portLabel, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// This detaches a device by object reference, which is sent as IUnknown. A caller that
        /// holds only an address value uses DisconnectAddress instead.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(55)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectDevice([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectFlags")] global::TelnoRa.RSConnectFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object device);
        /// <summary>
        /// The address travels as a VARIANT. The managed signature therefore accepts any value the
        /// marshaler can turn into a VARIANT, and the COM object alone interprets it. A value it
        /// rejects surfaces as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(56)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectAddress([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectFlags")] global::TelnoRa.RSConnectFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// This takes a device and returns a VARIANT-based object. By type, that result has the
        /// same form as the address parameters of PortAt, DeviceAt, IsAddressUsed and
        /// AddressToDisplayString, so it can be passed to them without conversion.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(57)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern object AddressOf([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object device);
        /// <summary>
        /// This looks up by address and returns an interface pointer. The pointer is wrapped in a
        /// runtime callable wrapper typed as ITopologyPort. If the COM object returns a null
        /// pointer, the caller receives null.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(58)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern global::TelnoRa.ITopologyPort PortAt([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// This works like PortAt, using DispId 59, but returns an ITopologyDevice wrapper. A null
        /// pointer from the COM side becomes null here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(59)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern global::TelnoRa.ITopologyDevice DeviceAt([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// This takes the same VARIANT address form as PortAt and DeviceAt. The bool result crosses
        /// as VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(60)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsAddressUsed([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// This turns an address VARIANT into text. The text is returned as a BSTR, which the
        /// marshaler copies into a managed string and then frees. DisplayStringToAddress goes the
        /// other way. AddressToString further down performs a similar conversion, but it writes
        /// into a buffer the caller supplies.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(61)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern string AddressToDisplayString([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// This takes text as a BSTR and returns an address as a VARIANT-based object.
        /// StringToAddress further down takes an LPWStr instead and returns its result through an
        /// out parameter.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(62)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern object DisplayStringToAddress([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string addressString);
        /// <summary>
        /// address is in/out. The caller's VARIANT is sent, and the COM object may write a
        /// replacement back, so afterwards the variable holds the COM side's version, which may
        /// differ from what was passed in. The bool result is returned separately from that
        /// write-back.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(63)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool ValidateAddress([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object address);
        /// <summary>
        /// Both addresses are in-only VARIANTs, with the old address first and the new one second.
        /// ITopologyBus and _ITopologyBus each have an explicit ChangeAddress with the same
        /// parameter types. A reference typed as one of those interfaces therefore calls that
        /// interface's own entry, not this public one.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(64)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ChangeAddress([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object oldAddress, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object newAddress);
        /// <summary>
        /// This explicit read-only property is reachable only through an ITopologyBus reference,
        /// for example ((ITopologyBus)net).Name. ITopologyObject declares a Name of the same shape
        /// further down, and each explicit member answers only for its own interface.
        /// </summary>
        extern string global::TelnoRa.ITopologyBus.Name
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This returns the identifier as a BSTR string. GetObjectID further down returns a Guid
        /// and GetOID returns a uint, so the same object offers three differently typed ID
        /// accessors.
        /// </summary>
        extern string global::TelnoRa.ITopologyBus.ObjectID
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This explicit indexer takes one bool and returns a BSTR string, used as bus[true] or
        /// bus[false] through an ITopologyBus reference. Those are the only two argument values
        /// that can be passed.
        /// </summary>
        extern string global::TelnoRa.ITopologyBus.this[[global::System.Runtime.InteropServices.InAttribute()] bool guidValue]
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This is the ITopologyBus entry for Save. It has the same flags and bool result as the
        /// public Save, and the static type of the reference decides which of the two is called.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool global::TelnoRa.ITopologyBus.Save([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.TelnoRaSaveFlags")] global::TelnoRa.TelnoRaSaveFlags flags);

        /// <summary>
        /// This returns the devices as an ITopologyCollection wrapper. The interface pointer is
        /// wrapped when it is returned, and a null pointer becomes null.
        /// </summary>
        extern global::TelnoRa.ITopologyCollection global::TelnoRa.ITopologyBus.Devices
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This works like Devices but returns the ports collection. Each call crosses into the COM
        /// object again, so a caller that needs the collection repeatedly can keep the returned
        /// wrapper.
        /// </summary>
        extern global::TelnoRa.ITopologyCollection global::TelnoRa.ITopologyBus.Ports
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// From here through ChangeAddress, the ITopologyBus members repeat the public DispId
        /// members above, with the same parameter lists and marshaling but without DispIdAttribute.
        /// When one signature changes, its twin must change the same way, or the two entries will
        /// marshal differently.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool global::TelnoRa.ITopologyBus.CanConnectDevice([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectFlags")] global::TelnoRa.RSConnectFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object device, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object port, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object address);
        /// <summary>
        /// As in the public version, port is in/out and address is an optional, in-only VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::TelnoRa.ITopologyBus.ConnectDevice([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectFlags")] global::TelnoRa.RSConnectFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object device, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object port, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// port is out-only. An omitted Name, portLabel or address is sent as a missing-argument
        /// VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::TelnoRa.ITopologyBus.ConnectNewDevice([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectFlags")] global::TelnoRa.RSConnectFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Type, [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object port, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Name, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object portLabel, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// The device is sent as IUnknown, so the COM object receives its IUnknown pointer rather
        /// than any particular interface.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::TelnoRa.ITopologyBus.DisconnectDevice([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectFlags")] global::TelnoRa.RSConnectFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object device);
        /// <summary>
        /// This explicit twin of DisconnectAddress takes the flags first and the address VARIANT
        /// second.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::TelnoRa.ITopologyBus.DisconnectAddress([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSConnectFlags")] global::TelnoRa.RSConnectFlags flags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// This returns a VARIANT-based object of the same form as the address parameters of the
        /// members around it.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern object global::TelnoRa.ITopologyBus.AddressOf([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object device);
        /// <summary>
        /// This returns an ITopologyPort wrapper, or null when the COM object returns a null
        /// pointer.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern global::TelnoRa.ITopologyPort global::TelnoRa.ITopologyBus.PortAt([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// This returns an ITopologyDevice wrapper, or null when the COM object returns a null
        /// pointer.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern global::TelnoRa.ITopologyDevice global::TelnoRa.ITopologyBus.DeviceAt([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// The bool result crosses as VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool global::TelnoRa.ITopologyBus.IsAddressUsed([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// The BSTR result is copied into a managed string and then freed by the marshaler.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern string global::TelnoRa.ITopologyBus.AddressToDisplayString([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// This is the reverse of AddressToDisplayString: text goes in as a BSTR and a VARIANT
        /// comes out.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern object global::TelnoRa.ITopologyBus.DisplayStringToAddress([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string addressString);
        /// <summary>
        /// address is in/out here as well, so the caller's variable may hold a different value
        /// after the call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool global::TelnoRa.ITopologyBus.ValidateAddress([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object address);
        /// <summary>
        /// The old address comes first and the new address second, both sent as in-only VARIANTs.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::TelnoRa.ITopologyBus.ChangeAddress([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object oldAddress, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object newAddress);
        /// <summary>
        /// This is the ITopologyObject counterpart of ITopologyBus.Name. Which one runs depends
        /// only on the interface type the caller casts to.
        /// </summary>
        extern string global::TelnoRa.ITopologyObject.Name
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This is the ITopologyObject entry for the BSTR identifier, matching
        /// ITopologyBus.ObjectID.
        /// </summary>
        extern string global::TelnoRa.ITopologyObject.ObjectID
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This is the ITopologyObject indexer keyed by a single bool, matching the ITopologyBus
        /// one.
        /// </summary>
        extern string global::TelnoRa.ITopologyObject.this[[global::System.Runtime.InteropServices.InAttribute()] bool guidValue]
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This is the ITopologyObject entry for Save. It is reached through a reference typed as
        /// ITopologyObject, not through this class.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool global::TelnoRa.ITopologyObject.Save([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.TelnoRaSaveFlags")] global::TelnoRa.TelnoRaSaveFlags flags);
        /// <summary>
        /// This is the explicit entry for _ITopologyBus. Its parameters are named oldAddr and
        /// newAddr, but names do not affect marshaling; only the order of the two VARIANTs does.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::TelnoRa._ITopologyBus.ChangeAddress([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object oldAddr, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object newAddr);
        /// <summary>
        /// This writes text into a buffer the caller supplies. The marshaler gives the callee a
        /// native wide-character buffer sized from the StringBuilder's capacity and copies the text
        /// back when the call returns. Set the capacity first and pass a length no larger than it.
        /// For example: var sb = new StringBuilder(64); AddressToString(sb, 64, addr); then read
        /// sb.ToString().
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddressToString([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.OutAttribute()] System.Text.StringBuilder @string, [global::System.Runtime.InteropServices.InAttribute()] uint length, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object address);
        /// <summary>
        /// The result comes back through the out VARIANT first, and the text goes in second as a
        /// null-terminated UTF-16 pointer rather than a BSTR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StringToAddress([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.OutAttribute()] out object addr, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.InAttribute()] string @string);
        /// <summary>
        /// pPort is sent as IUnknown and address as a VARIANT. sendNotify crosses as a plain 32-bit
        /// integer, not as a bool.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void InternalConnectPort([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] [global::System.Runtime.InteropServices.InAttribute()] object pPort, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.InAttribute()] object address, [global::System.Runtime.InteropServices.InAttribute()] int sendNotify);
        /// <summary>
        /// This takes the same address VARIANT and integer sendNotify as InternalConnectPort, but
        /// takes no port.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectPort([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.InAttribute()] object address, [global::System.Runtime.InteropServices.InAttribute()] int sendNotify);
        /// <summary>
        /// device is passed by ref, so the callee receives a pointer to the caller's Guid. The
        /// caller must therefore pass a variable, not a value. portName is sent as LPWStr, and
        /// pPort as a typed ITopologyPort pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectDevice([global::System.Runtime.InteropServices.InAttribute()] ref System.Guid device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.InAttribute()] string portName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.InAttribute()] global::TelnoRa.ITopologyPort pPort, [global::System.Runtime.InteropServices.InAttribute()] int sendNotify);
        /// <summary>
        /// connect is a 32-bit integer, followed by a typed port pointer and an address VARIANT.
        /// That gives the same port-and-address pairing used by InternalConnectPort.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void TriggerConnectionEvent([global::System.Runtime.InteropServices.InAttribute()] int connect, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.InAttribute()] global::TelnoRa.ITopologyPort port, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.InAttribute()] object address);
        /// <summary>
        /// The state is passed as a plain 32-bit integer. Its meaning is defined by the COM object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetConnectionState([global::System.Runtime.InteropServices.InAttribute()] int State);
        /// <summary>
        /// This writes a Guid into pClsId through an out parameter, so the caller's variable is
        /// overwritten on success.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID([global::System.Runtime.InteropServices.OutAttribute()] out System.Guid pClsId);
        /// <summary>
        /// The requested interface is named by the Guid passed by ref. The result comes back as a
        /// raw IntPtr, not a wrapper. The caller owns that reference: check it for IntPtr.Zero,
        /// convert it with Marshal.GetObjectForIUnknown if needed, and call Marshal.Release on it
        /// when done.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetClass([global::System.Runtime.InteropServices.InAttribute()] ref System.Guid iid, [global::System.Runtime.InteropServices.OutAttribute()] out System.IntPtr ppIClassUnknown);
        /// <summary>
        /// This fills a buffer the caller supplies. Allocate the StringBuilder with enough capacity
        /// and pass Count no larger than that capacity, for example new StringBuilder(128) with
        /// Count 128.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetName([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.OutAttribute()] global::System.Text.StringBuilder Name, [global::System.Runtime.InteropServices.InAttribute()] uint Count);
        /// <summary>
        /// This returns the identifier as a Guid through an out parameter, unlike the string-typed
        /// ObjectID properties.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectID([global::System.Runtime.InteropServices.OutAttribute()] out System.Guid pobjectid);
        /// <summary>
        /// This returns an identifier as a uint through an out parameter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetOID([global::System.Runtime.InteropServices.OutAttribute()] out uint pOID);
        /// <summary>
        /// This has the same result type and flags as get_path, but it carries no SpecialName or
        /// DispId, so it is an ordinary method.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern global::TelnoRa.RSTopologyPath GetPath([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] global::TelnoRa.RSObjectPathFlags flags);
        /// <summary>
        /// This is the plain-method counterpart of set_path, with the flags first and an IUnknown
        /// path second.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetPath([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] global::TelnoRa.RSObjectPathFlags flags, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] [global::System.Runtime.InteropServices.InAttribute()] object path);
        /// <summary>
        /// This returns void, so a caller learns only whether it threw. Any success HRESULT returns
        /// normally.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void IsConnected([global::System.Runtime.InteropServices.InAttribute()] uint dwFlags);
        /// <summary>
        /// This is an ordinary method, unlike the get_ConnectedTo accessor. depth is a required
        /// uint rather than an optional VARIANT, and the flags come after depth instead of before
        /// it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void IsConnectedTo([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] [global::System.Runtime.InteropServices.InAttribute()] object other, [global::System.Runtime.InteropServices.InAttribute()] uint depth, [global::System.Runtime.InteropServices.InAttribute()] uint dwFlags);
        /// <summary>
        /// `phMetafile` is declared as an out IntPtr passed by value, with the handle alias
        /// TelnoRa.wireHENHMETAFILE.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafile([global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.wireHENHMETAFILE")] [global::System.Runtime.InteropServices.OutAttribute()] System.IntPtr phMetafile);
        /// <summary>
        /// This copies a tagSIZE struct out by value into the caller's variable.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafileSize([global::System.Runtime.InteropServices.OutAttribute()] out global::TelnoRa.tagSIZE pSize);
        /// <summary>
        /// This writes the count into a uint through an out parameter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetPortCount([global::System.Runtime.InteropServices.OutAttribute()] out uint pdwCount);
        /// <summary>
        /// This works like GetClass: the Guid picks the interface, and the list comes back as a raw
        /// IntPtr. The caller must release it with Marshal.Release.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetPortList([global::System.Runtime.InteropServices.InAttribute()] ref System.Guid iid, [global::System.Runtime.InteropServices.OutAttribute()] out System.IntPtr ppPortList);
        /// <summary>
        /// Both addresses are LPWStr strings rather than VARIANTs. The result is void, so only an
        /// exception tells the caller anything.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AreAddressesEqual([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.InAttribute()] string pwszAddr1, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.InAttribute()] string pwszAddr2);
        /// <summary>
        /// pIPort is a typed IRSTopologyPort pointer and pwszAddress is an LPWStr, as in
        /// ConnectPort. hwnd is passed by ref, so the callee receives a pointer to the caller's
        /// _RemotableHandle struct.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CanConnectPort([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.InAttribute()] global::TelnoRa.IRSTopologyPort pIPort, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.InAttribute()] string pwszAddress, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.OutAttribute()] string pwszHintAddress, [global::System.Runtime.InteropServices.InAttribute()] uint len, [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.wireHWND")] [global::System.Runtime.InteropServices.InAttribute()] ref global::TelnoRa._RemotableHandle hwnd);
        /// <summary>
        /// This takes a typed port pointer and an LPWStr address, a different form from the
        /// flags-and-VARIANT members above.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ConnectPort([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.InAttribute()] global::TelnoRa.IRSTopologyPort pIPort, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.InAttribute()] string pwszAddress);
        /// <summary>
        /// This overload of ConnectDevice is chosen when the first argument is an IRSTopologyPort.
        /// The address is a null-terminated UTF-16 string rather than a VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ConnectDevice([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.InAttribute()] global::TelnoRa.IRSTopologyPort pPort, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.InAttribute()] string pwszAddress);
        /// <summary>
        /// This takes only the typed port pointer, with no address or flags.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectPort([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.InAttribute()] global::TelnoRa.IRSTopologyPort pIPort);
        /// <summary>
        /// This looks up by an LPWStr address and returns two out interfaces, each wrapped
        /// separately. Either one may come back null if the COM object returns a null pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetDevice([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.InAttribute()] string pwszAddress, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.OutAttribute()] out global::TelnoRa.IRSTopologyDevice ppDevice, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.OutAttribute()] out global::TelnoRa.IRSTopologyPort ppPort);
        /// <summary>
        /// This takes no arguments and returns void, so only an exception carries information back.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void IsPointToPoint();
        /// <summary>
        /// This returns four values through out parameters: the pen style, width, a tagLOGBRUSH
        /// struct copied by value, and a style count.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetLineAttributes([global::System.Runtime.InteropServices.OutAttribute()] out uint pdwPenStyle, [global::System.Runtime.InteropServices.OutAttribute()] out uint pdwWidth, [global::System.Runtime.InteropServices.OutAttribute()] out global::TelnoRa.tagLOGBRUSH pBrush, [global::System.Runtime.InteropServices.OutAttribute()] out uint pdwStyleCount, [global::System.Runtime.InteropServices.OutAttribute()] System.IntPtr ppStyleArray);
        /// <summary>
        /// This takes no arguments, so it carries no data beyond the call itself.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void BrowseStarted();
        /// <summary>
        /// This is a separate no-argument entry, distinct from BrowseStarted and BrowseEnded.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void BrowseCycled();
        /// <summary>
        /// This also takes no arguments. It is a separate entry from the other two Browse calls.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void BrowseEnded();
        /// <summary>
        /// key is passed by ref, so the callee receives a pointer to that byte, and length says how
        /// many bytes follow it. For an array, pass ref k[0] with (uint)k.Length. An empty array
        /// throws IndexOutOfRangeException at k[0] before the call is made. A lone byte variable
        /// corresponds to a length of 1.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Found([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("TelnoRa.RSDeviceKeyType")] global::TelnoRa.RSDeviceKeyType keytype, [global::System.Runtime.InteropServices.InAttribute()] ref byte key, [global::System.Runtime.InteropServices.InAttribute()] uint length, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.InAttribute()] object address, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] [global::System.Runtime.InteropServices.InAttribute()] string Name);
        /// <summary>
        /// This takes a single address VARIANT, the same form Found receives alongside its key.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void NothingAtAddress([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.InAttribute()] object address);
    }
}

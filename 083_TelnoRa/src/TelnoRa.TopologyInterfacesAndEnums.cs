/*
 * Declares the managed side of a COM topology object model, so .NET code can call interfaces that
 * native objects implement, through runtime-callable wrappers. No member has a body. Each one is
 * marked InternalCall with Runtime code type, and the runtime forwards the call to the COM object:
 * by vtable slot in declaration order, or by DispId for late-bound callers. Addresses, ports and
 * options cross the boundary as VARIANTs typed object. Paths come back as RSTopologyPath and are
 * walked through ITopologyPath. The enums and the struct supply the integer codes and the fixed
 * native layout that these calls pass.
 */
[assembly: System.Reflection.AssemblyVersionAttribute("1.0.0.0")]

namespace TelnoRa {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System;
    
    
    /// <summary>
    /// TypeLibType 4176 is FDispatchable | FDual | FHidden (4096 + 64 + 16), so this interface is
    /// dual and hidden from type library browsers. A ComImport interface without an InterfaceType
    /// attribute is treated as dual. The declaration order below therefore fixes the vtable slots:
    /// inserting, removing or reordering a member makes every later call reach a different native
    /// method.
    /// </summary>
    [ComImport]
    [Guid("6C39E002-8775-11D0-B77F-F87205C10000")]
    [TypeLibType(((short)(4176)))]
    public interface ITopologyNetwork : TelnoRa.ITopologyBus {
        
        /// <summary>
        /// get_path and set_path share DispId 4 because they are the get and put halves of one COM
        /// property that takes a flags argument, which C# cannot declare as a property. These
        /// members and DispIds 5 to 7 repeat ITopologyObject's declarations with the same ids and
        /// order. The runtime builds a ComImport interface's vtable only from the members declared
        /// in that interface, so inherited slots must be restated here.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TelnoRa.RSTopologyPath get_path(
            [In] TelnoRa.RSObjectPathFlags flags);
        
        /// <summary>
        /// path is marshalled as a bare IUnknown rather than a typed interface, so a caller can
        /// pass the RSTopologyPath from get_path, or any other COM object, without a cast.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_path(
            [In] TelnoRa.RSObjectPathFlags flags, 
            [In] [MarshalAs(UnmanagedType.IUnknown)] object path);
        
        /// <summary>
        /// The flags go across as a plain int. rsConnectionCacheResults is the sign bit, so
        /// rsConnectionAny | rsConnectionCacheResults is 1 | -2147483648 = -2147483647.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool get_Connected(
            [In] TelnoRa.RSConnectionFlags flags);
        
        /// <summary>
        /// depth is an optional VARIANT, so a C# caller may leave it out and Type.Missing is passed
        /// as a not-supplied argument. other is taken as IUnknown, so any topology wrapper can be
        /// passed without casting.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool get_ConnectedTo(
            [In] [MarshalAs(UnmanagedType.IUnknown)] object other, 
            [In] TelnoRa.RSConnectionFlags flags, 
            [In] [MarshalAs(UnmanagedType.Struct)] [Optional()] object depth);
        
        /// <summary>
        /// As with every member here, the native HRESULT is not returned. A failure code is raised
        /// as an exception, typically COMException, and the bool is the method's retval.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Save(
            [In] TelnoRa.TelnoRaSaveFlags flags);
        
        /// <summary>
        /// port and address are in/out VARIANTs, so the call may rewrite the caller's variables;
        /// read them again after the call instead of reusing the values passed in. address is
        /// optional and passed by reference, so a caller that omits it never sees what is written
        /// there.
        /// </summary>
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool CanConnectDevice(
            [In] TelnoRa.RSConnectFlags flags, 
            [In] [MarshalAs(UnmanagedType.IUnknown)] object device, 
            [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object port, 
            [In] [Out] [MarshalAs(UnmanagedType.Struct)] [Optional()] ref object address);
        
        /// <summary>
        /// Unlike CanConnectDevice, only port is in/out here. address is passed by value, so any
        /// change the server makes to it does not come back to the caller.
        /// </summary>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ConnectDevice(
            [In] TelnoRa.RSConnectFlags flags, 
            [In] [MarshalAs(UnmanagedType.IUnknown)] object device, 
            [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object port, 
            [In] [MarshalAs(UnmanagedType.Struct)] [Optional()] object address);
        
        /// <summary>
        /// port is a pure out parameter: no value goes in, and the caller must read it after the
        /// call. Type is a required BSTR, while Name, portLabel and address are optional VARIANTs
        /// that may be omitted.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ConnectNewDevice(
            [In] TelnoRa.RSConnectFlags flags, 
            [In] [MarshalAs(UnmanagedType.BStr)] string Type, 
            [MarshalAs(UnmanagedType.Struct)] out object port, 
            [In] [MarshalAs(UnmanagedType.Struct)] [Optional()] object Name, 
            [In] [MarshalAs(UnmanagedType.Struct)] [Optional()] object portLabel, 
            [In] [MarshalAs(UnmanagedType.Struct)] [Optional()] object address);
        
        /// <summary>
        /// Disconnect values such as rsDisconnectAndRemove (65536) sit above bit 15. They therefore
        /// never overlap the connect options 1 to 16 that share the RSConnectFlags enum.
        /// </summary>
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DisconnectDevice(
            [In] TelnoRa.RSConnectFlags flags, 
            [In] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        /// <summary>
        /// Takes the same VARIANT address form that AddressOf returns, so a device can be
        /// disconnected by address without holding its wrapper.
        /// </summary>
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DisconnectAddress(
            [In] TelnoRa.RSConnectFlags flags, 
            [In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// Returns the VARIANT address form that PortAt, DeviceAt, IsAddressUsed,
        /// DisconnectAddress, ChangeAddress and AddressToDisplayString take. Its CLR type depends
        /// on what the VARIANT held, so callers should not assume a particular type.
        /// </summary>
        [DispId(57)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AddressOf(
            [In] [MarshalAs(UnmanagedType.IUnknown)] object device);
        
        /// <summary>
        /// PortAt and DeviceAt look up the same kind of address but are marshalled as Interface, so
        /// the result arrives as a typed wrapper that needs no cast, unlike AddressOf.
        /// </summary>
        [DispId(58)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TelnoRa.ITopologyPort PortAt(
            [In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TelnoRa.ITopologyDevice DeviceAt(
            [In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsAddressUsed(
            [In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// Together with DisplayStringToAddress below, this converts between the VARIANT address
        /// and BSTR text. The pair lets an address be shown or entered as text and then turned back
        /// into the form the other address methods take.
        /// </summary>
        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AddressToDisplayString(
            [In] [MarshalAs(UnmanagedType.Struct)] object address);
        
        [DispId(62)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DisplayStringToAddress(
            [In] [MarshalAs(UnmanagedType.BStr)] string addressString);
        
        /// <summary>
        /// address is in/out, so the call may replace the caller's value; read the variable again
        /// after the call instead of keeping the original.
        /// </summary>
        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ValidateAddress(
            [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object address);
        
        /// <summary>
        /// Both addresses are in-only VARIANTs, so neither is written back to the caller.
        /// </summary>
        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ChangeAddress(
            [In] [MarshalAs(UnmanagedType.Struct)] object oldAddress, 
            [In] [MarshalAs(UnmanagedType.Struct)] object newAddress);
    }
    
    /// <summary>
    /// Declared dual explicitly. TypeLibType 4160 is FDispatchable | FDual (4096 + 64), without the
    /// FHidden bit that the 4176 on ITopologyNetwork adds.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("BB55A38E-8502-11D0-AD54-00C04FD915B9")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface ITopologyObject {
        
        /// <summary>
        /// Only a getter is declared, so Name and ObjectID are read-only from C#, and assigning
        /// them does not compile. Each getter repeats its property's DispId so that vtable and
        /// late-bound callers reach the same member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string ObjectID {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The COM property Type takes a bool argument, which C# can only express as an indexer.
        /// IndexerName keeps the member named Type for reflection and other languages, while C#
        /// code reads it as obj[true] or obj[false].
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.IndexerNameAttribute("Type")]
        string this[
            [System.Runtime.InteropServices.InAttribute()] bool guidValue 
        ] {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// These use the same DispIds 4 to 7 and signatures as the copies in ITopologyNetwork, so a
        /// change to one declaration needs the same change there.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        TelnoRa.RSTopologyPath get_path(
            [System.Runtime.InteropServices.InAttribute()] TelnoRa.RSObjectPathFlags flags);
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void set_path(
            [System.Runtime.InteropServices.InAttribute()] TelnoRa.RSObjectPathFlags flags, 
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object path);
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool get_Connected(
            [System.Runtime.InteropServices.InAttribute()] TelnoRa.RSConnectionFlags flags);
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool get_ConnectedTo(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object other, 
            [System.Runtime.InteropServices.InAttribute()] TelnoRa.RSConnectionFlags flags, 
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object depth);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool Save(
            [System.Runtime.InteropServices.InAttribute()] TelnoRa.TelnoRaSaveFlags flags);
    }
    
    /// <summary>
    /// Derives from IEnumerable so that a path can be walked with foreach. It spells out the same
    /// dual, dispatchable value that ITopologyObject writes as 4160, using the TypeLibTypeFlags
    /// names.
    /// </summary>
    [ComImport]
    [Guid("E16E59D4-F703-11D0-AD73-00C04FD915B9")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITopologyPath :  System.Collections.IEnumerable 
    {

        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM, and TypeLibFunc 64 is FHidden. The custom
        /// marshaler wraps the server's IEnumVARIANT as a managed IEnumerator, and new hides
        /// IEnumerable.GetEnumerator so that foreach goes through this COM slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// The last and the next-to-last element of the path, marshalled as IUnknown: callers
        /// cast them to ITopologyDevice or IRSTopologyBus and check for null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        object End {[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(4)][return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(5)]
        object NextToEnd {[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(5)][return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int Count {[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispIdAttribute(6)] get; }

        /// <summary>
        /// The element at pos comes back as a VARIANT rather than a typed interface, so the caller
        /// inspects or casts the result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_ReferenceAt(
            [System.Runtime.InteropServices.InAttribute()] int pos
        );
        
        /// <summary>
        /// Start and End are passed as raw IUnknown objects, so any topology wrapper can be given
        /// without a cast, and options can be omitted. The parameter End has the same name as the
        /// End property, but this causes no conflict because it is scoped to this call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool Calculate(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object Start, 
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object End, 
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object options);
        
        /// <summary>
        /// Takes only the optional options VARIANT, with no endpoints.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool Recalculate(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object options);

        /// <summary>
        /// Append methods add to one end of the path and Prepend methods to the other. Each end has
        /// an address form taking a VARIANT and a link-name form taking a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void AppendAddress(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object addr);
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void AppendLinkName(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PrependAddress(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object addr);
        
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PrependLinkName(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// The copy comes back through an out parameter rather than a return value, so call it as
        /// path.Copy(out var copy).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Copy(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out TelnoRa.RSTopologyPath ppPath);
        
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void TruncateFrom(
            [System.Runtime.InteropServices.InAttribute()] int pos);
        
        /// <summary>
        /// Takes no arguments and returns an RSTopologyPath, the same type that Copy produces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        TelnoRa.RSTopologyPath Expand();
        
        /// <summary>
        /// The get_ prefix with an int argument marks this as the getter of an indexed COM property
        /// PortAt, exposed as a method. It returns the typed ITopologyPort at pos.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        TelnoRa.ITopologyPort get_PortAt(
            [System.Runtime.InteropServices.InAttribute()] int pos);
    }

    /// <summary>
    /// Its DispIds (3, 17 and 19 to 22) do not overlap any id that ITopologyPath uses.
    /// </summary>
    [ComImport]
    [Guid("EF3A0832-940C-11D1-ADAC-00C04FD915B9")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITopologyPathComposer 
    {

        /// <summary>
        /// Only a setter is declared, so C# code can assign Start as an IUnknown but cannot read it
        /// back through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        object Start {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ParseString(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string path);
        
        /// <summary>
        /// All four Append/Prepend port methods take a typed ITopologyPort, where the matching
        /// ITopologyPath methods take a VARIANT address or a BSTR link name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void AppendAddressPort(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] TelnoRa.ITopologyPort pPort);
        
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void AppendLinkNamePort(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] TelnoRa.ITopologyPort pPort);
        
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PrependAddressPort(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] TelnoRa.ITopologyPort pPort);
        
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PrependLinkNamePort(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] TelnoRa.ITopologyPort pPort);
    }

    /// <summary>
    /// 4160 is FDispatchable | FDual, and with no InterfaceType attribute the interface is dual by
    /// default, so member order sets the vtable slots.
    /// </summary>
    [ComImport]
    [Guid("C0188BC0-8772-11D0-B77F-F87205C10000")]
    [TypeLibType(((short)(4160)))]
    public interface ITopologyPort {

        /// <summary>
        /// Returns a raw uint rather than a bool, so callers compare the number directly instead of
        /// treating it as true or false.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        uint IsConnected();

        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool IsA(
            [System.Runtime.InteropServices.InAttribute()] TelnoRa.RSPortSet value);
    }
    
    /// <summary>
    /// 4176 adds FHidden to the dual, dispatchable flags, the same value that ITopologyNetwork
    /// uses.
    /// </summary>
    [ComImport]
    [Guid("FB098146-731E-4EBC-88E5-086C20DBE8BA")]
    [TypeLibType(((short)(4176)))]
    public interface ITopologyServices {

        /// <summary>
        /// depth is a plain int here, unlike the optional VARIANT depth of get_ConnectedTo, so it
        /// must always be supplied.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SaveAsXML(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string path, 
            [System.Runtime.InteropServices.InAttribute()] int depth, 
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string file);
    }

    /// <summary>
    /// The enum is not marked [Flags], yet the connect options are distinct bits 1, 2, 4, 8 and 16
    /// that combine with |. For example, rsConnectFailIfAmbiguousPort | rsConnectDontAutoCreatePort
    /// is 10, and ToString on that value prints 10 rather than the names.
    /// </summary>
    [Guid("AB76E7C3-A4A5-11D0-B77F-F07205C10000")]
    public enum RSConnectFlags {
        
        rsConnectDefault = 0,
        
        rsConnectPromptIfAmbiguousPort = 1,
        
        rsConnectFailIfAmbiguousPort = 2,
        
        rsConnectFailIfUnknownDevice = 4,
        
        rsConnectDontAutoCreatePort = 8,
        
        rsConnectForcePort = 16,
        
        /// <summary>
        /// Shares 0 with rsConnectDefault, so a zero value cannot tell the two apart, and ToString
        /// may print either name.
        /// </summary>
        rsDisconnectDefault = 0,
        
        /// <summary>
        /// The disconnect options are bits 16 and 17 (0x10000 and 0x20000), above every connect
        /// option, so both kinds can share one int without clashing.
        /// </summary>
        rsDisconnectAndRemove = 65536,
        
        rsDisconnectAndRemoveChassis = 131072,
    }
    
    /// <summary>
    /// rsConnectionAny is 1 rather than 0, so there is no zero member: default(RSConnectionFlags)
    /// is 0 and matches no name.
    /// </summary>
    [Guid("A6896270-35D6-11D1-AD90-00C04FD915B9")]
    public enum RSConnectionFlags {
        
        rsConnectionAny = 1,
        
        rsConnectionThisWorkstation = 2,
        
        /// <summary>
        /// Written as a negative literal because 0x80000000 does not fit in an int-based enum
        /// without an unchecked cast.
        /// </summary>
        rsConnectionCacheResults = -2147483648,
    }

    /// <summary>
    /// TypeLibType 16 is FHidden. Values 0 to 6 are alternatives in a plain sequence, not bits. 256
    /// and 0x10000000 lie above that range, so OR-ing either onto a key type keeps both readable;
    /// for example, rsDeviceKeyASA | rsDeviceKeyConnectingPort is 258.
    /// </summary>
    [Guid("4D8823C8-BA7F-11D0-AD5F-00C04FD915B9")]
    [TypeLibType(((short)(16)))]
    public enum RSDeviceKeyType {
        
        rsDeviceKeyDefault = 0,
        
        rsDeviceKeyPCCC = 1,
        
        rsDeviceKeyASA = 2,
        
        rsDeviceKeyCLSID = 3,
        
        rsDeviceKeyASAWithSerialNumber = 4,
        
        rsDeviceKeyUnknown = 5,
        
        rsDeviceKeyDeviceNet = 6,
        
        rsDeviceKeyConnectingPort = 256,

        rsDeviceKeyConnectingPortObsolete = 268435456, // 0x10000000
    }
    
    /// <summary>
    /// rsPathDontCalculate is the only non-zero value. This is the type that get_path and set_path
    /// take as their flags.
    /// </summary>
    [Guid("6F4E94F4-0CD9-11D1-AD79-00C04FD915B9")]
    public enum RSObjectPathFlags {
        
        rsPathDefault = 0,
        
        rsPathDontCalculate = 1,
    }

    /// <summary>
    /// The port kinds are single bits 1, 2, 4 and 8, which sum to 15. rsPortSetAll is 255, which
    /// also sets bits 16 to 128 that no member names. So a test like (mask &amp; rsPortSetAll) ==
    /// rsPortSetAll fails for a mask of 15.
    /// </summary>
    [Guid("AB76E7C2-A4A5-11D0-B77F-F07205C10000")]
    public enum RSPortSet {
        
        rsPortSetBackplane = 1,
        
        rsPortSetNetwork = 2,
        
        rsPortSetPhysical = 4,

        rsPortSetNonphysical = 8,
        
        rsPortSetAll = 255,
    }

    /// <summary>
    /// One int packs three fields: a phase in the low two bits (0 to 3), a found field in 16/32,
    /// and a match field in 256/512. The phase is a count, not bits: Browsing is 3, which equals
    /// Offline | Pending. Extract it with value &amp; 3 and compare, because
    /// HasFlag(rsPortStateOffline) is also true for Browsing.
    /// </summary>
    [Guid("AB76E7C1-A4A5-11D0-B77F-F07205C10000")]
    public enum RSPortState {
        
        rsPortStateUnconnected = 0,
        
        rsPortStateOffline = 1,
        
        rsPortStatePending = 2,
        
        rsPortStateBrowsing = 3,

        /// <summary>
        /// Unconnected, Unfound and Unmatched are all 0, as the empty value of each field, so
        /// ToString on 0 may print any of these names.
        /// </summary>
        rsPortStateUnfound = 0,
        
        rsPortStateFound = 16,

        rsPortStateNotFound = 32,

        rsPortStateUnmatched = 0,
        
        rsPortStateMatch = 256,
        
        rsPortStateMismatch = 512,
        
        /// <summary>
        /// Each compound name ORs one value from each field. For example,
        /// rsPortState_BrowseFoundMatch is 3 | 16 | 256 = 275, and rsPortState_PendingFoundMismatch
        /// is 2 | 16 | 512 = 530.
        /// </summary>
        rsPortState_Unconnected = rsPortStateUnconnected,
        rsPortState_Offline = rsPortStateOffline,
        rsPortState_Pending = rsPortStatePending,
        /// <summary>
        /// rsPortStateUnfound is 0, so this value equals plain rsPortStateBrowsing (3).
        /// </summary>
        rsPortState_BrowseUnfound = rsPortStateBrowsing | rsPortStateUnfound,
        rsPortState_OfflineFoundNew = rsPortStateOffline | rsPortStateFound,
        rsPortState_PendingFoundNew = rsPortStatePending | rsPortStateFound,
        rsPortState_BrowseFoundNew = rsPortStateBrowsing | rsPortStateFound,
        /// <summary>
        /// The NotFound states carry 32 without 16 and no match bit; for example,
        /// rsPortState_OfflineNotFound is 1 | 32 = 33.
        /// </summary>
        rsPortState_OfflineNotFound = rsPortStateOffline | rsPortStateNotFound,
        rsPortState_PendingNotFound = rsPortStatePending | rsPortStateNotFound,
        rsPortState_BrowseNotFound = rsPortStateBrowsing | rsPortStateNotFound,
        rsPortState_OfflineFoundMatch = rsPortStateOffline | rsPortStateFound | rsPortStateMatch,
        rsPortState_PendingFoundMatch = rsPortStatePending | rsPortStateFound | rsPortStateMatch,
        rsPortState_BrowseFoundMatch = rsPortStateBrowsing | rsPortStateFound | rsPortStateMatch,
        rsPortState_OfflineFoundMismatch = rsPortStateOffline | rsPortStateFound | rsPortStateMismatch,
        rsPortState_PendingFoundMismatch = rsPortStatePending | rsPortStateFound | rsPortStateMismatch,
        rsPortState_BrowseFoundMismatch = rsPortStateBrowsing | rsPortStateFound | rsPortStateMismatch,
    }
    
    /// <summary>
    /// TypeLibType 16 is FHidden. Sequential layout with Pack=4 keeps the fields in declaration
    /// order, with no field aligned on more than 4 bytes. Reordering or retyping a field therefore
    /// changes the native layout that is exchanged.
    /// </summary>
    [Guid("05FA00C3-3B62-45A6-AB27-FCB5B03E0B59")]
    [TypeLibType(((short)(16)))]
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct RSTOPOLOGY_ASAKEY3 {
        
        public ushort vendorID;
        
        public ushort productType;
        
        public ushort productCode;
        
        public __MIDL___MIDL_itf_TelnoRa_0000_0000_0003 revision;
        
        /// <summary>
        /// As a uint under Pack=4, serialnum sits on a 4-byte boundary, so padding may come before
        /// it, depending on the size of revision.
        /// </summary>
        public uint serialnum;
        
        /// <summary>
        /// A byte holds 0 to 255, while Name below has room for 32 bytes.
        /// </summary>
        public byte name_len;
        
        /// <summary>
        /// ByValArray with SizeConst 32 stores the bytes inline in the struct rather than as a
        /// pointer. Allocate the array with exactly 32 elements before marshalling, because an
        /// array of another length does not match the declared layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=32, ArraySubType=((UnmanagedType)(80)))]
        public byte[] Name;
    }
}

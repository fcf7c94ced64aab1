/*
 * Declares three creatable COM classes: a workstation device, a topology class descriptor and a
 * generic backplane port. None of their members has a managed body; each extern method marked
 * InternalCall is forwarded by the runtime to the matching slot of the underlying COM object.
 * Constructing one of these classes with new asks COM to create the object registered under the
 * class's GUID, and later calls on the instance travel through a runtime callable wrapper to that
 * object. Paths, ports, buses and keys come back as further COM interfaces or structs, so a device
 * leads to its ports and a port leads back to its device and bus. Members that share a name across
 * interfaces are told apart by parameter list or by explicit interface implementation.
 */
namespace TelnoRa {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;
    
    
    /// <summary>
    /// The GUID is the class ID used at creation. FCanCreate marks the class creatable and FHidden
    /// keeps it out of type browsers. ClassInterfaceType.None means managed code reaches it only
    /// through the listed interfaces, with no generated class interface. The ComSourceInterfaces
    /// string is a null-separated list ending in a double null, here naming IOnlineDeviceNotify as
    /// the one outgoing event interface.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("A4AA812C-AF7C-11D0-AD5D-00C04FD915B9")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComSourceInterfacesAttribute("TelnoRa.IOnlineDeviceNotify\0\0")]
    public class TelnoRaWorkstationClass : ITopologyDevice, TelnoRaWorkstation, IOnlineDeviceNotify_Event, ICVBTopologyDevice, ITopologyObject, IRSTopologyDevice, IRSTopologyOnlineNotify, ITopologyASADevice {
        
        /// <summary>
        /// get_path and set_path share dispatch ID 4 because they are the read and write halves of
        /// one flags-keyed path property, and late-bound callers reach both through that single ID.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(4)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        public virtual extern RSTopologyPath get_path([In()] [ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        
        /// <summary>
        /// path crosses as a bare IUnknown pointer, so the managed type of the argument is not
        /// checked on this side; only the COM object receiving it sees what it is.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(4)]
        public virtual extern void set_path([In()] [ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In()] [MarshalAsAttribute(UnmanagedType.IUnknown)] object path);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(5)]
        public virtual extern bool get_Connected([In()] [ComAliasNameAttribute("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);
        
        /// <summary>
        /// UnmanagedType.Struct marshals depth as a VARIANT, and the Optional attribute lets
        /// callers leave it out. Compare IsConnectedTo, which takes depth as a plain uint and puts
        /// the flags last rather than second.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(6)]
        public virtual extern bool get_ConnectedTo([In()] [MarshalAsAttribute(UnmanagedType.IUnknown)] object other, [In()] [ComAliasNameAttribute("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [In()] [OptionalAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object depth);
        
        /// <summary>
        /// This public Save and the explicit ITopologyObject.Save further down have identical
        /// signatures. A call through an ITopologyObject reference binds to the explicit one, and
        /// other callers bind to this one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(7)]
        public virtual extern bool Save([In()] [ComAliasNameAttribute("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        /// <summary>
        /// label crosses as a BSTR; GetPort below takes a plain wide-character string instead and
        /// returns IRSTopologyPort rather than ITopologyPort.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(32)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        public virtual extern ITopologyPort get_SinglePort([In()] [MarshalAsAttribute(UnmanagedType.BStr)] string label);
        
        /// <summary>
        /// Takes the same RSPortSet filter as get_Ports and get_Busses, returning a number where
        /// they return an ITopologyCollection.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(33)]
        public virtual extern int get_PortCount([In()] [ComAliasNameAttribute("TelnoRa.RSPortSet")] RSPortSet flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(34)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        public virtual extern ITopologyCollection get_Ports([In()] [ComAliasNameAttribute("TelnoRa.RSPortSet")] RSPortSet flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(35)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        public virtual extern ITopologyCollection get_Busses([In()] [ComAliasNameAttribute("TelnoRa.RSPortSet")] RSPortSet flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(38)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        public virtual extern ITopologyBus get_Bus([In()] [MarshalAsAttribute(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// ref byte passes the address of a single byte. To hand over a buffer, pass the first
        /// element of a byte array and give cbMax no larger than the array's length, since the
        /// native side only sees the pointer and the count.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void InitPortInfo([In()] ref byte portlist, int cbMax);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortInfoCount([In()] uint dwFlags, out uint dwCount);
        
        /// <summary>
        /// The index here is a signed int while GetPortInfoCount reports an unsigned count. A loop
        /// from 0 to that count therefore needs a cast, and counts above int.MaxValue cannot be
        /// reached by index.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortInfoAt([In()] int index, out _RSTOPOLOGY_PORTKEY portinfo);
        
        /// <summary>
        /// ReadDeviceCIPKey returns the key type and key struct together, and SaveDeviceCIPKey
        /// takes the same pair back, the struct by ref. Values read from one can be passed straight
        /// to the other.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void ReadDeviceCIPKey([ComAliasNameAttribute("TelnoRa.RSDeviceKeyType")] out RSDeviceKeyType keytype, [ComAliasNameAttribute("TelnoRa.RSTOPOLOGY_ASAKEY3")] out RSTOPOLOGY_ASAKEY3 cipkey);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SaveDeviceCIPKey([In()] [ComAliasNameAttribute("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In()] [ComAliasNameAttribute("TelnoRa.RSTOPOLOGY_ASAKEY3")] ref RSTOPOLOGY_ASAKEY3 cipkey);
        
        /// <summary>
        /// Name, ObjectID and the indexer are implemented explicitly, so they are reachable only
        /// through an ITopologyObject reference and not on a variable of the class type.
        /// </summary>
        extern string ITopologyObject.Name {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
        }
        
        extern string ITopologyObject.ObjectID {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The indexer takes a bool and returns a BSTR; being explicit, it needs a cast to
        /// ITopologyObject before it can be indexed.
        /// </summary>
        extern string ITopologyObject.this[[In()] bool guidValue] {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
        }
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern bool ITopologyObject.Save([In()] [ComAliasNameAttribute("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out Guid pClsId);
        
        /// <summary>
        /// By COM convention an interface pointer returned through an out IntPtr carries a
        /// reference the caller owns. It stays a raw pointer until wrapped, for example with
        /// Marshal.GetObjectForIUnknown, and must be released with Marshal.Release. The same holds
        /// for AddPort, GetPortList and GetSupportedPortCategories.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetClass([In()] ref Guid iid, out IntPtr ppIClassUnknown);
        
        /// <summary>
        /// The name buffer is an out LPWStr string builder with a character count; the text
        /// written by the server is copied back into it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetName([Out()] [MarshalAsAttribute(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In()] uint Count);
        
        /// <summary>
        /// The object ID comes back as a Guid here, and GetOID returns a separate uint identifier.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectID(out Guid pobjectid);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetOID(out uint pOID);
        
        /// <summary>
        /// GetPath and SetPath repeat the signatures of get_path and set_path but carry no dispatch
        /// ID. Both pairs call into the same COM object.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        public virtual extern RSTopologyPath GetPath([In()] [ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetPath([In()] [ComAliasNameAttribute("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In()] [MarshalAsAttribute(UnmanagedType.IUnknown)] object path);
        
        /// <summary>
        /// IsConnected and IsConnectedTo return nothing to managed code; the result is carried only
        /// by whether the call completes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnected([In()] uint dwFlags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnectedTo([In()] [MarshalAsAttribute(UnmanagedType.IUnknown)] object other, [In()] uint depth, [In()] uint dwFlags);
        
        /// <summary>
        /// The metafile handle is exchanged as a raw IntPtr, so nothing on the managed side wraps
        /// or frees it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafile([Out()] [ComAliasNameAttribute("TelnoRa.wireHENHMETAFILE")] IntPtr phMetafile);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafileSize(out tagSIZE pSize);
        
        /// <summary>
        /// iid selects which interface of the new port comes back in ppIUnknown. pRegion and hwnd
        /// are passed by ref as native RECT and remotable window-handle structs.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void AddPort([In()] ref Guid clsid, [In()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string pwszLabel, [In()] ref tagRECT pRegion, [In()] [ComAliasNameAttribute("TelnoRa.wireHWND")] ref _RemotableHandle hwnd, [In()] ref Guid iid, out IntPtr ppIUnknown);
        
        /// <summary>
        /// pwszLabel identifies the port by the same label string given to AddPort.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void RemovePort([In()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string pwszLabel);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortCount([In()] uint dwFlags, out uint dwCount);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortList([In()] uint dwFlags, [In()] ref Guid iid, out IntPtr ppPortList);
        
        /// <summary>
        /// Unlike GetPortList, the port comes back already wrapped as an IRSTopologyPort, so the
        /// runtime manages its reference.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetPort([In()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string pwszPortName, [MarshalAsAttribute(UnmanagedType.Interface)] out IRSTopologyPort ppPort);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetBackplanePort([MarshalAsAttribute(UnmanagedType.Interface)] out IRSTopologyPort ppPort);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetModuleWidth(out uint pdwWidth);
        
        /// <summary>
        /// BrowseStarted, BrowseCycled and BrowseEnded take no arguments. Found and
        /// NothingAtAddress carry the per-address data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseStarted();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseCycled();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseEnded();
        
        /// <summary>
        /// key follows the ref byte buffer pattern: pass the first element of an array holding
        /// length bytes. address is marshaled as a VARIANT, and NothingAtAddress takes the same
        /// kind of VARIANT address.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Found([In()] [ComAliasNameAttribute("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In()] ref byte key, [In()] uint length, [In()] [MarshalAsAttribute(UnmanagedType.Struct)] object address, [In()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string Name);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void NothingAtAddress([In()] [MarshalAsAttribute(UnmanagedType.Struct)] object address);
        
        /// <summary>
        /// pPort is passed as a bare IUnknown, so any port object is accepted on the managed side.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetASAKey([In()] [MarshalAsAttribute(UnmanagedType.IUnknown)] object pPort, out _RSTOPOLOGY_ASAKEY pASAKey);
        
        /// <summary>
        /// Major and minor versions are set separately, each as one byte in the range 0 to 255.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetMajorVersion([In()] byte ver);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetMinorVersion([In()] byte ver);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsAlphaVersion();
    }
    
    /// <summary>
    /// Same creatable, hidden, interface-only pattern as the workstation class. ComConversionLoss
    /// marks the class as one whose COM signatures are not all fully expressed in managed form,
    /// which shows in the raw IntPtr and single-struct outputs below.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("EE56DD60-DA76-11CF-AC16-A07C03C10E27")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComConversionLossAttribute()]
    public class RSTopologyClassClass : IRSTopologyClass, RSTopologyClass {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectCategory(out Guid pCategory);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetDefaultMetafile([Out()] [ComAliasNameAttribute("TelnoRa.wireHENHMETAFILE")] IntPtr pMetafile);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetDefaultMetafileSize(out tagSIZE pSize);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetDefaultModuleWidth(out uint pWidth);
        
        /// <summary>
        /// The permanent port count is a ushort, narrower than the uint counts used by the device
        /// classes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetPermanentPortCount(out ushort wCount);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetPermanentPortList(out tagRSTOPOLOGY_PORTINFO pPortInfo);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void DynamicPorts();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetMaxPorts(out uint pdwMaxPorts);
        
        /// <summary>
        /// iid chooses the enumerator interface returned, and the pointer arrives raw under the
        /// ownership rule described at GetClass.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetSupportedPortCategories([In()] ref Guid iid, out IntPtr ppIEnumUnknown);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetASAKey(out _RSTOPOLOGY_ASAKEY pASAKey);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsAlphaVersion();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsPointToPoint();
        
        /// <summary>
        /// Returns a pen description: style, width, brush, and a count of style entries. The style
        /// array itself comes back only as a raw IntPtr, read using pdwStyleCount.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetLineAttributes(out uint pdwPenStyle, out uint pdwWidth, out tagLOGBRUSH pBrush, out uint pdwStyleCount, [Out()] IntPtr ppStyleArray);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void CompatiblePortType([In()] ref Guid clsidPort);
        
        /// <summary>
        /// key crosses as a wide-character string, and length is passed alongside buffer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetStringProperty([In()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string key, [In()] uint length, out ushort buffer);
    }
    
    /// <summary>
    /// Same creatable, hidden, interface-only pattern. The class implements several port
    /// interfaces, so some members appear in more than one form.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("A96AE442-1AB2-11D0-B77F-00A024350CDF")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class RSTopologyGenericBackplanePortClass : ITopologyPort, RSTopologyGenericBackplanePort, IRSTopologyPort, _ITopologyPort {
        
        /// <summary>
        /// IsConnected has three forms: this dispatch form returning a uint, a public form with an
        /// out uint, and an explicit _ITopologyPort form. C# picks between the first two by
        /// argument list; the third is reachable only through a cast to _ITopologyPort.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(16)]
        public virtual extern uint IsConnected();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(17)]
        public virtual extern bool IsA([In()] [ComAliasNameAttribute("TelnoRa.RSPortSet")] RSPortSet value);
        
        /// <summary>
        /// The device comes back wrapped as IRSTopologyDevice, linking a port back to the device
        /// that owns it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetDevice([MarshalAsAttribute(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice);
        
        /// <summary>
        /// As with GetName, the server writes the label into the caller's buffer of length
        /// characters.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetLabel([Out()] [MarshalAsAttribute(UnmanagedType.LPWStr)] System.Text.StringBuilder pLabel, [In()] uint length);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetID(out tagPortID pPortID);
        
        /// <summary>
        /// This overloads rather than hides object.GetType, because the parameter lists differ;
        /// calling GetType() with no arguments still yields the System.Type.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetType(out Guid pClassID, [Out()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string pwszType, [In()] uint len);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsType([In()] ref Guid clsid);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsBackplane();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnected(out uint pOidBus);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetBus([MarshalAsAttribute(UnmanagedType.Interface)] out IRSTopologyBus ppIBus);
        
        /// <summary>
        /// SetAddress, GetAddress and IsValidAddress all take the address as a wide-character
        /// string.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetAddress([In()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string pwszAddress);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetAddress([Out()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string pwszAddress, [In()] uint len);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsValidAddress([In()] [MarshalAsAttribute(UnmanagedType.LPWStr)] string pwszAddress);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetCompatibleBusList([MarshalAsAttribute(UnmanagedType.Interface)] out IEnumGUID ppenum);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsCompatible([In()] ref Guid clsid, [In()] [MarshalAsAttribute(UnmanagedType.Interface)] ITopologyBus pBus);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void _ITopologyPort.IsConnected(out uint pOidBus);
        
        /// <summary>
        /// SetState and SetBusState take the same arguments: which bits to set, the new
        /// RSPortState, and an int flag for sendNotify. SendStateNotify takes no arguments.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetState([In()] [ComAliasNameAttribute("TelnoRa._RSPortBits")] _RSPortBits setbits, [In()] [ComAliasNameAttribute("TelnoRa.RSPortState")] RSPortState State, [In()] int sendNotify);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetBusState([In()] [ComAliasNameAttribute("TelnoRa._RSPortBits")] _RSPortBits setbits, [In()] [ComAliasNameAttribute("TelnoRa.RSPortState")] RSPortState State, [In()] int sendNotify);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetState([ComAliasNameAttribute("TelnoRa.RSPortState")] out RSPortState State);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SendStateNotify();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetMismatchInfo([In()] ref Guid otherDevice);
        
        /// <summary>
        /// key and length follow the same buffer rule as Found: pass the first element of an array
        /// at least length bytes long.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetDeviceKey([In()] [ComAliasNameAttribute("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In()] ref byte key, [In()] uint length);
    }
}

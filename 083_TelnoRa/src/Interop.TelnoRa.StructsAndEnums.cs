/*
 * Declares COM interop types for a topology of devices, ports and buses: one creatable port class,
 * two IUnknown-based interfaces, and the structs and enums their methods exchange with native
 * code. Every method on RSTopologyShortcutPortClass is an extern InternalCall stub, so the runtime
 * forwards each call to the underlying COM object instead of running managed code. The structs
 * mirror native memory layouts through StructLayout Pack values and MarshalAs fixed-size arrays,
 * so field order, field types and packing fix each byte offset. Several enums are bit sets whose
 * combined members are ORs of smaller members, and _RSPortState packs three separate sub-states
 * into one integer.
 */
namespace TelnoRa
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;

    /// <summary>
    /// RSTopologyShortcutPortClass
    /// </summary>
    [TypeLibType((short)0x12)]
    [Guid("6F46427A-AA5F-11D2-9067-00C04FA363C1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class RSTopologyShortcutPortClass : ITopologyPort, RSTopologyShortcutPort, IRSTopologyPort, _ITopologyPort
    {
        /// <summary>
        /// The class is ComImport with ClassInterfaceType.None, so constructing it with new asks
        /// COM to create the object registered under its Guid. TypeLibType 0x12 combines the
        /// FCanCreate (2) and FHidden (0x10) flags. This IsConnected overload returns its result
        /// directly, while the void overload further down hands its result back through an out
        /// parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)]
        public virtual extern uint IsConnected();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)]
        public virtual extern bool IsA([In, ComAliasName("TelnoRa.RSPortSet")] RSPortSet value);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetDevice([MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice);

        /// <summary>
        /// The marshaler gives native code a buffer sized from the StringBuilder's capacity, so set
        /// that capacity to at least length characters before calling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLabel([MarshalAs(UnmanagedType.LPWStr), Out] System.Text.StringBuilder pLabel, [In] uint length);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetID(out tagPortID pPortID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetType(out Guid pClassID, [MarshalAs(UnmanagedType.LPWStr), Out] string pwszType, [In] uint len);

        /// <summary>
        /// There is no PreserveSig, so a failing HRESULT arrives as a COMException and any success
        /// code returns normally. This check and the other void Is... methods therefore report only
        /// by throwing or not throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsType([In] ref Guid clsid);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsBackplane();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnected(out uint pOidBus);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBus([MarshalAs(UnmanagedType.Interface)] out IRSTopologyBus ppIBus);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetAddress([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAddress([MarshalAs(UnmanagedType.LPWStr), Out] string pwszAddress, [In] uint len);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsValidAddress([MarshalAs(UnmanagedType.LPWStr), In] string pwszAddress);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetCompatibleBusList([MarshalAs(UnmanagedType.Interface)] out IEnumGUID ppenum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsCompatible([In] ref Guid clsid, [In, MarshalAs(UnmanagedType.Interface)] ITopologyBus pBus);

        /// <summary>
        /// Explicit implementation: a call made through an _ITopologyPort reference binds to this
        /// slot, while the same name called on the class resolves to the public overloads.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void _ITopologyPort.IsConnected(out uint pOidBus);

        /// <summary>
        /// setbits is an _RSPortBits mask, for example 3 for Status plus Found. sendNotify is a
        /// plain int rather than a bool, so pass 0 or a nonzero value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetState([In, ComAliasName("TelnoRa._RSPortBits")] _RSPortBits setbits, [In, ComAliasName("TelnoRa.RSPortState")] RSPortState State, [In] int sendNotify);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetBusState([In, ComAliasName("TelnoRa._RSPortBits")] _RSPortBits setbits, [In, ComAliasName("TelnoRa.RSPortState")] RSPortState State, [In] int sendNotify);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetState([ComAliasName("TelnoRa.RSPortState")] out RSPortState State);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SendStateNotify();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMismatchInfo([In] ref Guid otherDevice);

        /// <summary>
        /// key is passed by reference to a single byte, so the native side receives that byte's
        /// address with length alongside it. To pass a multi-byte key, pass a reference to the
        /// first element of an array that holds at least length bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDeviceKey([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length);
    }

    /// <summary>
    /// _BYTE_BLOB
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    [ComConversionLoss]
    public struct _BYTE_BLOB
    {
        /// <summary>
        /// ComConversionLoss marks that the native type could not be fully expressed. abData is a
        /// raw pointer, so the marshaler copies nothing behind it, and whoever allocates that block
        /// must also free it.
        /// </summary>
        public uint clSize;
        [ComConversionLoss]
        public IntPtr abData;
    }

    /// <summary>
    /// _COAUTHIDENTITY
    /// </summary>
    [ComConversionLoss, StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct _COAUTHIDENTITY
    {
        /// <summary>
        /// User, Domain and Password are each a raw pointer paired with its own length field. The
        /// caller allocates the text, stores its length beside it and releases the memory after
        /// use; flags is carried as a plain uint.
        /// </summary>
        [ComConversionLoss]
        public IntPtr User;
        public uint UserLength;
        [ComConversionLoss]
        public IntPtr Domain;
        public uint DomainLength;
        [ComConversionLoss]
        public IntPtr Password;
        public uint PasswordLength;
        public uint flags;
    }

    /// <summary>
    /// _COAUTHINFO
    /// </summary>
    [ComConversionLoss, StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct _COAUTHINFO
    {
        public uint dwAuthnSvc;
        public uint dwAuthzSvc;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwszServerPrincName;
        public uint dwAuthnLevel;
        public uint dwImpersonationLevel;
        /// <summary>
        /// pwszServerPrincName above is marshaled as an LPWStr copy made for the call.
        /// pAuthIdentityData stays an IntPtr: the caller writes any nested structure into allocated
        /// memory, for example with Marshal.StructureToPtr, stores the address here and frees it
        /// afterwards.
        /// </summary>
        [ComConversionLoss]
        public IntPtr pAuthIdentityData;
        public uint dwCapabilities;
    }

    /// <summary>
    /// _COSERVERINFO
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4), ComConversionLoss]
    public struct _COSERVERINFO
    {
        public uint dwReserved1;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwszName;
        /// <summary>
        /// pAuthInfo is an unmanaged pointer, so any structure it refers to must already sit in
        /// allocated memory before its address is stored.
        /// </summary>
        [ComConversionLoss]
        public IntPtr pAuthInfo;
        public uint dwReserved2;
    }

    /// <summary>
    /// _FILETIME
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct _FILETIME
    {
        /// <summary>
        /// The two halves form one 64-bit value as ((ulong)dwHighDateTime &lt;&lt; 32) |
        /// dwLowDateTime. For example, high 1 and low 0 give 4294967296, and
        /// DateTime.FromFileTimeUtc accepts the combined value as a long.
        /// </summary>
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }

    /// <summary>
    /// _ITopologyPort
    /// </summary>
    [ComImport]
    [Guid("41214580-8774-11D0-B77F-F87205C10000"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType((short)0x10)]
    public interface _ITopologyPort
    {
        /// <summary>
        /// The interface derives only from IUnknown, so calls go through native vtable slots in
        /// declaration order. Reordering, inserting or removing a method here would send every
        /// later call to the wrong native function.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsCompatible([In] ref Guid clsid, [In, MarshalAs(UnmanagedType.Interface)] ITopologyBus pBus);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsConnected(out uint pOidBus);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetState([In, ComAliasName("TelnoRa._RSPortBits")] _RSPortBits setbits, [In, ComAliasName("TelnoRa.RSPortState")] RSPortState State, [In] int sendNotify);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetBusState([In, ComAliasName("TelnoRa._RSPortBits")] _RSPortBits setbits, [In, ComAliasName("TelnoRa.RSPortState")] RSPortState State, [In] int sendNotify);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetState([ComAliasName("TelnoRa.RSPortState")] out RSPortState State);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendStateNotify();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMismatchInfo([In] ref Guid otherDevice);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDeviceKey([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length);
    }

    /// <summary>
    /// _ITopologyUnknownDevice
    /// </summary>
    [ComImport]
    [Guid("5611CA06-8B33-11D0-AD55-00C04FD915B9"), TypeLibType((short)0x10), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _ITopologyUnknownDevice
    {
        /// <summary>
        /// typeName is marshaled as a BSTR allocated for the duration of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StandInFor([MarshalAs(UnmanagedType.BStr), In] string typeName);
    }

    /// <summary>
    /// _LARGE_INTEGER
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct _LARGE_INTEGER
    {
        /// <summary>
        /// QuadPart holds the whole signed 64-bit value, and Pack = 8 lets it keep its natural
        /// 8-byte alignment.
        /// </summary>
        public long QuadPart;
    }

    /// <summary>
    /// _RSConnectFlags
    /// </summary>
    public enum _RSConnectFlags
    {
        /// <summary>
        /// Connect options use the low bits 0x1 to 0x10 and disconnect options start at 0x10000, so
        /// the two groups never overlap. rsConnectDefault and rsDisconnectDefault are both 0, so a
        /// zero value could be either name.
        /// </summary>
        rsConnectDefault = 0,
        rsConnectPromptIfAmbiguousPort = 1,
        rsConnectFailIfAmbiguousPort = 2,
        rsConnectFailIfUnknownDevice = 4,
        rsConnectDontAutoCreatePort = 8,
        rsConnectForcePort = 0x10,
        rsDisconnectDefault = 0,
        rsDisconnectAndRemove = 0x10000,
        rsDisconnectAndRemoveChassis = 0x20000
    }

    /// <summary>
    /// _RSConnectionFlags
    /// </summary>
    public enum _RSConnectionFlags
    {
        /// <summary>
        /// rsConnectionCacheResults is -2147483648, that is 0x80000000, the int's sign bit, so it
        /// can be ORed with the other members. Any plus CacheResults, for example, gives
        /// -2147483647.
        /// </summary>
        rsConnectionAny = 1,
        rsConnectionThisWorkstation = 2,
        rsConnectionCacheResults = -2147483648
    }

    /// <summary>
    /// _RSDeviceKeyType
    /// </summary>
    [TypeLibType((short)0x10)]
    public enum _RSDeviceKeyType
    {
        /// <summary>
        /// Values 0 to 6 are consecutive codes. rsDeviceKeyConnectingPort (0x100) and
        /// rsDeviceKeyConnectingPortObsolete (0x10000000) are single bits outside that range, so
        /// neither equals any of those codes.
        /// </summary>
        rsDeviceKeyDefault = 0,
        rsDeviceKeyPCCC = 1,
        rsDeviceKeyASA = 2,
        rsDeviceKeyCLSID = 3,
        rsDeviceKeyASAWithSerialNumber = 4,
        rsDeviceKeyUnknown = 5,
        rsDeviceKeyDeviceNet = 6,
        rsDeviceKeyConnectingPort = 0x100,
        rsDeviceKeyConnectingPortObsolete = 0x10000000
    }

    /// <summary>
    /// _RSONLINEDEVICENOTIFY
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct _RSONLINEDEVICENOTIFY
    {
        /// <summary>
        /// address uses UnmanagedType.Struct, which maps an object to a VARIANT, so it can carry
        /// any VARIANT-compatible value. The two string fields travel as LPWStr pointers.
        /// </summary>
        public Guid portclass;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string portName;
        public Guid busclass;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string busname;
        [MarshalAs(UnmanagedType.Struct)]
        public object address;
    }

    /// <summary>
    /// _RSObjectPathFlags
    /// </summary>
    public enum _RSObjectPathFlags
    {
        rsPathDefault = 0,
        rsPathDontCalculate = 1
    }

    /// <summary>
    /// _RSPortBits
    /// </summary>
    public enum _RSPortBits
    {
        /// <summary>
        /// The members are combinations of three bits: Status 1, Found 2 and Match 4. For example,
        /// StatusAndMatch is 1 | 4 = 5 and All is 7.
        /// </summary>
        _rsPortBits_None = 0,
        _rsPortBits_Status = 1,
        _rsPortBits_Found = 2,
        _rsPortBits_StatusAndFound = 3,
        _rsPortBits_Match = 4,
        _rsPortBits_StatusAndMatch = 5,
        _rsPortBits_FoundAndMatch = 6,
        _rsPortBits_All = 7
    }

    /// <summary>
    /// _RSPortSet
    /// </summary>
    public enum _RSPortSet
    {
        /// <summary>
        /// Each set is a single bit, so sets combine with OR. rsPortSetAll is 0xff, which covers
        /// the four named bits (0x0f) and the four bits above them.
        /// </summary>
        rsPortSetBackplane = 1,
        rsPortSetNetwork = 2,
        rsPortSetPhysical = 4,
        rsPortSetNonphysical = 8,
        rsPortSetAll = 0xff
    }

    /// <summary>
    /// _RSPortState
    /// </summary>
    public enum _RSPortState
    {
        /// <summary>
        /// The value packs three fields. The low nibble holds Unconnected 0, Offline 1, Pending 2
        /// or Browsing 3; 0x10 or 0x20 marks Found or NotFound; 0x100 or 0x200 marks Match or
        /// Mismatch. For example, rsPortState_OfflineFoundMatch is 0x111 = 1 | 0x10 | 0x100, and
        /// rsPortState_PendingFoundMismatch, written as 530, is 0x212 = 2 | 0x10 | 0x200. Several
        /// names share 0, so the value 0 cannot be mapped back to a single name.
        /// </summary>
        rsPortStateUnconnected = 0,
        rsPortStateOffline = 1,
        rsPortStatePending = 2,
        rsPortStateBrowsing = 3,
        rsPortStateUnfound = 0,
        rsPortStateFound = 0x10,
        rsPortStateNotFound = 0x20,
        rsPortStateUnmatched = 0,
        rsPortStateMatch = 0x100,
        rsPortStateMismatch = 0x200,
        rsPortState_Unconnected = 0,
        rsPortState_Offline = 1,
        rsPortState_Pending = 2,
        rsPortState_BrowseUnfound = 3,
        rsPortState_OfflineFoundNew = 0x11,
        rsPortState_PendingFoundNew = 0x12,
        rsPortState_BrowseFoundNew = 0x13,
        rsPortState_OfflineNotFound = 0x21,
        rsPortState_PendingNotFound = 0x22,
        rsPortState_BrowseNotFound = 0x23,
        rsPortState_OfflineFoundMatch = 0x111,
        rsPortState_PendingFoundMatch = 0x112,
        rsPortState_BrowseFoundMatch = 0x113,
        rsPortState_OfflineFoundMismatch = 0x211,
        rsPortState_PendingFoundMismatch = 530,
        rsPortState_BrowseFoundMismatch = 0x213
    }

    /// <summary>
    /// _RSTOPOLOGY_ASAKEY
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct _RSTOPOLOGY_ASAKEY
    {
        /// <summary>
        /// With Pack = 2 the three ushorts take bytes 0 to 5 and the two-byte revision follows at
        /// 6, making 8 bytes in all.
        /// </summary>
        public ushort vendorID;
        public ushort productType;
        public ushort productCode;
        public __MIDL___MIDL_itf_TelnoRa_0000_0000_0001 revision;
    }

    /// <summary>
    /// _RSTOPOLOGY_ASAKEY3
    /// </summary>
    [TypeLibType((short)0x10), StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct _RSTOPOLOGY_ASAKEY3
    {
        /// <summary>
        /// With Pack = 4 the offsets are vendorID 0, productType 2, productCode 4, revision 6,
        /// serialnum 8, name_len 12 and Name 13. The fields span 45 bytes, padded to 48.
        /// </summary>
        public ushort vendorID;
        public ushort productType;
        public ushort productCode;
        public __MIDL___MIDL_itf_TelnoRa_0000_0000_0003 revision;
        public uint serialnum;
        public byte name_len;

        /// <summary>
        /// Name should be a 32-element array when marshaled to native memory, because the layout
        /// reserves exactly 0x20 bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] Name;
    }

    /// <summary>
    /// _RSTOPOLOGY_ASAKEYSTRINGS
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct _RSTOPOLOGY_ASAKEYSTRINGS
    {
        /// <summary>
        /// Unlike the numeric ASA keys, each field here is a pointer to a separately marshaled wide
        /// string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string vendorID;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string productType;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string productCode;
    }

    /// <summary>
    /// _RSTOPOLOGY_PATHPART
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct _RSTOPOLOGY_PATHPART
    {
        /// <summary>
        /// The object fields marshal as IUnknown, so they accept any COM object; reading one as a
        /// specific interface takes a cast. address is a VARIANT, as in _RSONLINEDEVICENOTIFY.
        /// </summary>
        [MarshalAs(UnmanagedType.IUnknown)]
        public object pIncomingBus;
        [MarshalAs(UnmanagedType.Struct)]
        public object address;
        [MarshalAs(UnmanagedType.IUnknown)]
        public object pIncomingPort;
        [MarshalAs(UnmanagedType.IUnknown)]
        public object pDevice;
        [MarshalAs(UnmanagedType.IUnknown)]
        public object pOutgoingPort;
    }

    /// <summary>
    /// _RSTOPOLOGY_PORTKEY
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct _RSTOPOLOGY_PORTKEY
    {
        /// <summary>
        /// The offsets are portType 0, portNumber 2, nodeAddress 4, minNodeNumber 8, maxNodeNumber
        /// 10 and portName 12. portName takes 0x40 ushorts, which is 128 bytes, so the struct is
        /// 140 bytes, and the array should be allocated with 64 elements.
        /// </summary>
        public short portType;
        public short portNumber;
        public int nodeAddress;
        public short minNodeNumber;
        public short maxNodeNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x40)]
        public ushort[] portName;
    }

    /// <summary>
    /// _TelnoRaSaveFlags
    /// </summary>
    public enum _TelnoRaSaveFlags
    {
        /// <summary>
        /// telnoRaSaveDefault is 0x2c = 0x20 | 0x08 | 0x04. It sets Recursive, ChangeMismatches and
        /// UnpublishMissing, and leaves DontBotherUser, DisconnectMissing and IgnoreExtra clear.
        /// </summary>
        telnoRaSaveDontBotherUser = 1,
        telnoRaSaveDisconnectMissing = 2,
        telnoRaSaveUnpublishMissing = 4,
        telnoRaSaveChangeMismatches = 8,
        telnoRaSaveIgnoreExtra = 0x10,
        telnoRaSaveRecursive = 0x20,
        telnoRaSaveDefault = 0x2c
    }

    /// <summary>
    /// _RemotableHandle
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct _RemotableHandle
    {
        /// <summary>
        /// fContext takes bytes 0 to 3 and the four-byte union u follows at offset 4, giving 8
        /// bytes.
        /// </summary>
        public int fContext;
        public __MIDL_IWinTypes_0009 u;
    }

    /// <summary>
    /// _ULARGE_INTEGER
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct _ULARGE_INTEGER
    {
        public ulong QuadPart;
    }

    /// <summary>
    /// __MIDL_IWinTypes_0009
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 4)]
    public struct __MIDL_IWinTypes_0009
    {
        /// <summary>
        /// Both fields share offset 0, so this is a union: writing hInproc overwrites hRemote, and
        /// the struct is 4 bytes.
        /// </summary>
        [FieldOffset(0)]
        public int hInproc;
        [FieldOffset(0)]
        public int hRemote;
    }

    /// <summary>
    /// __MIDL__ITopologyPort_0001
    /// </summary>
    public enum __MIDL__ITopologyPort_0001
    {
        /// <summary>
        /// This enum has the same names and numbers as _RSPortBits but is a separate type. Moving a
        /// value between the two needs an explicit cast, which leaves the number unchanged.
        /// </summary>
        _rsPortBits_None = 0,
        _rsPortBits_Status = 1,
        _rsPortBits_Found = 2,
        _rsPortBits_StatusAndFound = 3,
        _rsPortBits_Match = 4,
        _rsPortBits_StatusAndMatch = 5,
        _rsPortBits_FoundAndMatch = 6,
        _rsPortBits_All = 7
    }

    /// <summary>
    /// __MIDL___MIDL_itf_TelnoRa_0000_0000_0001
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct __MIDL___MIDL_itf_TelnoRa_0000_0000_0001
    {
        /// <summary>
        /// With Pack = 1, major and minor occupy two consecutive bytes, which is why revision takes
        /// exactly two bytes in _RSTOPOLOGY_ASAKEY.
        /// </summary>
        public byte major;
        public byte minor;
    }

    /// <summary>
    /// __MIDL___MIDL_itf_TelnoRa_0000_0000_0003
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct __MIDL___MIDL_itf_TelnoRa_0000_0000_0003
    {
        /// <summary>
        /// The layout matches the 0001 revision struct, but as a distinct type it can't be assigned
        /// to or from that one without copying the fields.
        /// </summary>
        public byte major;
        public byte minor;
    }

    /// <summary>
    /// _userHENHMETAFILE
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct _userHENHMETAFILE
    {
        public int fContext;
        public __MIDL_IWinTypes_0006 u;
    }

    /// <summary>
    /// tagLOGBRUSH
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct tagLOGBRUSH
    {
        /// <summary>
        /// All three fields are 4 bytes wide, so the struct is 12 bytes, and lbColor is carried as
        /// a raw uint.
        /// </summary>
        public uint lbStyle;
        public uint lbColor;
        public int lbHatch;
    }

    /// <summary>
    /// tagPortID
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct tagPortID
    {
        /// <summary>
        /// oidDevice sits at 0 and szPortLabel's 0x18 ushorts (48 bytes) start at 4, so the struct
        /// is 52 bytes. GetID fills it through its out parameter, and the array should hold 24
        /// elements when marshaled the other way.
        /// </summary>
        public uint oidDevice;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x18)]
        public ushort[] szPortLabel;
    }

    /// <summary>
    /// tagRSTOPOLOGY_PORTINFO
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct tagRSTOPOLOGY_PORTINFO
    {
        /// <summary>
        /// m_bHasRegion is an int, not a bool. m_clsid starts at byte 4 and m_wszLabel at byte 20;
        /// the label's 0x19 (25) ushorts end at byte 70, so m_region begins after any padding its
        /// own alignment requires.
        /// </summary>
        public int m_bHasRegion;
        public Guid m_clsid;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x19)]
        public ushort[] m_wszLabel;
        public tagRECT m_region;
    }

    /// <summary>
    /// tagSIZE
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct tagSIZE
    {
        public int cx;
        public int cy;
    }
}

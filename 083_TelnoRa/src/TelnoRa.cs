/*
 * Declares managed views of COM interfaces so .NET code can call native topology, online-browsing
 * and persistence objects through runtime callable wrappers. Each ComImport interface is tied to
 * its native counterpart by its Guid attribute. Its methods become vtable slots in declaration
 * order, so the position of a method, not its name, decides which native function a call reaches.
 * Derived interfaces redeclare every inherited member with new ahead of their own, because the
 * interop layer does not place a base interface's methods into a derived ComImport interface's
 * vtable. Methods declared void have a failing HRESULT turned into an exception.
 */
namespace TelnoRa
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsIUnknown means calls go through the vtable only, with no IDispatch, so the four
    /// methods must stay in this order.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [Guid("EEA64C84-18D1-11D1-AD81-00C04FD915B9")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOnlineDeviceNotify
    {
        void BrowseStarted();
        void BrowseEnded();
        /// <summary>
        /// finderinfo and iid are passed by reference as inputs only. ppbus is a bare pointer the
        /// implementer writes back, so no wrapper is created for it and its reference counting is
        /// left to the code that uses it.
        /// </summary>
        void Found([In] ref _RSONLINEDEVICENOTIFY finderinfo, [In] ref System.Guid iid, out nint ppbus);
        /// <summary>
        /// pwszLabel arrives as a null-terminated UTF-16 string and is copied into a managed string
        /// for the call.
        /// </summary>
        void NotFound([In, MarshalAs(UnmanagedType.LPWStr)] string pwszLabel);
    }

    /// <summary>
    /// Each delegate repeats the parameter list and marshalling attributes of the matching
    /// IOnlineDeviceNotify method, so a handler keeps the same in, ref and out behaviour as the
    /// interface method.
    /// </summary>
    [ComVisible(false)]
    public delegate void IOnlineDeviceNotify_BrowseStartedEventHandler();

    [ComVisible(false)]
    public delegate void IOnlineDeviceNotify_BrowseEndedEventHandler();

    [ComVisible(false)]
    public delegate void IOnlineDeviceNotify_FoundEventHandler([In] ref _RSONLINEDEVICENOTIFY finderinfo, [In] ref System.Guid iid, out nint ppbus);

    [ComVisible(false)]
    public delegate void IOnlineDeviceNotify_NotFoundEventHandler([In, MarshalAs(UnmanagedType.LPWStr)] string pwszLabel);
    
    /// <summary>
    /// With no InterfaceType attribute the runtime treats this interface as dual, so the DispId
    /// values are the dispatch identifiers used when the methods are called late-bound.
    /// </summary>
    [Guid("FC357A88-0A98-11D1-AD78-00C04FD915B9")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IOnlineEnumerator
    {
        /// <summary>
        /// path is marshalled as a plain IUnknown pointer, so any COM-visible object can be passed
        /// here.
        /// </summary>
        [DispId(1)]
        void Start([In, MarshalAs(UnmanagedType.IUnknown)] object path);
        [DispId(2)]
        void Stop();
    }
    
    /// <summary>
    /// The slot order is IPersist's GetClassID, then IsDirty, Load, Save and GetSizeMax. Reordering
    /// these lines would send calls to the wrong native function.
    /// </summary>
    [Guid("00000109-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPersistStream : IPersist
    {
        new void GetClassID(out System.Guid pClassID);
        /// <summary>
        /// The HRESULT is the only result here: a failure code raises a COMException, and any
        /// success code returns normally.
        /// </summary>
        void IsDirty();
        void Load([In, MarshalAs(UnmanagedType.Interface)] IStream pstm);
        /// <summary>
        /// fClearDirty is a C BOOL carried as an int, where nonzero means true and zero means
        /// false.
        /// </summary>
        void Save([In, MarshalAs(UnmanagedType.Interface)] IStream pstm, [In] int fClearDirty);
        void GetSizeMax(out _ULARGE_INTEGER pcbSize);
    }

    /// <summary>
    /// All five IPersistStream members are redeclared before the moniker's own methods, so
    /// RemoteBindToObject lands in the slot right after GetSizeMax.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000000F-0000-0000-C000-000000000046")]
    [ComImport]
    public interface IMoniker : IPersistStream
    {
        new void GetClassID(out System.Guid pClassID);
        new void IsDirty();
        new void Load([In, MarshalAs(UnmanagedType.Interface)] IStream pstm);
        new void Save([In, MarshalAs(UnmanagedType.Interface)] IStream pstm, [In] int fClearDirty);
        new void GetSizeMax(out _ULARGE_INTEGER pcbSize);
        /// <summary>
        /// Both bind methods hand back the object as a managed wrapper over IUnknown. The caller
        /// casts it to the interface it named in riidResult or riid.
        /// </summary>
        void RemoteBindToObject([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, [In] ref System.Guid riidResult, [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppvResult);
        void RemoteBindToStorage([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, [In] ref System.Guid riid, [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppvObj);
        /// <summary>
        /// ppmkToLeft is both in and out, so the variable the caller passes may refer to a
        /// different moniker after the call.
        /// </summary>
        void Reduce([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In] uint dwReduceHowFar, [In, Out, MarshalAs(UnmanagedType.Interface)] ref IMoniker ppmkToLeft, [Out, MarshalAs(UnmanagedType.Interface)] out IMoniker ppmkReduced);
        void ComposeWith([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkRight, [In] int fOnlyIfNotGeneric, [Out, MarshalAs(UnmanagedType.Interface)] out IMoniker ppmkComposite);
        void Enum([In] int fForward, [Out, MarshalAs(UnmanagedType.Interface)] out IEnumMoniker ppenumMoniker);
        void IsEqual([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkOtherMoniker);
        void Hash(out uint pdwHash);
        void IsRunning([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkNewlyRunning);
        void GetTimeOfLastChange([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, out _FILETIME pfiletime);
        void Inverse([Out, MarshalAs(UnmanagedType.Interface)] out IMoniker ppmk);
        void CommonPrefixWith([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkOther, [Out, MarshalAs(UnmanagedType.Interface)] out IMoniker ppmkPrefix);
        void RelativePathTo([In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkOther, [Out, MarshalAs(UnmanagedType.Interface)] out IMoniker ppmkRelPath);
        void GetDisplayName([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, [Out, MarshalAs(UnmanagedType.LPWStr)] out string ppszDisplayName);
        /// <summary>
        /// pchEaten receives the number of characters of pszDisplayName consumed while building
        /// ppmkOut.
        /// </summary>
        void ParseDisplayName([In, MarshalAs(UnmanagedType.Interface)] IBindCtx pbc, [In, MarshalAs(UnmanagedType.Interface)] IMoniker pmkToLeft, [In, MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, out uint pchEaten, [Out, MarshalAs(UnmanagedType.Interface)] out IMoniker ppmkOut);
        void IsSystemMoniker(out uint pdwMksys);
    }
    
    /// <summary>
    /// GetClassID fills the first slot after IUnknown, and IPersistStream and IMoniker each
    /// redeclare it first to keep that slot.
    /// </summary>
    [Guid("0000010C-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPersist
    {
        void GetClassID(out System.Guid pClassID);
    }

    [System.Runtime.InteropServices.ComConversionLoss]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C540DA00-FC3D-11CF-AC16-A07C03C10E27")]
    [ComImport]
    public interface IRSEnumTopologyPath
    {
        /// <summary>
        /// array is a bare pointer passed unchanged, so the caller must supply a block large enough
        /// for Count entries; pActual receives how many entries were actually written.
        /// </summary>
        void Next([System.Runtime.InteropServices.In] uint Count, [System.Runtime.InteropServices.Out] IntPtr array, out uint pActual);
        void Skip([System.Runtime.InteropServices.In] uint Count);
        void Reset();
        void Clone([System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] out IRSEnumTopologyPath ppIEnumPath);
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DCEAD8E2-2E7A-11CF-B4B5-C46F03C10000")]
    [ComImport]
    public interface IRSTopologyBus : IRSTopologyObject
    {
        new void GetClassID(out System.Guid pClsId);
        /// <summary>
        /// ppIClassUnknown comes back as a raw interface pointer, not a wrapper. By COM convention
        /// the caller owns that reference and releases it, for example with Marshal.Release.
        /// </summary>
        new void GetClass([System.Runtime.InteropServices.In] ref System.Guid iid, out IntPtr ppIClassUnknown);
        /// <summary>
        /// The string builder is an out buffer of Count characters that receives the name.
        /// </summary>
        new void GetName([System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [System.Runtime.InteropServices.In] uint Count);
        new void GetObjectID(out System.Guid pobjectid);
        new void GetOID(out uint pOID);
        /// <summary>
        /// The path is the return value rather than an out parameter, so a failing HRESULT throws
        /// before any path is returned.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        new RSTopologyPath GetPath([System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        new void SetPath([System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(UnmanagedType.IUnknown)] object path);
        new void IsConnected([System.Runtime.InteropServices.In] uint dwFlags);
        new void IsConnectedTo([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(UnmanagedType.IUnknown)] object other, [System.Runtime.InteropServices.In] uint depth, [System.Runtime.InteropServices.In] uint dwFlags);
        /// <summary>
        /// [Out] on an IntPtr passed by value gives the native side only the address. Any result
        /// must be written into memory the caller already provided at that address.
        /// </summary>
        new void GetMetafile([System.Runtime.InteropServices.Out, System.Runtime.InteropServices.ComAliasName("TelnoRa.wireHENHMETAFILE")] IntPtr phMetafile);
        new void GetMetafileSize(out tagSIZE pSize);
        new void GetPortCount(out uint pdwCount);
        /// <summary>
        /// Like ppIClassUnknown, ppPortList is a raw pointer for iid that the caller must release
        /// itself.
        /// </summary>
        new void GetPortList([System.Runtime.InteropServices.In] ref System.Guid iid, out IntPtr ppPortList);
        new void AreAddressesEqual([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);
    }

    /// <summary>
    /// The inherited block must keep exactly the same order as in IRSTopologyBus, with the
    /// slot-addressed chassis methods following it.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [Guid("DCEAD8E4-2E7A-11CF-B4B5-C46F03C10000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IRSTopologyChassis : IRSTopologyBus
    {
        new void GetClassID(out System.Guid pClsId);
        new void GetClass([System.Runtime.InteropServices.In] ref System.Guid iid, out IntPtr ppIClassUnknown);
        new void GetName([System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [System.Runtime.InteropServices.In] uint Count);
        new void GetObjectID(out System.Guid pobjectid);
        new void GetOID(out uint pOID);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        new RSTopologyPath GetPath([System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);
        new void SetPath([System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(UnmanagedType.IUnknown)] object path);
        new void IsConnected([System.Runtime.InteropServices.In] uint dwFlags);
        new void IsConnectedTo([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(UnmanagedType.IUnknown)] object other, [System.Runtime.InteropServices.In] uint depth, [System.Runtime.InteropServices.In] uint dwFlags);
        new void GetMetafile([System.Runtime.InteropServices.Out, System.Runtime.InteropServices.ComAliasName("TelnoRa.wireHENHMETAFILE")] IntPtr phMetafile);
        new void GetMetafileSize(out tagSIZE pSize);
        new void GetPortCount(out uint pdwCount);
        new void GetPortList([System.Runtime.InteropServices.In] ref System.Guid iid, out IntPtr ppPortList);
        new void AreAddressesEqual([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);
        /// <summary>
        /// Slots are named with a 16-bit number, so this signature can address slots 0 to 65535.
        /// </summary>
        void ConnectDevice([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pDevice, [In] ushort wSlot);
        void DisconnectDevice([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pDevice, [In] ushort wSlot);
        /// <summary>
        /// There is no out value, so availability is signalled only through the HRESULT.
        /// </summary>
        void IsSlotAvailable([In] ushort wSlot);
        /// <summary>
        /// pDeviceId is passed as a 32-bit value, and pwSlot receives a 16-bit slot number.
        /// </summary>
        void LocateDevice([In] uint pDeviceId, out ushort pwSlot);
        /// <summary>
        /// The check itself reports through the HRESULT, while pwHintSlot is a separate slot number
        /// returned beside it.
        /// </summary>
        void CanConnectDevice([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pDevice, [In] ushort wSlot, out ushort pwHintSlot);
        void GetSlotCount(out ushort wCount);
        void GetSlotRegion([In] ushort wSlot, out tagRECT pRegion);
        /// <summary>
        /// bSearch is a C BOOL passed as an int. ppIDevice arrives as a managed wrapper, whereas
        /// GetDeviceList below returns a raw pointer.
        /// </summary>
        void GetDeviceAtSlot([In] ushort wSlot, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppIDevice, [In] int bSearch);
        /// <summary>
        /// ppDeviceList is a raw interface pointer for iid, and by COM convention the caller
        /// releases it.
        /// </summary>
        void GetDeviceList([In] ref System.Guid iid, out IntPtr ppDeviceList);
    }

    /// <summary>
    /// This interface neither redeclares nor inherits other interfaces, so its slots start right
    /// after IUnknown.
    /// </summary>
    [Guid("B52FD7E0-8C69-11CF-B4BA-C46F03C10000")]
    [System.Runtime.InteropServices.ComConversionLoss]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IRSTopologyClass
    {
        void GetObjectCategory(out System.Guid pCategory);
        /// <summary>
        /// As with GetMetafile, this pointer is passed by value, so any result is written into
        /// memory at that address.
        /// </summary>
        void GetDefaultMetafile([Out, ComAliasName("TelnoRa.wireHENHMETAFILE")] IntPtr pMetafile);
        void GetDefaultMetafileSize(out tagSIZE pSize);
        void GetDefaultModuleWidth(out uint pWidth);
        void GetPermanentPortCount(out ushort wCount);
        void GetPermanentPortList(out tagRSTOPOLOGY_PORTINFO pPortInfo);
        /// <summary>
        /// DynamicPorts, IsAlphaVersion and IsPointToPoint return nothing, so each answer is
        /// carried only in the HRESULT.
        /// </summary>
        void DynamicPorts();
        void GetMaxPorts(out uint pdwMaxPorts);
        /// <summary>
        /// ppIEnumUnknown is returned raw, like the other IntPtr interface outputs, and must be
        /// released by the caller.
        /// </summary>
        void GetSupportedPortCategories([In] ref System.Guid iid, out IntPtr ppIEnumUnknown);
        void GetASAKey(out _RSTOPOLOGY_ASAKEY pASAKey);
        void IsAlphaVersion();
        void IsPointToPoint();
        /// <summary>
        /// The first four outputs are marshalled as values. ppStyleArray is a bare pointer passed
        /// by value, so anything it receives is written through memory the caller supplies.
        /// </summary>
        void GetLineAttributes(out uint pdwPenStyle, out uint pdwWidth, out tagLOGBRUSH pBrush, out uint pdwStyleCount, [Out] IntPtr ppStyleArray);
        /// <summary>
        /// [In] ref passes the GUID's address without copying any change back to the caller.
        /// </summary>
        void CompatiblePortType([In] ref System.Guid clsidPort);
        void GetStringProperty([In, MarshalAs(UnmanagedType.LPWStr)] string key, [In] uint length, out ushort buffer);
    }
}

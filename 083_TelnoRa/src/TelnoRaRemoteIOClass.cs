/*
 * Binds managed callers to a COM coclass. Creating an instance activates the COM object registered
 * under the class's GUID. Every member is an extern stub, and the runtime marshals each call to
 * the matching interface slot on that object. Many operations appear twice: once as public virtual
 * methods and again as explicit implementations for ITopologyBus, ITopologyObject and
 * _ITopologyBus, because each COM interface has its own vtable slots. Arguments cross as VARIANTs,
 * BSTRs, UTF-16 pointers or interface pointers, as each parameter's MarshalAs attribute says, and
 * a failing HRESULT reaches the caller as a COMException. The class has no fields, so no state is
 * kept on the managed side.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace TelnoRa
{
    /// <summary>
    /// ComImport with Guid makes new TelnoRaRemoteIOClass() create the COM object by that class
    /// identifier instead of running a managed constructor. ClassInterfaceType.None means no class
    /// interface is generated, so callers see only the listed interfaces. The ComSourceInterfaces
    /// string is a null-separated list of event interfaces ended by a double null. It lets the
    /// ITopologyBusEvents_Event and IRSTopologyOnlineNotify_Event members attach .NET delegates to
    /// the object's connection points.
    /// </summary>
    [ComImport]
    [Guid("910B5C3E-8EB2-11D1-ADAB-00C04FD915B9")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ComSourceInterfaces("TelnoRa.ITopologyBusEvents\0TelnoRa.IRSTopologyOnlineNotify\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TelnoRaRemoteIOClass : ITopologyNetwork, TelnoRaRemoteIO, ITopologyBusEvents_Event, ITopologyBus, ITopologyObject, _ITopologyBus, IRSTopologyNetwork, IRSTopologyOnlineNotify, IRSTopologyOnlineNotify_Event
    {
        /// <summary>
        /// get_path and set_path share dispatch ID 4 because they are the get and put halves of one
        /// COM property that takes a flags argument. SpecialName marks them as accessors, so
        /// late-bound callers see a single property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RSTopologyPath get_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

        /// <summary>
        /// The path goes out as a plain IUnknown pointer, so the marshaler only obtains IUnknown
        /// from the object and checks nothing else about its type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(4)]
        public virtual extern void set_path([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(5)]
        public virtual extern bool get_Connected([In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags flags);

        /// <summary>
        /// depth is an optional VARIANT. When a C# caller omits it, Type.Missing is passed, and it
        /// reaches the component as a missing-parameter VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(6)]
        public virtual extern bool get_ConnectedTo([In, MarshalAs(UnmanagedType.IUnknown)] object other, [In, ComAliasName("TelnoRa.RSConnectionFlags")] RSConnectionFlags __MIDL__ITopologyObject0000, [In, Optional, MarshalAs(UnmanagedType.Struct)] object depth);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern bool Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        /// <summary>
        /// port and address are in/out VARIANTs. The caller's values go in, and whatever the
        /// component writes back replaces them after the call, so pass variables you are ready to
        /// have overwritten.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        public virtual extern bool CanConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object address);

        /// <summary>
        /// Unlike CanConnectDevice, address here is in-only while port stays in/out. A port value
        /// set by the component comes back through port, but nothing written to address is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        public virtual extern void ConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [In, Optional, MarshalAs(UnmanagedType.Struct)] object address);

        /// <summary>
        /// port is out-only: no incoming value is sent, and the VARIANT the component fills is
        /// turned into an object on return. Name, portLabel and address are optional VARIANTs, so a
        /// caller may pass only flags, Type and port.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        public virtual extern void ConnectNewDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object portLabel, [In, Optional, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        public virtual extern void DisconnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern void DisconnectAddress([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.Struct)] object address);

        /// <summary>
        /// The address comes back as a VARIANT converted to a boxed object, so its runtime type
        /// depends on what the component puts in the VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(57)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object AddressOf([In, MarshalAs(UnmanagedType.IUnknown)] object device);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyPort PortAt([In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ITopologyDevice DeviceAt([In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        public virtual extern bool IsAddressUsed([In, MarshalAs(UnmanagedType.Struct)] object address);

        /// <summary>
        /// The returned BSTR is copied into a managed string and then freed by the marshaler, so
        /// the caller has nothing to release.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string AddressToDisplayString([In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(62)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object DisplayStringToAddress([In, MarshalAs(UnmanagedType.BStr)] string addressString);

        /// <summary>
        /// address is in/out, so the component may replace the caller's value. Read address again
        /// after the call rather than reusing an object taken from it earlier.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(63)]
        public virtual extern bool ValidateAddress([In, Out, MarshalAs(UnmanagedType.Struct)] ref object address);

        /// <summary>
        /// Both addresses travel in-only as VARIANTs, so the caller's oldAddress variable is not
        /// updated by the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64)]
        public virtual extern void ChangeAddress([In, MarshalAs(UnmanagedType.Struct)] object oldAddress, [In, MarshalAs(UnmanagedType.Struct)] object newAddress);

        /// <summary>
        /// Explicit implementations answer only calls made through an ITopologyBus reference. Each
        /// maps to that interface's own slot even where a public method above has the same
        /// signature, so the two paths reach the component as separate calls.
        /// </summary>
        extern string ITopologyBus.Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string ITopologyBus.ObjectID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The bool parameter turns this COM parameterized property into a C# indexer, read as
        /// bus[true] or bus[false] through an ITopologyBus reference.
        /// </summary>
        extern string ITopologyBus.this[[In] bool guidValue]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        /// <summary>
        /// Devices and Ports come back as interface pointers wrapped by the runtime, and each read
        /// of either property makes a new call to the component.
        /// </summary>
        extern ITopologyCollection ITopologyBus.Devices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        extern ITopologyCollection ITopologyBus.Ports
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.CanConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ConnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object port, [In, Optional, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ConnectNewDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.BStr)] string Type, [MarshalAs(UnmanagedType.Struct)] out object port, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object portLabel, [In, Optional, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.DisconnectDevice([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object device);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.DisconnectAddress([In, ComAliasName("TelnoRa.RSConnectFlags")] RSConnectFlags flags, [In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object ITopologyBus.AddressOf([In, MarshalAs(UnmanagedType.IUnknown)] object device);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern ITopologyPort ITopologyBus.PortAt([In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern ITopologyDevice ITopologyBus.DeviceAt([In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.IsAddressUsed([In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string ITopologyBus.AddressToDisplayString([In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object ITopologyBus.DisplayStringToAddress([In, MarshalAs(UnmanagedType.BStr)] string addressString);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyBus.ValidateAddress([In, Out, MarshalAs(UnmanagedType.Struct)] ref object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ITopologyBus.ChangeAddress([In, MarshalAs(UnmanagedType.Struct)] object oldAddress, [In, MarshalAs(UnmanagedType.Struct)] object newAddress);

        /// <summary>
        /// ITopologyObject declares Name, ObjectID, the bool indexer and Save again. They need
        /// their own explicit slots here, because the members with the same names on ITopologyBus
        /// do not satisfy them.
        /// </summary>
        extern string ITopologyObject.Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string ITopologyObject.ObjectID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        extern string ITopologyObject.this[[In] bool guidValue]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ITopologyObject.Save([In, ComAliasName("TelnoRa.TelnoRaSaveFlags")] TelnoRaSaveFlags flags);

        /// <summary>
        /// The parameter names differ from the ITopologyBus version, but both VARIANT arguments
        /// marshal the same way; only the interface slot differs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void _ITopologyBus.ChangeAddress([In, MarshalAs(UnmanagedType.Struct)] object oldAddr, [In, MarshalAs(UnmanagedType.Struct)] object newAddr);

        /// <summary>
        /// The string buffer is marked out and comes with a length argument; the component writes
        /// its text into that buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddressToString([Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder @string, [In] uint length, [In, MarshalAs(UnmanagedType.Struct)] object address);

        /// <summary>
        /// addr is out-only and returns whatever VARIANT the component builds. The text goes as an
        /// LPWStr pointer, not a BSTR as in DisplayStringToAddress.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StringToAddress([MarshalAs(UnmanagedType.Struct)] out object addr, [In, MarshalAs(UnmanagedType.LPWStr)] string @string);

        /// <summary>
        /// sendNotify is a plain int passed through unchanged; the runtime does not map it to or
        /// from bool, so callers must pass the integer the component expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalConnectPort([In, MarshalAs(UnmanagedType.IUnknown)] object pPort, [In, MarshalAs(UnmanagedType.Struct)] object address, [In] int sendNotify);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectPort([In, MarshalAs(UnmanagedType.Struct)] object address, [In] int sendNotify);

        /// <summary>
        /// device is passed by reference, so the component receives a pointer to the caller's Guid
        /// rather than a copy of its value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InternalDisconnectDevice([In] ref Guid device, [In, MarshalAs(UnmanagedType.LPWStr)] string portName, [In, MarshalAs(UnmanagedType.Interface)] ITopologyPort pPort, [In] int sendNotify);

        /// <summary>
        /// port goes as an ITopologyPort interface pointer and address as a VARIANT, the same forms
        /// PortAt and AddressOf use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TriggerConnectionEvent([In] int connect, [In, MarshalAs(UnmanagedType.Interface)] ITopologyPort port, [In, MarshalAs(UnmanagedType.Struct)] object address);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetConnectionState([In] int State);

        /// <summary>
        /// GetClassID and GetObjectID return their GUIDs through out parameters. If the HRESULT
        /// fails, an exception is thrown before the caller can read the out value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out Guid pClsId);

        /// <summary>
        /// ppIClassUnknown is a raw interface pointer, not a wrapper. Under COM rules the caller
        /// owns one reference and must release it with Marshal.Release, after wrapping it with
        /// Marshal.GetObjectForIUnknown if needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClass([In] ref Guid iid, out IntPtr ppIClassUnknown);

        /// <summary>
        /// Name must be a StringBuilder with capacity of at least Count characters, for example new
        /// StringBuilder(64) with Count 64. The marshaler hands its buffer to the component and
        /// copies the text back after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetName([Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder Name, [In] uint Count);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectID(out Guid pobjectid);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetOID(out uint pOID);

        /// <summary>
        /// GetPath and SetPath reach the component through a different interface slot than get_path
        /// and set_path, so they are separate calls even with the same flags and path.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RSTopologyPath GetPath([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetPath([In, ComAliasName("TelnoRa.RSObjectPathFlags")] RSObjectPathFlags flags, [In, MarshalAs(UnmanagedType.IUnknown)] object path);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnected([In] uint dwFlags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsConnectedTo([In, MarshalAs(UnmanagedType.IUnknown)] object other, [In] uint depth, [In] uint dwFlags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafile([Out, ComAliasName("TelnoRa.wireHENHMETAFILE")] IntPtr phMetafile);

        /// <summary>
        /// The size comes back by value through the out tagSIZE struct.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetafileSize(out tagSIZE pSize);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortCount(out uint pdwCount);

        /// <summary>
        /// ppPortList is a raw pointer for the interface named by iid. As with GetClass, the caller
        /// holds one reference and must release it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPortList([In] ref Guid iid, out IntPtr ppPortList);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AreAddressesEqual([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddr1, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddr2);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CanConnectPort([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [Out, MarshalAs(UnmanagedType.LPWStr)] string pwszHintAddress, [In] uint len, [In, ComAliasName("TelnoRa.wireHWND")] ref _RemotableHandle hwnd);

        /// <summary>
        /// ConnectPort and the ConnectDevice overload below take the address as an LPWStr string,
        /// not a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectPort([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

        /// <summary>
        /// This overload is chosen when the arguments are an IRSTopologyPort and a string. The
        /// ConnectDevice above, which starts with RSConnectFlags, is chosen otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectDevice([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pPort, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectPort([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyPort pIPort);

        /// <summary>
        /// Both results come back as interface pointers through out parameters, and the runtime
        /// wraps each one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetDevice([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice, [MarshalAs(UnmanagedType.Interface)] out IRSTopologyPort ppPort);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsPointToPoint();

        /// <summary>
        /// Pen style, width, brush and style count are written by the component into out
        /// parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLineAttributes(out uint pdwPenStyle, out uint pdwWidth, out tagLOGBRUSH pBrush, out uint pdwStyleCount, [Out] IntPtr ppStyleArray);

        /// <summary>
        /// BrowseStarted, BrowseCycled and BrowseEnded take no arguments, so the call itself is the
        /// whole message.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseStarted();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseCycled();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BrowseEnded();

        /// <summary>
        /// key is passed as ref byte, so the component receives a pointer to that byte. Pass ref
        /// keyBuffer[0] with length set to keyBuffer.Length so the pointer covers the array, for
        /// example a 6-byte buffer with length 6. An empty array cannot be passed this way, because
        /// reading element zero throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Found([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length, [In, MarshalAs(UnmanagedType.Struct)] object address, [In, MarshalAs(UnmanagedType.LPWStr)] string Name);

        /// <summary>
        /// address arrives as a VARIANT, the same form Found and the VARIANT-based address methods
        /// above use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NothingAtAddress([In, MarshalAs(UnmanagedType.Struct)] object address);
    }
}

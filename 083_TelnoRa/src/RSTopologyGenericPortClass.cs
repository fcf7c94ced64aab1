/*
 * Declares a COM-imported port class with no managed method bodies: the runtime routes each extern
 * call to the native COM object created from the CLSID in the Guid attribute. A port reports its
 * device, bus, label, ID, type, address and connection, and it accepts state changes. Results come
 * back through return values, out parameters or caller-supplied buffers. Four interfaces are
 * implemented, and the IsConnected overloads sit side by side, with one of them bound explicitly
 * to _ITopologyPort.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace TelnoRa
{
    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so callers reach these
    /// members only through the implemented interfaces. FCanCreate allows new to create an
    /// instance, and FHidden keeps the type out of browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A96AE441-1AB2-11D0-B77F-00A024350CDF")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public class RSTopologyGenericPortClass : ITopologyPort, RSTopologyGenericPort, IRSTopologyPort, _ITopologyPort
    {
        /// <summary>
        /// This DispId and the one on IsA give these two members fixed dispatch IDs for late-bound
        /// calls. This overload returns its value directly, unlike the out-parameter form further
        /// down.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern uint IsConnected();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern bool IsA([In, ComAliasName("TelnoRa.RSPortSet")] RSPortSet value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetDevice([MarshalAs(UnmanagedType.Interface)] out IRSTopologyDevice ppDevice);
        /// <summary>
        /// The label is written into a caller-supplied string buffer whose capacity is passed as
        /// length.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLabel([Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder pLabel, [In] uint length);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetID(out tagPortID pPortID);
        /// <summary>
        /// This is an overload with extra parameters, so it stands beside object.GetType() rather
        /// than replacing it, and GetType() with no arguments still returns the managed runtime
        /// type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetType(out Guid pClassID, [Out, MarshalAs(UnmanagedType.LPWStr)] string pwszType, [In] uint len);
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
        public virtual extern void GetAddress([Out, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [In] uint len);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsValidAddress([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetCompatibleBusList([MarshalAs(UnmanagedType.Interface)] out IEnumGUID ppenum);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsCompatible([In] ref Guid clsid, [In, MarshalAs(UnmanagedType.Interface)] ITopologyBus pBus);

        /// <summary>
        /// As an explicit implementation, this is reached only through an _ITopologyPort reference,
        /// never through a reference of the class type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void _ITopologyPort.IsConnected(out uint pOidBus);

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
        /// key is passed by reference, so the native side receives the address of that one byte. To
        /// hand over a longer key, pass the first element of a byte array holding at least length
        /// bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDeviceKey([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length);
    }
}

using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;

namespace TelnoRa  {

    /// <summary>
    /// Only the members this library reads are declared. The DispId values must match the server's
    /// type library, because the calls are bound by those ids.
    /// </summary>
    [ComImport, Guid("B2A20A5E-F7B9-11D0-AD73-00C04FD915B9"), TypeIdentifier]
    public interface ITopologyDevice : ITopologyObject  {
        [DispId(1)]
        string Name {[MethodImpl(MethodImplOptions.InternalCall), DispId(1)][return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Returns the device type string, which the caller reads as a GUID
        /// </summary>
        /// <param name="guidValue">request the value as a GUID string</param>
        [IndexerName("Type"), DispId(3)]
        string this[[In] bool guidValue]
        {[MethodImpl(MethodImplOptions.InternalCall), DispId(3)][return: MarshalAs(UnmanagedType.BStr)] get; }
    }


    [ComImport, Guid("E16E59D4-F703-11D0-AD73-00C04FD915B9"), TypeIdentifier]
    public interface ITopologyPath : IEnumerable  {
        /// <summary>
        /// Both properties are marshalled as IUnknown, so callers must cast them to ITopologyDevice
        /// or IRSTopologyBus and check for null.
        /// </summary>
        [DispId(4)]
        object End {[MethodImpl(MethodImplOptions.InternalCall), DispId(4)][return: MarshalAs(UnmanagedType.IUnknown)] get; }

        [DispId(5)]
        object NextToEnd {[MethodImpl(MethodImplOptions.InternalCall), DispId(5)][return: MarshalAs(UnmanagedType.IUnknown)] get; }

        [DispId(6)]
        int Count {[MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; }

    }


    /// <summary>
    /// Declared as IUnknown-based, so the method order in the declaration must match the vtable
    /// order of the native interface.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("DCEAD8E2-2E7A-11CF-B4B5-C46F03C10000"), TypeIdentifier]
    public interface IRSTopologyBus : IRSTopologyObject  {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetClassID(out Guid pClsId);


    }


    /// <summary>
    /// Base of ITopologyDevice; none of its own members is read here.
    /// </summary>
    [ComImport, Guid("BB55A38E-8502-11D0-AD54-00C04FD915B9"), TypeIdentifier]
    public interface ITopologyObject  {
    }

    /// <summary>
    /// Base of IRSTopologyBus; none of its own members is read here.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("DCEAD8E0-2E7A-11CF-B4B5-C46F03C10000"), TypeIdentifier]
    public interface IRSTopologyObject  {
    }

}

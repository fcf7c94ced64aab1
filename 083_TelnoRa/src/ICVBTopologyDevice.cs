/*
 * Declares an IUnknown-based COM interface for a topology device. Port information is first
 * initialised from a byte buffer, then counted and read entry by entry, and the device's key can
 * be read or saved together with its key type. As a vtable interface, the method order here is the
 * call contract.
 */
namespace TelnoRa
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("134c4fe3-5c28-4d07-9ef5-522cdc633748"), TypeLibType(TypeLibTypeFlags.FHidden), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICVBTopologyDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitPortInfo([In] ref byte portlist, int cbMax);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPortInfoCount([In] uint dwFlags, out uint dwCount);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPortInfoAt([In] int index, out _RSTOPOLOGY_PORTKEY portinfo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReadDeviceCIPKey([ComAliasName("TelnoRa.RSDeviceKeyType")] out RSDeviceKeyType keytype, [ComAliasName("TelnoRa.RSTOPOLOGY_ASAKEY3")] out RSTOPOLOGY_ASAKEY3 cipkey);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveDeviceCIPKey([In, ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In, ComAliasName("TelnoRa.RSTOPOLOGY_ASAKEY3")] ref RSTOPOLOGY_ASAKEY3 cipkey);
    }
}

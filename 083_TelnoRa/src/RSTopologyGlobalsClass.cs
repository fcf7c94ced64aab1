/*
 * Declares a COM-imported class whose extern calls the runtime forwards to the native object
 * created from the Guid's CLSID. Its members act on the topology as a whole: resolving class IDs
 * from raw replies or keys, finding or extending paths between devices and buses, and tracking the
 * workstation tied to a container. It also looks up descriptive strings and saves to XML. Several
 * calls come in pairs, where one fills a structure and another takes it back, as LookupASAStrings
 * does with ReleaseASAStrings.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace TelnoRa
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("38593054-38E4-11D0-BE25-00C04FC2AA48")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public class RSTopologyGlobalsClass : ITopologyServices, RSTopologyGlobals, IRSTopologyGlobals
    {
        [DispId(1610743808)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveAsXML([In, MarshalAs(UnmanagedType.BStr)] string path, [In] int depth, [In, MarshalAs(UnmanagedType.BStr)] string file);
        /// <summary>
        /// pReply is passed by reference, so the native side gets the address of that byte; pass
        /// element zero of the reply buffer so that the address is the start of the reply.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassFromPCCCReply([In] ref byte pReply, out Guid pClassID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassFromASAKey([In] ref _RSTOPOLOGY_ASAKEY pASAKey, out Guid pClassID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FindSinglePath([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pIDeviceStart, [In, MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pIDeviceEnd, [MarshalAs(UnmanagedType.Interface)] out IRSEnumTopologyPath ppIPath);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FindPartialPath([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pIDeviceStart, [In, MarshalAs(UnmanagedType.Interface)] IRSTopologyBus pIBusEnd, [MarshalAs(UnmanagedType.Interface)] out IRSEnumTopologyPath ppIPath);
        /// <summary>
        /// The path to extend comes in as pIPathIn, and the extended result comes back through a
        /// separate out parameter, ppIPathOut.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddToPath([In, MarshalAs(UnmanagedType.Interface)] IRSTopologyDevice pIDeviceEnd, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszAddress, [In, MarshalAs(UnmanagedType.Interface)] IRSEnumTopologyPath pIPathIn, [MarshalAs(UnmanagedType.Interface)] out IRSEnumTopologyPath ppIPathOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReleasePATHPART([In] ref _RSTOPOLOGY_PATHPART pPathPart);
        /// <summary>
        /// These workstation members all take the same IUnknown container. GetThisWorkstationObject
        /// returns the workstation as an object, while GetThisWorkstation returns it as a uint OID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetThisWorkstationObject([In, MarshalAs(UnmanagedType.IUnknown)] object container, [MarshalAs(UnmanagedType.IUnknown)] out object workstation);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetThisWorkstation([In, MarshalAs(UnmanagedType.IUnknown)] object container, [In, MarshalAs(UnmanagedType.IUnknown)] object workstation);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UnsetThisWorkstation([In, MarshalAs(UnmanagedType.IUnknown)] object container);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetThisWorkstation([In, MarshalAs(UnmanagedType.IUnknown)] object container, out uint pOID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveThisWorkstationTopology([In, MarshalAs(UnmanagedType.IUnknown)] object container);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LookupASAStrings([In] int bProductCode, [In] ref _RSTOPOLOGY_ASAKEY pASAKey, out _RSTOPOLOGY_ASAKEYSTRINGS pASAStringKeys);
        /// <summary>
        /// The struct is marshaled in both directions, so whatever the native side writes into it
        /// during the release is copied back to the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReleaseASAStrings([In, Out] ref _RSTOPOLOGY_ASAKEYSTRINGS pASAStringKeys);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ErasePath([In, MarshalAs(UnmanagedType.Interface)] RSTopologyPath path);
        /// <summary>
        /// The marshaller turns the returned native wide string into a managed string and frees the
        /// native buffer with CoTaskMemFree.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LookupVendorName([In] ushort vendorID, [MarshalAs(UnmanagedType.LPWStr)] out string vendorname);
    }
}

/*
 * Declares the COM interface through which the editor queries device capabilities; PreserveSig
 * makes each method return its HResult instead of throwing.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using  LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities.DeviceLogix
{
    [Guid("26E71007-E235-4BA8-B8D0-FBCA83C76364")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDlxCapabilities
    {
        [EditorBrowsable (EditorBrowsableState.Never)]
        [PreserveSig]
        HResult GetDeviceLogixCapabilities(
            [In, MarshalAs(UnmanagedType.BStr)]string section,
            [In, MarshalAs(UnmanagedType.BStr)]string keyword,
            out IEnumString enumFields);

        /// <summary>
        /// SizeParamIndex = 0 tells the marshaler to take the array length from length, copying
        /// that many bytes into a new managed array.
        /// </summary>
        [PreserveSig]
        HResult GetDeviceLogixCapabilitiesBlob(out uint length, 
            [Out] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1, SizeParamIndex = 0)] out byte[] dlxCapablilities);
    }
}

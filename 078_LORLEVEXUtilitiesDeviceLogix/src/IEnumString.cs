/*
 * Declares the COM string enumerator so that managed code can consume native enumerators.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace LORLEVEX.Utilities.DeviceLogix
{
    [Guid("00000101-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumString
    {
        /// <summary>
        /// SizeParamIndex = 0 sizes rgelt from celt; pceltFetched reports how many strings were
        /// filled.
        /// </summary>
        [PreserveSig]
        int Next(uint celt, [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 0)] string[] rgelt, out uint pceltFetched);

        [PreserveSig]
        int Skip(uint celt);

        [PreserveSig]
        int Reset();

        void Clone(out IEnumString ppEnum);
    };
}

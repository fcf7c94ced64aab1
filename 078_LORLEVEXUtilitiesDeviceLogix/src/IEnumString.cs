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
        /// rgelt needs room for at least celt entries. The return value is S_FALSE (1), not S_OK
        /// (0), when fewer than celt are fetched.
        /// </summary>
        int Next(uint celt, string[] rgelt, out uint pceltFetched);

        int Skip(uint celt);

        int Reset();

        void Clone(out IEnumString ppEnum);
    };
}

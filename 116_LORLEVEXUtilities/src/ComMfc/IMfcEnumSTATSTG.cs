/*
 * Managed view of the COM enumerator that IMfcStorage.EnumElements hands back. PreserveSig makes
 * each call return its status instead of throwing. Next fills up to celt STATSTG entries and
 * reports the count fetched.
 */
namespace LORLEVEX.Utilities.ComMfc
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000000D-0000-0000-C000-000000000046")]
    public interface IMfcEnumSTATSTG
    {
        [PreserveSig]
        HResult Next(uint celt, 
            [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] System.Runtime.InteropServices.ComTypes.STATSTG[] rgelt, 
            out uint pceltFetched);

        [PreserveSig]
        HResult Skip(uint celt);

        [PreserveSig]
        HResult Reset();

        [PreserveSig]
        void Clone(out IMfcEnumSTATSTG enumValue);
    }
}

namespace LORLEVEX.Utilities.ComMfc
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Win32 ISequentialStream interface, the base of <see cref="IMfcStream"/>.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
    public interface IMfcSequentialStream
    {
        [PreserveSig]
        HResult Read([Out, MarshalAs(UnmanagedType.LPArray)] byte[] pv, uint cb, out uint pcbRead);

        [PreserveSig]
        HResult Write([In, MarshalAs(UnmanagedType.LPArray)] byte[] pv, uint cb, out uint pcbWritten);
    }
}

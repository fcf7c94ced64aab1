/*
 * Declares the standard COM sequential stream with byte reads and writes, each reporting through
 * its last parameter how many of the cb requested bytes actually moved.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace TelnoRa
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D"), ComImport]
    public interface ISequentialStream
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteRead(out byte pv, [In] uint cb, out uint pcbRead);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteWrite([In] ref byte pv, [In] uint cb, out uint pcbWritten);
    }
}

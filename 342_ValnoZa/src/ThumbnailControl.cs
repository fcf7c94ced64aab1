/*
 * Declares COM interop views of structured storage, used with STGM access flags. A storage
 * creates, opens, enumerates, copies, renames and commits child streams and storages. An
 * enumerator returns their STATSTG records. A sequential read/write stream is extended by a
 * seekable stream with size, copy, commit, locking and clone operations.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using ZenmeTro;

namespace ValnoZa
{
    /// <summary>
    /// Most members return an int status instead of a value; results come back through out
    /// parameters.
    /// </summary>
    [Guid("0000000B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface MyIStorage
    {
        int CreateStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, uint grfMode, uint reserved1, uint reserved2, out MyIStream stream);

        /// <summary>
        /// PreserveSig hands back the raw HRESULT as an int, so a missing stream can be checked by
        /// code rather than surfacing as an exception.
        /// </summary>
        [PreserveSig]
        int OpenStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr reserved1, STGM grfMode, uint reserved2, out MyIStream stream);

        int CreateStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, uint grfMode, uint reserved1, uint reserved2, out MyIStorage ppstg);

        int OpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, MyIStorage pstgPriority, STGM grfMode, IntPtr snbExclude, uint reserved, out MyIStorage ppstg);

        /// <summary>
        /// SizeParamIndex = 0 makes the marshaler take the array length from ciidExclude.
        /// </summary>
        int CopyTo(uint ciidExclude, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] Guid[] rgiidExclude, IntPtr snbExclude, MyIStorage pstgDest);

        int MoveElementTo([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, MyIStorage pstgDest, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, uint grfFlags);

        int Commit(uint grfCommitFlags);

        int Revert();

        int EnumElements(uint reserved1, IntPtr reserved2, uint reserved3, out MyIEnumSTATSTG ppEnum);

        int DestroyElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

        int RenameElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);

        int SetElementTimes([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, ref System.Runtime.InteropServices.ComTypes.FILETIME pctime, ref System.Runtime.InteropServices.ComTypes.FILETIME patime, ref System.Runtime.InteropServices.ComTypes.FILETIME pmtime);

        int SetClass(ref Guid clsid);

        int SetStateBits(uint grfStateBits, uint grfMask);

        int Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, uint grfStatFlag);

    }

    [Guid("0000000D-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface MyIEnumSTATSTG
    {
        /// <summary>
        /// Fills up to celt records into rgelt, sized by SizeParamIndex from celt; pceltFetched
        /// reports how many were actually returned.
        /// </summary>
        int Next(uint celt, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] System.Runtime.InteropServices.ComTypes.STATSTG[] rgelt, out uint pceltFetched);
        
        int Skip(uint celt);

        int Reset();

        void Clone(out MyIEnumSTATSTG ppEnum);
    }

    [Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface MyISequentialStream
    {
        void Read(byte[] pv, uint cb, out uint pcbRead);
        int Write(byte[] pv, uint cb, out uint pcbWritten);
    }

    
    /// <summary>
    /// Read and Write are redeclared because COM interop does not lay out inherited .NET interface
    /// members, and they must sit ahead of Seek in this interface's method table.
    /// </summary>
    [Guid("0000000C-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface MyIStream : MyISequentialStream
    {
        new void Read([MarshalAs(UnmanagedType.LPArray)] byte[] pv, uint cb, out uint pcbRead);
        
        new int Write([MarshalAs(UnmanagedType.LPArray)] byte[] pv, uint cb, out uint pcbWritten);

        int Seek(long dlibMove, uint dwOrigin, out ulong plibNewPosition);

        int SetSize(ulong libNewSize);

        int CopyTo(MyIStream pstm, ulong cb, out ulong pcbRead, out ulong pcbWritten);

        int Commit(uint grfCommitFlags);

        int Revert();

        int LockRegion(ulong libOffset, ulong cb, uint dwLockType);

        int UnlockRegion(ulong libOffset, ulong cb, uint dwLockType);

        int Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, uint grfStatFlag);

        int Clone(out MyIStream ppstm);
    }

    /// <summary>
    /// DIRECT, READ and FAILIFTHERE all equal zero, so they apply whenever no other bit in their
    /// group is set and cannot be tested as bits. The share modes form a two-bit field:
    /// SHARE_DENY_READ (0x30) is SHARE_DENY_WRITE (0x20) combined with SHARE_EXCLUSIVE (0x10), so
    /// compare after masking rather than testing single bits.
    /// </summary>
    [Flags]
    public enum STGM {
        DIRECT = 0x00000000,
        TRANSACTED = 0x00010000,
        SIMPLE = 0x08000000,
        READ = 0x00000000,
        WRITE = 0x00000001,
        READWRITE = 0x00000002,
        SHARE_DENY_NONE = 0x00000040,
        SHARE_DENY_READ = 0x00000030,
        SHARE_DENY_WRITE = 0x00000020,
        SHARE_EXCLUSIVE = 0x00000010,
        PRIORITY = 0x00040000,
        DELETEONRELEASE = 0x04000000,
        NOSCRATCH = 0x00100000,
        CREATE = 0x00001000,
        CONVERT = 0x00020000,
        FAILIFTHERE = 0x00000000,
        NOSNAPSHOT = 0x00200000,
        DIRECT_SWMR = 0x00400000
	};
}

/*
 * Declares the COM structured-storage interface as a managed interface. It creates, opens, copies,
 * moves, renames and deletes named streams and sub-storages, commits or reverts changes, and reads
 * metadata. Because it derives from IUnknown, the declaration order of the methods fixes their
 * vtable slots, so reordering or inserting members breaks every call after that point. PreserveSig
 * makes each method return its HResult rather than throw, so callers must check it.
 */
namespace LORLEVEX.Utilities.ComMfc
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// This is an attempt to closely conform with MFC's IStorage interface (which inherits from the Win32 API IStorage interface).
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000000B-0000-0000-C000-000000000046")]
    public interface IMfcStorage
    {
        /// <summary>
        /// The stream name is sent as a null-terminated UTF-16 string; the two reserved arguments
        /// keep the parameter list matching the native slot.
        /// </summary>
        [PreserveSig]
        HResult CreateStream(
            [In, MarshalAs(UnmanagedType.LPWStr)]
            string name, 
            MfcStorageFlags mode,
            uint reserved1, 
            uint reserved2, 
            out IMfcStream stream
            );

        [PreserveSig]
        HResult OpenStream(
            [In, MarshalAs(UnmanagedType.LPWStr)]
            string name, 
            IntPtr reserved1,
            MfcStorageFlags mode, 
            uint reserved2, 
            out IMfcStream stream
            );

        [PreserveSig]
        HResult CreateStorage(
            [In, MarshalAs(UnmanagedType.LPWStr)]
            string name, 
            MfcStorageFlags mode,
            uint reserved1, 
            uint reserved2, 
            out IMfcStorage stg
            );

        [PreserveSig]
        HResult OpenStorage(
            [In, MarshalAs(UnmanagedType.LPWStr)]
            string name,
            IMfcStorage priority, 
            MfcStorageFlags mode,
            IntPtr exclude,
            uint reserved, 
            out IMfcStorage stg
            );

        /// <summary>
        /// SizeParamIndex = 0 tells the marshaller to send excludeCount elements of guidExclude, so
        /// the count must not exceed the array length.
        /// </summary>
        [PreserveSig]
        HResult CopyTo(uint excludeCount,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)]
            Guid[] guidExclude, 
            IntPtr snbExclude,
            IMfcStorage dest
            );

        [PreserveSig]
        HResult MoveElementTo(
            [In, MarshalAs(UnmanagedType.LPWStr)]
            string name,
            IMfcStorage dest,
            [In, MarshalAs(UnmanagedType.LPWStr)]
            string newName,
            StgMove flags
            );

        [PreserveSig]
        HResult Commit(CommitFlags commitFlags);

        [PreserveSig]
        HResult Revert();

        /// <summary>
        /// On success the enumerator arrives in the out parameter named flags; walk it with
        /// IMfcEnumSTATSTG.Next.
        /// </summary>
        [PreserveSig]
        HResult EnumElements(
			uint reserved1, 
			IntPtr reserved2, 
			uint reserved3,
            out IMfcEnumSTATSTG flags 
            );

        [PreserveSig]
        HResult DestroyElement([In, MarshalAs(UnmanagedType.LPWStr)]
            string name
            );

        [PreserveSig]
        HResult RenameElement(
            [In, MarshalAs(UnmanagedType.LPWStr)]
            string oldName,
            [In, MarshalAs(UnmanagedType.LPWStr)]
            string newName
            );

        /// <summary>
        /// The three FILETIME values are passed by reference so the native side receives pointers
        /// to them.
        /// </summary>
        [PreserveSig]
        HResult SetElementTimes(
            [In, MarshalAs(UnmanagedType.LPWStr)]
            string name,
            ref System.Runtime.InteropServices.ComTypes.FILETIME pctime,
            ref System.Runtime.InteropServices.ComTypes.FILETIME patime,
            ref System.Runtime.InteropServices.ComTypes.FILETIME pmtime
            );

        [PreserveSig]
        HResult SetClass(ref Guid clsid);

        [PreserveSig]
        HResult SetStateBits(uint stateBits, uint mask);

        [PreserveSig]
        HResult Stat(out System.Runtime.InteropServices.ComTypes.STATSTG statstg, MfcStatFlags statFlag);
    }

    /// <summary>
    /// CLSCompliant(false) is needed because the enum is based on uint; the same flags are passed
    /// to the Stat methods of both IMfcStorage and IMfcStream.
    /// </summary>
    [CLSCompliant(false)]
    public enum MfcStatFlags : uint
    {
        Default = 0,
        /// <summary>
        /// NoName is 1: Stat leaves the name field of STATSTG unfilled, saving its allocation.
        /// </summary>
        NoName = 1,
        NoOpen = 2
    }
}

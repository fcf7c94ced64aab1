/*
 * Declares the COM interface for one update entry. Its properties can be both read and written,
 * and they cover instance, major and minor revision, timeout, starting location and chunk, data
 * file size and path, two reset settings, first and last transfer delays, and instruction texts
 * for errors and for before and after burning. The runtime forwards every get and set to the
 * native object, so the values live there and not in managed fields. The interface extends
 * IUpdate, and IUpdate3 in turn extends it.
 */
namespace CONTROLFLASHLib
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DefaultMember together with dispatch id 0 makes NVSInstance the value that late-bound
    /// clients read or write when they use the object itself without naming a member.
    /// </summary>
    [ComImport, Guid("df21eb1a-c880-4bce-a333-6f05e04f915b"), DefaultMember("NVSInstance"), TypeLibType((short) 0x1040)]
    public interface IUpdate2 : IUpdate
    {
        /// <summary>
        /// Each accessor takes a native vtable slot in the order declared, getter before setter.
        /// Swapping accessors or properties would therefore route calls to the wrong native method.
        /// </summary>
        [DispId(0)]
        int NVSInstance
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            get;
            [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [param: In]
            set;
        }
        [DispId(1)]
        int MajorRevision
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            get;
            [TypeLibFunc((short) 0x40), DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(2)]
        int MinorRevision
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            get;
            [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(3)]
        int MaximumTimeout
        {
            [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(4)]
        int StartingLocation
        {
            [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(4), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
            [param: In]
            set;
        }
        [DispId(5)]
        int StartingChunkNumber
        {
            [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(5), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
            [param: In]
            set;
        }
        [DispId(6)]
        int DataFileSize
        {
            [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            [param: In]
            set;
        }
        [DispId(7)]
        string DataFilePathName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The path is marshaled as a BSTR in both directions, so the setter hands the native
            // side a BSTR built from the managed string.
            [DispId(7), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Because this property is typed as UpdateResetType, the native value appears as that
        /// enum. A number outside the enum's named members still passes through unchanged, since
        /// nothing here checks it.
        /// </summary>
        [DispId(8)]
        UpdateResetType UpdateReset
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
            get;
            [DispId(8), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
            [param: In]
            set;
        }
        [DispId(9)]
        AutoResetOnErrorType AutoResetOnError
        {
            [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(9), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// FirstTransferDelay and LastTransferDelay are plain ints with no unit or range check in
        /// the interface. Whatever is set goes straight to the native object.
        /// </summary>
        [DispId(10)]
        int FirstTransferDelay
        {
            [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc((short) 0x40), DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(11)]
        int LastTransferDelay
        {
            [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(11), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
            [param: In]
            set;
        }
        [DispId(12)]
        string ErrorInstructions
        {
            [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(12), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(13)]
        string PreBurnInstructions
        {
            [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(13), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(14)]
        string PostBurnInstructions
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}

/*
 * Extends IUpdate2 with ErrorInstructionsExs, a dispatch object that can be read and replaced. The
 * fifteen properties declared in IUpdate2 appear again here with the same dispatch ids and in the
 * same order, because the runtime builds a ComImport interface's vtable only from the members that
 * interface itself declares. As a result, the new property lands in the slots after
 * PostBurnInstructions. As with IUpdate2, all access is forwarded to the native object.
 */
namespace CONTROLFLASHLib
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This Guid differs from IUpdate2's, so a cast to IUpdate3 succeeds only on native objects
    /// that answer a query for this interface. Objects that support just IUpdate2 throw
    /// InvalidCastException here but still cast to IUpdate2.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1040), DefaultMember("NVSInstance"), Guid("42ba72da-1df4-463b-8421-b95f2ccb6387")]
    public interface IUpdate3 : IUpdate2
    {
        /// <summary>
        /// These redeclarations hide the IUpdate2 members of the same name. Through an IUpdate3
        /// reference the compiler binds to these, and they reach this interface's own native slots.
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
        /// <summary>
        /// Removing any redeclared property, even one that looks redundant, would shift every later
        /// slot by two and misroute calls, ErrorInstructionsExs included.
        /// </summary>
        [DispId(1)]
        int MajorRevision
        {
            [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [param: In]
            set;
        }
        [DispId(2)]
        int MinorRevision
        {
            [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
            [param: In]
            set;
        }
        [DispId(3)]
        int MaximumTimeout
        {
            [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [param: In]
            set;
        }
        [DispId(4)]
        int StartingLocation
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(4)]
            [param: In]
            set;
        }
        [DispId(5)]
        int StartingChunkNumber
        {
            [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc((short) 0x40), DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(6)]
        int DataFileSize
        {
            [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(6)]
            [param: In]
            set;
        }
        [DispId(7)]
        string DataFilePathName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(7), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Enum-typed settings keep the same enum types as in IUpdate2, so values move between the
        /// two views of one object without conversion.
        /// </summary>
        [DispId(8)]
        UpdateResetType UpdateReset
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
            get;
            [TypeLibFunc((short) 0x40), DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(9)]
        AutoResetOnErrorType AutoResetOnError
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
            get;
            [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
            [param: In]
            set;
        }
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
            [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(11)]
            [param: In]
            set;
        }
        [DispId(12)]
        string ErrorInstructions
        {
            [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(12)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(13)]
        string PreBurnInstructions
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc((short) 0x40), DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(14)]
        string PostBurnInstructions
        {
            [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(14), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The getter returns the native object as IDispatch, wrapped as a plain object for the
        /// caller to cast or late-bind. The setter marshals the given object as IDispatch, so it
        /// must be a COM object or a COM-visible managed object.
        /// </summary>
        [DispId(15)]
        object ErrorInstructionsExs
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            // Setting null passes a null dispatch pointer to the native object, and the native
            // side decides what happens with it.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(15), TypeLibFunc((short) 0x40)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
    }
}

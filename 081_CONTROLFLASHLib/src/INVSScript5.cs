/*
 * Declares the COM interface through which managed code reads one script's details from a native
 * object. These are its file path, name and folder, description, driver, revisions, connection
 * type, total data size and about text, plus identity, update and relative-device collections
 * returned as dispatch objects. All members are read-only getters except Validate, which passes a
 * key object to the native side and returns its verdict. The runtime forwards every call to the
 * underlying COM object.
 */
namespace CONTROLFLASHLib
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Casting a COM object to this interface makes the runtime query it for this Guid, and the
    /// cast throws InvalidCastException if the object does not support it. Calls go through the
    /// vtable in the order members are declared here, so reordering or inserting members would
    /// invoke the wrong native slot.
    /// </summary>
    [ComImport]
    [Guid("0bc796df-3c65-4021-a282-da6f682507e8")]
    [DefaultMember("ScriptFilePathName")]
    [TypeLibType((short) 0x1040)]
    public interface INVSScript5 : INVSScript4
    {
        /// <summary>
        /// Dispatch id 0 is the COM default value, and DefaultMember names the same property, so
        /// late-bound clients that use the object itself as a value get this property.
        /// </summary>
        [DispId(0)]
        string ScriptFilePathName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(1)]
        string ScriptFilePath
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(2)]
        string ScriptFileName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(3)]
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(4)]
        string DriverShortName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(5)]
        string NewRevision
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(6)]
        int ConnectionType
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            get;
        }
        /// <summary>
        /// Returned as IDispatch, so the caller gets a plain object wrapper and must cast it to a
        /// known interface or use late binding to read its items. Updates and RelativeDevices
        /// behave the same way.
        /// </summary>
        [DispId(7)]
        object Identities
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(8)]
        object Updates
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(9)]
        int TotalDataFileSize
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
            get;
        }
        /// <summary>
        /// The key argument is marshaled as IDispatch, so it must be a COM object or a COM-visible
        /// managed object. The native result comes back as a DeviceValidateConstants value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        DeviceValidateConstants Validate([In, MarshalAs(UnmanagedType.IDispatch)] object IElectronicKey);
        [DispId(11)]
        string DialogNewRevision
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(12)]
        string CatalogRevision
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(13)]
        int DisableSubminor
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
            get;
        }
        [DispId(14)]
        int ShowRelativeDevices
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
            get;
        }
        [DispId(15)]
        object RelativeDevices
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(0x10)]
        string AboutInfo
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}

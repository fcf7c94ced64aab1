/*
 * Declares managed views of COM interfaces so .NET code can drive a COM device object and its
 * driver interface through runtime-callable wrappers. IDevice2, IDevice3 and IDevice4 form a chain
 * in which each later interface repeats the earlier one's members in the same order and then adds
 * its own. IDriverInterface2 is a separate IUnknown-based interface handed out by the
 * DriverInterface property. Data crosses between the two sides under the marshaling attributes:
 * BSTR and LPWSTR strings, VARIANT_BOOL results, raw pointers typed as IntPtr or ref byte, and a
 * caller-supplied HandleTypeStruct2 passed by reference. No member has managed code; the runtime
 * sends each early-bound call to the COM object's native slot for that member.
 */
namespace CONTROLFLASHLib
{

    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType 4160 is FDispatchable (4096) plus FDual (64). With no InterfaceType attribute,
    /// the runtime treats a ComImport interface as dual, so the slots after IUnknown and IDispatch
    /// follow the declaration order below, and late-bound callers can use the DispIds.
    /// ComConversionLoss marks that some native types are only approximated here, such as the
    /// IntPtr property. The runtime reaches this interface by QueryInterface on the Guid. Members
    /// must keep their order, because each position maps to a fixed native slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComConversionLossAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("59B46675-537F-4247-A5F1-FD66B00FE270")]
    public interface IDevice2 : IDevice
    {
        
        /// <summary>
        /// The native getter returns a BSTR through a trailing out parameter, and the marshaler
        /// turns it into a managed string. None of the members in this file is marked PreserveSig,
        /// so a failing HRESULT from any of them is raised as an exception instead of being
        /// returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string DriverShortName
        {
            // The getter and setter of a property share the property's DispId; IDispatch tells
            // them apart by invoke kind, not by number.
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This property is read-write, and the getter is declared before the setter. That order
        /// fixes which of the two consecutive slots each accessor uses, so swapping the accessor
        /// declarations would swap the native calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
		string Route 
		{
           // The marshaler copies the returned BSTR and frees it, so each read hands ownership of
           // the native string from the COM object to the marshaler.
           [System.Runtime.InteropServices.DispIdAttribute(2)]
           [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
           // The value is an in-only BSTR that the marshaler allocates before the call and frees
           // after it, so the COM object has to copy the text if it keeps it.
           [System.Runtime.InteropServices.DispIdAttribute(2)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           [param: System.Runtime.InteropServices.InAttribute()]
           [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
           set;
		}
        
        /// <summary>
        /// This is a plain 32-bit int in both directions with no conversion. IDriverInterface2
        /// declares a property with the same name and type, but they occupy separate slots on
        /// separate interfaces, and nothing here ties one to the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int NetworkLatency
        {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Nothing on the managed side checks the range, so zero or negative values reach the
            // COM object unchanged.
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        /// The value is marshaled as IDispatch, so the caller receives a runtime-callable wrapper
        /// typed as object. A null interface pointer from the COM side comes back as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
		object DeviceId 
		{
           [System.Runtime.InteropServices.DispIdAttribute(4)]
           [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
		}
        
        /// <summary>
        /// Returns the companion driver interface. The Interface marshal type makes the marshaler
        /// wrap the returned pointer and expose it as IDriverInterface2, so calls on it go through
        /// that interface's slots.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        IDriverInterface2 DriverInterface
        {
            // TypeLibFunc 64 is FHidden, which hides the accessor in type-library browsers but
            // does not restrict calling it.
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// In a COM interface, a bool return marshals by default as VARIANT_BOOL, which the native
        /// method reports through a trailing out parameter while its HRESULT decides whether an
        /// exception is thrown. A false result is therefore an ordinary successful outcome, not an
        /// error.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool LoadRoute([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] 
                                                string CatalogName);
        
        /// <summary>
        /// This has the same shape as LoadRoute. The parameter named Route is just a string
        /// argument, and nothing in the declaration links it to the Route property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool LoadDeviceId([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] 
                                                string Route);

        /// <summary>
        /// A read-only value marshaled as a plain unsigned 32-bit integer with no conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        uint ValidateStatusReg
        {
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Unlike the BSTR members, this getter returns an LPWSTR. The marshaler copies the UTF-16
        /// text up to its terminating null and frees the native buffer with CoTaskMemFree, so the
        /// COM side must allocate that buffer with CoTaskMemAlloc. A null pointer yields a null
        /// string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
		string MoreInfoList 
		{
           [System.Runtime.InteropServices.DispIdAttribute(9)]
           [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
		}

        /// <summary>
        /// A plain int getter that is read independently of MoreInfoList; nothing in the
        /// declaration checks one against the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int MoreInfoListLen
        {
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The pointer is an IntPtr with no marshaling, so it arrives exactly as the COM object
        /// returns it. Reading the bytes behind it, for example with Marshal.Copy, is left to the
        /// caller, along with knowing how many bytes are valid and how long the memory stays alive.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        System.IntPtr DeviceInfoList 
		{
           [System.Runtime.InteropServices.DispIdAttribute(11)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
		}

        /// <summary>
        /// A plain int getter whose value comes straight from the COM object; no marshaling step
        /// validates or adjusts it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int DeviceInfoListLen
        {
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// A single unsigned byte that is not marshaled as bool, so any value from 0 to 255 passes
        /// through unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        byte ShowManualPaths
        {
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Write-only: only a setter is declared, so the value cannot be read back through this
        /// interface. It goes in as a 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        int AddressPathListLength
        {
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        /// This is declared as an ordinary method rather than a property setter, so callers invoke
        /// it by name and pass the string with ref. The native side receives a pointer to an
        /// LPWSTR. With only [In] applied, the text is marshaled to the callee and not copied back,
        /// so changes made by the COM side do not reach the caller's variable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AddressPath([System.Runtime.InteropServices.InAttribute()] 
                                                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPWStr)] 
                                                ref string value);
    }

    /// <summary>
    /// IDevice3 extends IDevice2 with one write-only member. The runtime builds a ComImport
    /// interface's slot table only from the members declared on that interface, so every IDevice2
    /// member is declared again here in the same order, with the same DispIds and marshaling, ahead
    /// of the new member. The repeated members hide the inherited ones: a call through an IDevice3
    /// reference uses this interface's Guid and slots, while a call through IDevice2 uses that
    /// interface's. Any edit to a repeated member has to be made identically in every interface
    /// that repeats it.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("FF83AE6E-0570-4CEE-9BF5-0CD4DC8C91D1")]
    public interface IDevice3 : IDevice2
    {
        
        /// <summary>
        /// This first repeated member must stay at the head of the list, in the same position
        /// DriverShortName has in IDevice2.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string DriverShortName
        {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(2)]
		string Route 
		{
           [System.Runtime.InteropServices.DispIdAttribute(2)]
           [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
           [System.Runtime.InteropServices.DispIdAttribute(2)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           [param: System.Runtime.InteropServices.InAttribute()]
           [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
           set;
		}
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int NetworkLatency
        {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(4)]
		object DeviceId 
		{
           [System.Runtime.InteropServices.DispIdAttribute(4)]
           [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
		}
        
        /// <summary>
        /// The return type is IDriverInterface2 here and in the other two device interfaces, so all
        /// three hand out the same driver interface type.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        IDriverInterface2 DriverInterface
        {
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool LoadRoute([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] 
                                                string CatalogName);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool LoadDeviceId([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] 
                                                string Route);

        [System.Runtime.InteropServices.DispIdAttribute(8)]
        uint ValidateStatusReg
        {
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(9)]
		string MoreInfoList 
		{
           [System.Runtime.InteropServices.DispIdAttribute(9)]
           [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
		}

        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int MoreInfoListLen
        {
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(11)]
        System.IntPtr DeviceInfoList 
		{
           [System.Runtime.InteropServices.DispIdAttribute(11)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
		}

        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int DeviceInfoListLen
        {
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(13)]
        byte ShowManualPaths
        {
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(14)]
        int AddressPathListLength
        {
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        /// <summary>
        /// This is the last of the repeated IDevice2 members; only DisableSubminor follows.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AddressPath([System.Runtime.InteropServices.InAttribute()] 
                                                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPWStr)] 
                                                ref string value);

        /// <summary>
        /// DisableSubminor is the only member IDevice3 adds. Its DispId 16 continues IDevice2's
        /// numbering, which runs from 1 to 15. It is write-only and takes a 32-bit int, with no
        /// getter to read the current value back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        int DisableSubminor 
		{
           [System.Runtime.InteropServices.DispIdAttribute(16)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           [param: System.Runtime.InteropServices.InAttribute()]
           set;
		}
    }

    /// <summary>
    /// IDevice4 extends IDevice3 the same way. It repeats all sixteen IDevice3 members in order and
    /// then adds two variants of LoadDeviceId that take a HandleTypeStruct2, with DispIds
    /// continuing at 17 and 18.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("0FFEDC3C-6003-4BE8-AAC3-991C8A8A154A")]
    public interface IDevice4 : IDevice3
    {
        
        /// <summary>
        /// The repeated block starts here and must match IDevice3's order exactly, including
        /// DisableSubminor at the end.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string DriverShortName
        {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(2)]
		string Route 
		{
           [System.Runtime.InteropServices.DispIdAttribute(2)]
           [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
           [System.Runtime.InteropServices.DispIdAttribute(2)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           [param: System.Runtime.InteropServices.InAttribute()]
           [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
           set;
		}
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int NetworkLatency
        {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(4)]
		object DeviceId 
		{
           [System.Runtime.InteropServices.DispIdAttribute(4)]
           [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
		}
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        IDriverInterface2 DriverInterface
        {
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool LoadRoute([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] 
                                                string CatalogName);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool LoadDeviceId([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] 
                                                string Route);

        [System.Runtime.InteropServices.DispIdAttribute(8)]
        uint ValidateStatusReg
        {
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(9)]
		string MoreInfoList 
		{
           [System.Runtime.InteropServices.DispIdAttribute(9)]
           [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
		}

        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int MoreInfoListLen
        {
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(11)]
        System.IntPtr DeviceInfoList 
		{
           [System.Runtime.InteropServices.DispIdAttribute(11)]
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
		}

        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int DeviceInfoListLen
        {
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(13)]
        byte ShowManualPaths
        {
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(14)]
        int AddressPathListLength
        {
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AddressPath([System.Runtime.InteropServices.InAttribute()] 
                                                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPWStr)] 
                                                ref string value);

        /// <summary>
        /// This is the last inherited member; the two methods after it take the next two slots, in
        /// the order declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        int DisableSubminor
        {
            [System.Runtime.InteropServices.DispIdAttribute(16)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Adds a HandleTypeStruct2 in front of the route string. The structure is passed by
        /// reference with [In], so the callee receives a pointer to the caller's structure for the
        /// duration of the call. The bool result again comes back as VARIANT_BOOL under an HRESULT,
        /// so false is a normal outcome and failures throw.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool LoadDeviceId2([System.Runtime.InteropServices.InAttribute()] 
                                                ref HandleTypeStruct2 phtsHandle, 
                                                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] 
                                                string Route);
        
        /// <summary>
        /// Extends LoadDeviceId2 with an in-only BSTR scope and a second result. SAIDnoMatch is a
        /// pure out parameter marshaled as VARIANT_BOOL, so any value the caller held before is
        /// overwritten. C# treats it as assigned after the call, but it only carries a result when
        /// the call returns rather than throws.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool LoadDeviceId3([System.Runtime.InteropServices.InAttribute()] 
                                                ref HandleTypeStruct2 phtsHandle, 
                                                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] 
                                                string Route, 
                                                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] 
                                                string sScope, 
                                                out bool SAIDnoMatch);
    }

    /// <summary>
    /// InterfaceType 1 is InterfaceIsIUnknown, so the declaration has no IDispatch slots, and its
    /// members are reached only by position after IUnknown's three slots. The DispIds on its
    /// properties play no part in those calls. TypeLibType 16 is FHidden. DefaultMember names
    /// DriverShortName, which matches that property's DispId 0. The NVS_ methods return uint but
    /// are not PreserveSig, so each native method returns an HRESULT, a failure throws, and the
    /// uint is the native method's trailing out value.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComConversionLossAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(1)))]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(16)))]
    [System.Runtime.InteropServices.GuidAttribute("18B24B14-DD14-42FE-9174-D3988B97CA2E")]
    [System.Reflection.DefaultMemberAttribute("DriverShortName")]
    public interface IDriverInterface2
    {
        /// <summary>
        /// DispId 0 is the value DispId, and it agrees with the DefaultMember attribute on the
        /// interface. Counting slots from zero, this getter is slot 3.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string DriverShortName
        {
            // The returned BSTR is copied and freed by the marshaler, the same way as
            // DriverShortName on the device interfaces.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A read-only unsigned 32-bit value. Its getter is slot 4, between DriverShortName and
        /// NetworkLatency, so it must not be moved.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        uint EventMask
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The getter is declared before the setter, so they take slots 5 and 6 in that order. The
        /// setter passes the int by value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
		int NetworkLatency 
		{
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           get;
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
           [param: System.Runtime.InteropServices.InAttribute()]
		   set;
		}

        /// <summary>
        /// The address path list is a callee-allocated LPWSTR. The marshaler copies the text and
        /// frees the buffer with CoTaskMemFree, so the COM side must allocate it with
        /// CoTaskMemAlloc. The length is in-out, so the caller's value is sent and the callee's
        /// value comes back. The byte is a pure out value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_Address([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] out string pwszAddressPathList, 
                                                [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int pnAddressPathListLen, 
                                                out byte pbShowManualPaths);

        /// <summary>
        /// Same outputs as NVS_Address, plus an in-only LPWSTR script path. The marshaler builds a
        /// null-terminated UTF-16 copy of the managed string for the call and frees it afterwards,
        /// so the callee must not keep that pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_Address2([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] out string pwszAddressPathList, 
                                                [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int pnAddressPathListLen, 
                                                out byte pbShowManualPaths, 
                                                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] string pwszScriptFilePathName);

        /// <summary>
        /// pbDeviceInfoList is an IntPtr passed by value, so the callee cannot change which memory
        /// it points to; anything it produces there lands in memory the caller supplies. Both
        /// length parameters are in-out, so each carries the caller's value in and the callee's
        /// value back. The MoreInfo text is a callee-allocated LPWSTR freed by the marshaler. The
        /// status register is a pure out uint.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_Identify([System.Runtime.InteropServices.InAttribute()] 
                                                ref HandleTypeStruct2 phtsHandle, 
                                                [System.Runtime.InteropServices.OutAttribute()] 
                                                System.IntPtr pbDeviceInfoList, 
                                                [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] 
                                                ref int pnDeviceInfoListLen, 
                                                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] out string pwszMoreInfoList, 
                                                [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] 
                                                ref int pnMoreInfoListLen, 
                                                out uint pdwValidateStatusReg);

        /// <summary>
        /// The first two arguments carry a ComAlias of LONG_PTR, which only records the type
        /// library's type name; both are passed as 32-bit int values exactly as given. The size is
        /// an unsigned 32-bit value, and the script path is an in-only LPWSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_Program([System.Runtime.InteropServices.ComAliasName("CONTROLFLASHLib.LONG_PTR")] 
                                                [System.Runtime.InteropServices.InAttribute()] int lpcbUpdateProgressProc, 
                                                [System.Runtime.InteropServices.ComAliasName("CONTROLFLASHLib.LONG_PTR")] 
                                                [System.Runtime.InteropServices.InAttribute()] int lParam, 
                                                [System.Runtime.InteropServices.InAttribute()] uint dwProgramSize, 
                                                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] string pwszScriptFilePathName);

        /// <summary>
        /// Every input is an in-only value or an in-only LPWSTR path, and the only result besides
        /// the uint is lpwChunkSize, a pure out 16-bit value. The 16-bit parameters need explicit
        /// casts from int, and in an unchecked context those wrap: (ushort)70000 passes 4464 as
        /// wMaxTimeoutSeconds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_Update([System.Runtime.InteropServices.InAttribute()] ref HandleTypeStruct2 phtsHandle,
                                                [System.Runtime.InteropServices.InAttribute()] ushort wNVSInstance,
                                                [System.Runtime.InteropServices.InAttribute()] byte bMajorRevision,
                                                [System.Runtime.InteropServices.InAttribute()] byte bMinorRevision,
                                                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
                                                [System.Runtime.InteropServices.InAttribute()] string pwszUpdateFilePathName,
                                                [System.Runtime.InteropServices.InAttribute()] uint dwUpdateSize,
                                                [System.Runtime.InteropServices.InAttribute()] uint dwStartingLocation,
                                                [System.Runtime.InteropServices.InAttribute()] ushort wMaxTimeoutSeconds,
                                                out ushort lpwChunkSize);

        /// <summary>
        /// Inserts wCompatibility, bVendorID and an LPWSTR serial number after NVS_Update's
        /// parameters, keeping the out chunk size last. Native arguments are positional, so an
        /// argument list built for NVS_Update does not fit this slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_Update2([System.Runtime.InteropServices.InAttribute()] ref HandleTypeStruct2 phtsHandle,
                                                [System.Runtime.InteropServices.InAttribute()] ushort wNVSInstance,
                                                [System.Runtime.InteropServices.InAttribute()] byte bMajorRevision,
                                                [System.Runtime.InteropServices.InAttribute()] byte bMinorRevision,
                                                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] string pwszUpdateFilePathName,
                                                [System.Runtime.InteropServices.InAttribute()] uint dwUpdateSize,
                                                [System.Runtime.InteropServices.InAttribute()] uint dwStartingLocation,
                                                [System.Runtime.InteropServices.InAttribute()] ushort wMaxTimeoutSeconds,
                                                [System.Runtime.InteropServices.InAttribute()] ushort wCompatibility,
                                                [System.Runtime.InteropServices.InAttribute()] byte bVendorID,
                                                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] 
                                                [System.Runtime.InteropServices.InAttribute()] string pwszSerialNumber,
                                                out ushort lpwChunkSize);

        /// <summary>
        /// byte is blittable, so for ref byte the runtime pins the caller's variable and passes its
        /// address. A caller can therefore hand over part of an array by passing ref to a starting
        /// element. The signature carries no array bounds, so dwProgramDataLen must stay within the
        /// bytes that follow that element: with a 1024-byte array and ref data[256], at most 768
        /// bytes remain.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_Transfer([System.Runtime.InteropServices.InAttribute()] ref HandleTypeStruct2 phtsHandle,
                                                [System.Runtime.InteropServices.InAttribute()] ushort wNVSInstance,
                                                [System.Runtime.InteropServices.InAttribute()] uint dwChunkOffset,
                                                [System.Runtime.InteropServices.InAttribute()] ref byte lpbProgramData,
                                                [System.Runtime.InteropServices.InAttribute()] uint dwProgramDataLen);

        /// <summary>
        /// Takes only the handle structure by reference. The returned uint is the native method's
        /// trailing out value, and a failing HRESULT throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_Reset([System.Runtime.InteropServices.InAttribute()] ref HandleTypeStruct2 phtsHandle);

        /// <summary>
        /// This is the only member here with no result value. The native method still returns an
        /// HRESULT, and a failure throws. The bool argument marshals as VARIANT_BOOL, so true
        /// arrives as -1 and false as 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void NVS_Uninitialize([System.Runtime.InteropServices.InAttribute()] bool fLogEvents);

        /// <summary>
        /// The paths are passed as ref ushort rather than string, so no string conversion happens.
        /// The runtime pins the referenced UTF-16 code unit and passes its address, and a caller
        /// passes ref to the first element of a ushort buffer. The destination buffer and piBuffLen
        /// are in-out, so the caller sends a value in piBuffLen and reads back whatever the callee
        /// leaves there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_ConvertHarmonyPathToCIPPath([System.Runtime.InteropServices.InAttribute()] ref ushort lpszHarmonyPath, 
                                                [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref ushort tszCIPPath, 
                                                [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int piBuffLen);

        /// <summary>
        /// The parameter list is identical to NVS_Identify's, so the same rules on the
        /// caller-supplied buffer, the in-out lengths and ownership of the LPWSTR apply; only the
        /// slot differs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_IdentifyRelative([System.Runtime.InteropServices.InAttribute()] 
                                                ref HandleTypeStruct2 phtsHandle, 
                                                [System.Runtime.InteropServices.OutAttribute()] 
                                                System.IntPtr pbDeviceInfoList, 
                                                [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] 
                                                ref int pnDeviceInfoListLen,
                                                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] out string pwszMoreInfoList,
                                                [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] 
                                                ref int pnMoreInfoListLen,
                                                out uint pdwValidateStatusReg);

        /// <summary>
        /// Like NVS_Transfer, with a pure out dwNextChunkOffset placed between the input offset and
        /// the data reference. That value is written by the callee and carries nothing from the
        /// caller on entry. The data reference and length follow the same pinning and bounds rule
        /// as NVS_Transfer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_Transfer_Incremental_MT([System.Runtime.InteropServices.InAttribute()] ref HandleTypeStruct2 phtsHandle,
                                                [System.Runtime.InteropServices.InAttribute()] ushort wNVSInstance,
                                                [System.Runtime.InteropServices.InAttribute()] uint dwChunkOffset,
                                                out uint dwNextChunkOffset,
                                                [System.Runtime.InteropServices.InAttribute()] ref byte lpbProgramData,
                                                [System.Runtime.InteropServices.InAttribute()] uint dwProgramDataLen);

        /// <summary>
        /// Unlike the LPWSTR paths elsewhere in this interface, sScope is a BSTR, the same
        /// marshaling as the sScope argument of IDevice4.LoadDeviceId3. The marshaler allocates it
        /// for the call and frees it afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_Check_SAID([System.Runtime.InteropServices.InAttribute()] ref HandleTypeStruct2 phtsHandle,
                                                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
                                                [System.Runtime.InteropServices.InAttribute()] string sScope);

        /// <summary>
        /// Returns two pure out results after the handle: a bool marshaled as VARIANT_BOOL and a
        /// byte. If the HRESULT reports failure, an exception is thrown instead, and neither out
        /// value carries a result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint NVS_GetIsPathDirectToModule([System.Runtime.InteropServices.InAttribute()] ref HandleTypeStruct2 phtsHandle, 
                                                out bool pIsPathDirectToModule, 
                                                out byte pbSlotNumber);
    }
}

/*
 * Declares the managed bindings for a COM diagnostics viewer component; every member is an extern
 * call with no managed body, so each property read, property write or method call goes straight
 * into the COM object. The six classes are creatable, and constructing one asks the runtime to
 * create the COM object under that class's GUID. Their members are reached through the interfaces
 * they implement. Event item and field group collections hand back their elements through
 * IEnumVARIANT, which the standard custom marshaler turns into a .NET IEnumerator so foreach can
 * walk them. IDiagnosticsViewer and IFTDiagnosticsViewer expose the viewer's settings and actions,
 * IDiagnosticsViewerSupport connects the filter and layout controls, and the two
 * underscore-prefixed dispatch interfaces with their delegates describe the events the viewer
 * raises. No state is kept on the managed side.
 */
namespace SolviTo.DiagnosticsViewer.Interop {

	/// <summary>
	/// Writing new EventItemClass() makes the runtime create the COM object registered under this
	/// GUID as its class ID. ClassInterface None means no extra class interface is generated, so
	/// calls are routed through IEventItem or EventItem on that object.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("FC102344-4B14-4206-881C-E9756C75EDE5"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class EventItemClass : SolviTo.DiagnosticsViewer.Interop.IEventItem, SolviTo.DiagnosticsViewer.Interop.EventItem {
	    /// <summary>
	    /// Passes the field name as a BSTR and returns the field's VARIANT unboxed to object, so
	    /// the caller must cast to the type it expects. Because the signature does not preserve
	    /// HRESULTs, a failing HRESULT from the component is thrown as an exception instead of
	    /// being returned.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(1), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
	    public extern virtual System.Object GetFieldValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FieldName);
	}
	/// <summary>
	/// DefaultMember("Item") lets languages that honour default members call Item without naming
	/// it. Implementing IEnumerable is what lets foreach run over an instance through GetEnumerator
	/// below.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("3645AE7E-3A38-4AE1-93D8-887E61CEEDF3"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate), System.Reflection.DefaultMember("Item"), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class EventItemsClass : SolviTo.DiagnosticsViewer.Interop.IEventItems, SolviTo.DiagnosticsViewer.Interop.EventItems, System.Collections.IEnumerable {
	    /// <summary>
	    /// DispId 0 makes Item the dispatch default member for late-bound callers. The index
	    /// crosses as a plain 32-bit integer, and no bounds are checked on the managed side.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(0), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	    public extern virtual SolviTo.DiagnosticsViewer.Interop.EventItem Item([System.Runtime.InteropServices.In()] System.Int32 Index);
	    /// <summary>
	    /// DispId -4 is the standard new-enumerator slot. The component returns an IEnumVARIANT,
	    /// and EnumeratorToEnumVariantMarshaler wraps it as IEnumerator. Each element then arrives
	    /// as an object built from a VARIANT, so a typed foreach variable casts every element.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(-4), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	    public extern virtual System.Collections.IEnumerator GetEnumerator();
	}
	/// <summary>
	/// Implements stdole IEnumVARIANT directly, and the type library flags hide it from browsers.
	/// The four methods below follow that interface's contract, so their declaration order must
	/// stay Next, Skip, Reset, Clone.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("00FC81FD-1CC1-42C6-812C-45645CDFA663"), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
	public class EventsEnumVariantClass : stdole.IEnumVARIANT, SolviTo.DiagnosticsViewer.Interop.EventsEnumVariant {
	    /// <summary>
	    /// Asks for celt elements, writes them into rgvar and reports the count in pceltFetched.
	    /// rgvar is one VARIANT passed by reference. For example, with celt 1 on a three-element
	    /// sequence, four calls report 1, 1, 1 and then 0. The void return discards success codes,
	    /// so the end of the sequence is seen through pceltFetched being below celt, not through an
	    /// exception.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    public extern virtual void Next([System.Runtime.InteropServices.In()] System.UInt32 celt, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref System.Object rgvar, out System.UInt32 pceltFetched);
	    /// <summary>
	    /// Moves the position forward by celt without reading any elements. Running past the end
	    /// gives a success code, which this void signature drops.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    public extern virtual void Skip([System.Runtime.InteropServices.In()] System.UInt32 celt);
	    /// <summary>
	    /// Rewinds the enumerator, so the next Next call starts again from the first element.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    public extern virtual void Reset();
	    /// <summary>
	    /// Returns a second enumerator at the same position. It goes back through the same custom
	    /// marshaler, so the caller receives an IEnumerator and can advance it independently.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    public extern virtual void Clone([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out System.Collections.IEnumerator ppenum);
	}
	/// <summary>
	/// Mirrors EventItemsClass, but its Item accepts a VARIANT index instead of an integer.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("261618FC-B077-4D29-93CA-4D41064E61BF"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate), System.Reflection.DefaultMember("Item"), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class FieldGroupsClass : SolviTo.DiagnosticsViewer.Interop.IFieldGroups, SolviTo.DiagnosticsViewer.Interop.FieldGroups, System.Collections.IEnumerable {
	    /// <summary>
	    /// The boxed type of Index decides the VARIANT type that is sent: for example, an int goes
	    /// as VT_I4 and a string as VT_BSTR. Which of these the component accepts is not fixed
	    /// here.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(0), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	    public extern virtual SolviTo.DiagnosticsViewer.Interop.FieldGroup Item([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] System.Object Index);
	    /// <summary>
	    /// Same enumerator marshaling as EventItemsClass, so foreach over field groups yields
	    /// objects that need casting.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(-4), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	    public extern virtual System.Collections.IEnumerator GetEnumerator();
	}
	/// <summary>
	/// Creatable, hidden class whose LoadListBox call is forwarded through the IFiltersPPG
	/// interface of the created object.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("3CFD7635-DB6E-40B0-950C-89A639FEADC2"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class FiltersPPGClass : SolviTo.DiagnosticsViewer.Interop.FiltersPPG, SolviTo.DiagnosticsViewer.Interop.IFiltersPPG {
	    /// <summary>
	    /// Takes no arguments and returns nothing, so any result is visible only in the component's
	    /// own state.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    public extern virtual void LoadListBox();
	}
	/// <summary>
	/// The int backing matches a 32-bit COM enum, and values cross the boundary as raw integers, so
	/// renumbering a member changes what the component receives.
	/// </summary>
	public enum FtdvMessagePositionConstants : int {
		/// <summary>
		/// As the zero member, this is also the value of default(FtdvMessagePositionConstants) and
		/// of an uninitialised field of this type.
		/// </summary>
		ftdvMessagePostionNewest = 0,
		ftdvMessagePostionOldest = 1,
	}
	/// <summary>
	/// Dual interface, so the same members are reachable through the vtable and through IDispatch.
	/// FNonExtensible states that its dispatch members are fixed. Early-bound calls use vtable
	/// slots in declaration order, so reordering these members breaks them.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("E6657F48-F674-4020-9EF8-9D9D01612016"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
	public interface IColumns : System.Collections.IEnumerable {
	    /// <summary>
	    /// Returns a plain IDispatch pointer as object. The caller either late-binds on it or casts
	    /// it to an interface the object supports. Its DispId is 2, not 0, so it is not a dispatch
	    /// default member.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(2), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
	    System.Object Item([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] System.Object Index);
	    /// <summary>
	    /// Takes the same VARIANT-style index as Item, so the boxed type of the argument decides
	    /// how it is sent.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(3), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
	    void Remove([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] System.Object Index);
	    /// <summary>
	    /// Title goes as a BSTR, Visible as a VARIANT_BOOL (the default for booleans on COM
	    /// interfaces) and Width as a 32-bit integer. The result is another IDispatch object.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(4), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
	    System.Object Add([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] System.String Title, [System.Runtime.InteropServices.In()] System.Boolean Visible, [System.Runtime.InteropServices.In()] System.Int32 Width);
	    /// <summary>
	    /// Gives foreach over columns the same IEnumVARIANT-to-IEnumerator bridge as the collection
	    /// classes.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(-4), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	    System.Collections.IEnumerator GetEnumerator();
	}
	/// <summary>
	/// Dual, hidden interface. Each property's getter and setter share one DispId and are told
	/// apart by the invoke kind. In the vtable each accessor takes its own slot, getter before
	/// setter, in declaration order.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("34DE786C-9884-4D6D-8121-4A16FC7E24CD"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	public interface IDiagnosticsViewer {
		/// <summary>
		/// Booleans on this interface cross as VARIANT_BOOL: true becomes -1, false becomes 0.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		System.Boolean DetailViewVisible {
		    [System.Runtime.InteropServices.DispId(1), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    get;
		    [System.Runtime.InteropServices.DispId(1), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In()]
		    set;
		}

		[System.Runtime.InteropServices.DispId(2)]
		System.Boolean MessagePreviewVisible {
		    [System.Runtime.InteropServices.DispId(2), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    get;
		    [System.Runtime.InteropServices.DispId(2), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In()]
		    set;
		}

		[System.Runtime.InteropServices.DispId(3)]
		System.Boolean LayoutLocked {
		    [System.Runtime.InteropServices.DispId(3), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    get;
		    [System.Runtime.InteropServices.DispId(3), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In()]
		    set;
		}

		/// <summary>
		/// Carried as a 16-bit integer, so only values from -32768 to 32767 can be set.
		/// </summary>
		[System.Runtime.InteropServices.DispId(4)]
		System.Int16 DetailViewHeight {
		    [System.Runtime.InteropServices.DispId(4), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    get;
		    [System.Runtime.InteropServices.DispId(4), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In()]
		    set;
		}

		/// <summary>
		/// Read-only, since only a getter is declared. Each read asks the component for the Columns
		/// interface pointer and wraps it.
		/// </summary>
		[System.Runtime.InteropServices.DispId(5)]
		SolviTo.DiagnosticsViewer.Interop.Columns Columns {
		    [System.Runtime.InteropServices.DispId(5), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		    get;
		}

		/// <summary>
		/// Read and written as a BSTR. Each set copies the managed string into a new BSTR for the
		/// call.
		/// </summary>
		[System.Runtime.InteropServices.DispId(6)]
		System.String Filter {
		    [System.Runtime.InteropServices.DispId(6), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		    get;
		    [System.Runtime.InteropServices.DispId(6), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		    set;
		}

		/// <summary>
		/// Takes no arguments. The loading runs inside the component, and LoadingMessages and the
		/// event interfaces below share names with its progress.
		/// </summary>
		[System.Runtime.InteropServices.DispId(7), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void LoadMessages();
		/// <summary>
		/// Passed as a BSTR in both directions. Only the component reads or uses its contents.
		/// </summary>
		[System.Runtime.InteropServices.DispId(8)]
		System.String ConnectionString {
		    [System.Runtime.InteropServices.DispId(8), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		    get;
		    [System.Runtime.InteropServices.DispId(8), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		    set;
		}

		/// <summary>
		/// Crosses as the enum's underlying int, so only 0 and 1 have names here.
		/// </summary>
		[System.Runtime.InteropServices.DispId(9)]
		SolviTo.DiagnosticsViewer.Interop.FtdvMessagePositionConstants InitialMessagePosition {
		    [System.Runtime.InteropServices.DispId(9), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    get;
		    [System.Runtime.InteropServices.DispId(9), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In()]
		    set;
		}

		/// <summary>
		/// The hidden flag on both accessors keeps them out of type-library browsers but not out of
		/// C# callers.
		/// </summary>
		[System.Runtime.InteropServices.DispId(10)]
		System.Boolean AutomaticUpdate {
		    [System.Runtime.InteropServices.DispId(10), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    get;
		    [System.Runtime.InteropServices.DispId(10), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In()]
		    set;
		}

		/// <summary>
		/// Hidden like AutomaticUpdate, yet a setter is declared, so managed code can write it as
		/// well as read it.
		/// </summary>
		[System.Runtime.InteropServices.DispId(11)]
		System.Boolean LoadingMessages {
		    [System.Runtime.InteropServices.DispId(11), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    get;
		    [System.Runtime.InteropServices.DispId(11), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In()]
		    set;
		}

		[System.Runtime.InteropServices.DispId(12)]
		System.Boolean LoadMessagesOnInitialize {
		    [System.Runtime.InteropServices.DispId(12), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    get;
		    [System.Runtime.InteropServices.DispId(12), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In()]
		    set;
		}

		/// <summary>
		/// Hidden from browsers, but callable like the other methods. It shares DispId 13 with the
		/// redeclaration in IFTDiagnosticsViewer.
		/// </summary>
		[System.Runtime.InteropServices.DispId(13), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void CancelMessageLoad();
		/// <summary>
		/// The file name goes as a BSTR. Any failing HRESULT from the export is thrown as an
		/// exception.
		/// </summary>
		[System.Runtime.InteropServices.DispId(14), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ExportMessages([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] System.String FileName);
		[System.Runtime.InteropServices.DispId(15), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ShowPropertyPages();
		/// <summary>
		/// Write-only, since no getter is declared: C# can assign it but cannot read it back.
		/// </summary>
		[System.Runtime.InteropServices.DispId(16)]
		System.Boolean OptionsChanged {
		    [System.Runtime.InteropServices.DispId(16), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		    [param: System.Runtime.InteropServices.In()]
		    set;
		}

	}
	/// <summary>
	/// IUnknown-only interface, so it has no IDispatch and no DispIds. It can be called only
	/// early-bound through vtable slots in declaration order, and inserting or reordering members
	/// shifts every later slot. ComConversionLoss marks that the type library described something
	/// these signatures do not carry.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("5880C1F7-0A09-450D-91FA-4D6A2334DBED"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.ComConversionLoss()]
	public interface IDiagnosticsViewerSupport {
	    /// <summary>
	    /// Sends the column name as a BSTR and receives two booleans through out parameters. Both
	    /// are written by the component before the call returns successfully.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void IsSelectedGroup([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] System.String bstrColumn, out System.Boolean pVal, out System.Boolean pVal2);
	    /// <summary>
	    /// Hands the component an ILayoutPPG interface pointer. The runtime exposes the managed or
	    /// COM object behind it through that interface.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void SetLayoutControl([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SolviTo.DiagnosticsViewer.Interop.ILayoutPPG pLayoutPPG);
	    /// <summary>
	    /// No arguments. It is called purely for its effect on the component.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void OptionChanged();
	    /// <summary>
	    /// Counterpart of SetLayoutControl for the filters control. A by-value parameter is inbound
	    /// even without an explicit In attribute.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void SetFilterControl([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SolviTo.DiagnosticsViewer.Interop.IFiltersPPG pFiltersPPG);
	    /// <summary>
	    /// Takes no arguments. Its name pairs it with the two Set…Control methods above.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void ReleasePPGInterface();
	    /// <summary>
	    /// Both out strings come back as BSTRs that the component allocates. The marshaler copies
	    /// each into a managed string and frees the BSTR.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void GetFieldType([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] System.String bstrFieldName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out System.String bstrFieldType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out System.String bstrEnumSchema);
	    /// <summary>
	    /// Same out-BSTR handling as GetFieldType, with a single result string.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void GetStandardEnum([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] System.String bstrFieldName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out System.String bstrSchema);
	}
	/// <summary>
	/// Interface behind EventItemClass, with the same GUID-bound GetFieldValue at DispId 1.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("571806A1-8114-47DF-AF3C-FB061F350F68"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
	public interface IEventItem {
	    [System.Runtime.InteropServices.DispId(1), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
	    System.Object GetFieldValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] System.String FieldName);
	}
	/// <summary>
	/// Collection interface behind EventItemsClass. Inheriting IEnumerable ties foreach to its
	/// DispId -4 GetEnumerator.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("9110B9EC-00BE-439F-94E5-7FC3F34AC68A"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDual), System.Reflection.DefaultMember("Item")]
	public interface IEventItems : System.Collections.IEnumerable {
	    [System.Runtime.InteropServices.DispId(0), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	    SolviTo.DiagnosticsViewer.Interop.EventItem Item([System.Runtime.InteropServices.In()] System.Int32 Index);
	    [System.Runtime.InteropServices.DispId(-4), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	    System.Collections.IEnumerator GetEnumerator();
	}
	/// <summary>
	/// Extends IDiagnosticsViewer. It redeclares four of its methods with the same DispIds 7, 13,
	/// 14 and 15, and adds DispIds 19 and 20. Early-bound slots follow the order declared here, so
	/// let_DefaultPrinterFont precedes PrintEvents even though its DispId is higher.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("FF4CEC60-53C7-4F7C-A667-225E991AAD49"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
	public interface IFTDiagnosticsViewer : SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer {
	    [System.Runtime.InteropServices.DispId(7), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void LoadMessages();
	    [System.Runtime.InteropServices.DispId(13), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void CancelMessageLoad();
	    [System.Runtime.InteropServices.DispId(14), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void ExportMessages([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] System.String FileName);
	    [System.Runtime.InteropServices.DispId(15), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void ShowPropertyPages();
	    /// <summary>
	    /// Write-only member exposed as a SpecialName method, not as a C# property. It takes a
	    /// stdole font object, and ComAliasName keeps the type-library alias stdole.IFontDisp on
	    /// the parameter.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(20), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.CompilerServices.SpecialName]
	    void let_DefaultPrinterFont([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] stdole.IFontDisp pVal);
	    /// <summary>
	    /// The boolean goes as a VARIANT_BOOL. Whether a dialog appears is decided inside the
	    /// component.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(19), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void PrintEvents(System.Boolean ShowPrintDialog);
	}
	/// <summary>
	/// Interface behind FieldGroupsClass. Its Item takes a VARIANT index, unlike IEventItems.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("749028A0-33DB-4034-AA6D-6E93AC60FE72"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDual), System.Reflection.DefaultMember("Item")]
	public interface IFieldGroups : System.Collections.IEnumerable {
	    [System.Runtime.InteropServices.DispId(0), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
	    SolviTo.DiagnosticsViewer.Interop.FieldGroup Item([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] System.Object Index);
	    [System.Runtime.InteropServices.DispId(-4), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	    System.Collections.IEnumerator GetEnumerator();
	}
	/// <summary>
	/// IUnknown-only and hidden. It has the same single method as ILayoutPPG, but a different GUID,
	/// so casting between the two triggers a QueryInterface for the other GUID and is not
	/// interchangeable.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("6ED65D8A-B42F-4A43-9C9F-6F8A9A372217"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	public interface IFiltersPPG {
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void LoadListBox();
	}
	/// <summary>
	/// Declared like IFiltersPPG, but bound to its own GUID, so the component can tell the layout
	/// control apart from the filters control.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("2FFD7F17-4043-46C9-AE7A-EA7AAF5F8C92"), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	public interface ILayoutPPG {
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void LoadListBox();
	}
	/// <summary>
	/// Creatable, hidden class whose LoadListBox call goes through ILayoutPPG on the created
	/// object.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("3C599488-2A10-40D6-BADD-1430CCBC0D6A"), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
	public class LayoutPPGClass : SolviTo.DiagnosticsViewer.Interop.LayoutPPG, SolviTo.DiagnosticsViewer.Interop.ILayoutPPG {
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    public extern virtual void LoadListBox();
	}
	/// <summary>
	/// Pure dispatch interface, so calls travel by DispId through IDispatch Invoke. Here member
	/// order does not matter, but DispIds 1 and 2 must match the component's.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("F74BB0A7-FC08-47CE-8E17-DE645B65F445"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IDiagnosticsViewerEvents {
	    /// <summary>
	    /// Hidden from browsers. It takes no arguments and carries no data beyond the call itself.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(1), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void MessageLoadBegin();
	    [System.Runtime.InteropServices.DispId(2), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void MessageLoadComplete();
	}
	/// <summary>
	/// ComVisible false keeps these delegates out of exported COM type information. Their
	/// signatures mirror the two methods above with no parameters.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IDiagnosticsViewerEvents_MessageLoadBeginEventHandler();
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IDiagnosticsViewerEvents_MessageLoadCompleteEventHandler();
	/// <summary>
	/// Dispatch interface marked with FSource members, so both entries are calls the component
	/// makes outward. Each call carries one item.
	/// </summary>
	[System.Runtime.InteropServices.ComImport(), System.Runtime.InteropServices.Guid("B5D3BFF8-ED53-4817-8C8B-4439DC7C0C87"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IFTDiagnosticsViewerEvents {
	    /// <summary>
	    /// The item crosses as an interface pointer, and the runtime wraps it before passing it to
	    /// managed code.
	    /// </summary>
	    [System.Runtime.InteropServices.DispId(1), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FSource), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void EventClick([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SolviTo.DiagnosticsViewer.Interop.EventItem Item);
	    [System.Runtime.InteropServices.DispId(2), System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FSource), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
	    void EventDblClick([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SolviTo.DiagnosticsViewer.Interop.EventItem Item);
	}
	/// <summary>
	/// Each delegate takes the same single EventItem parameter, with the same interface marshaling
	/// as EventClick and EventDblClick.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFTDiagnosticsViewerEvents_EventClickEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SolviTo.DiagnosticsViewer.Interop.EventItem Item);
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFTDiagnosticsViewerEvents_EventDblClickEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SolviTo.DiagnosticsViewer.Interop.EventItem Item);
}

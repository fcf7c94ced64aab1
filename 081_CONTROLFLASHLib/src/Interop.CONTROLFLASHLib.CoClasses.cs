/*
 * Declares managed bindings for COM classes, a COM interface and a COM enum so .NET code can
 * create and call those objects directly. Each class is marked as a COM import with no class
 * interface, so the runtime creates the registered COM object by its GUID and routes each extern
 * method to it. Four of the classes are collections with the same two members: a hidden Add and an
 * enumerator that lets foreach walk the items. Nothing here holds managed state. Every call,
 * failure and lifetime rule belongs to the COM object behind it.
 */
namespace CONTROLFLASHLib
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// CoClass IdentitiesClass generated from COM</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("E717BD13-F20A-11D4-B1D9-000000000000")]
    public class IdentitiesClass : CONTROLFLASHLib.IIdentities, CONTROLFLASHLib.Identities, System.Collections.IEnumerable
    {
        /// <summary>
        /// The body is supplied by the runtime, which forwards the call to the COM object through
        /// dispatch ID 2. nIndex and pIdentity are passed one way into COM, and the identity goes
        /// across as an interface pointer. The FHidden flag hides the method from type-library
        /// browsers but does not stop managed callers. A failing HRESULT from COM comes back as an
        /// exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        public virtual extern void Add([System.Runtime.InteropServices.InAttribute()] int nIndex, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CONTROLFLASHLib.Identity pIdentity);
        
        /// <summary>
        /// Dispatch ID -4 is the standard COM ID for a collection's new-enumerator member. The
        /// custom marshaler wraps the IEnumVARIANT that COM returns in an IEnumerator, which is
        /// what lets foreach work over this class. FRestricted keeps the member away from scripting
        /// callers, but managed code can still call it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    /// <summary>
    /// CoClass NVSScriptClass generated from COM</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Reflection.DefaultMemberAttribute("ScriptFilePathName")]
    [System.Runtime.InteropServices.GuidAttribute("D855CF90-F206-11D4-B1D9-000000000000")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class NVSScriptClass : CONTROLFLASHLib.INVSScript, CONTROLFLASHLib.NVSScript
    {
        /// <summary>
        /// DefaultMember names ScriptFilePathName as the default member for late-bound callers, and
        /// a property by that name must exist on one of the implemented interfaces. Validate is
        /// reached through dispatch ID 10. The argument is marshaled as an IDispatch pointer, so
        /// the object passed must be COM-visible through IDispatch or the call fails at marshaling.
        /// The result comes back as a DeviceValidateConstants value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public virtual extern CONTROLFLASHLib.DeviceValidateConstants Validate([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object IElectronicKey);
    }
    /// <summary>
    /// CoClass NVSScriptsClass generated from COM</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("9C9FBFB0-1951-11D5-96C6-0050DAC86B52")]
    public class NVSScriptsClass : CONTROLFLASHLib.INVSScripts, CONTROLFLASHLib.NVSScripts, System.Collections.IEnumerable
    {
        /// <summary>
        /// Follows the same pattern as the other collections' Add, with dispatch ID 2, one-way
        /// parameters and a hidden flag. The item type here is INVSScript4, not NVSScript, so a
        /// caller must hold that interface on the script object before adding it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        public virtual extern void Add([System.Runtime.InteropServices.InAttribute()] int nIndex, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CONTROLFLASHLib.INVSScript4 pNVSScript);
        
        /// <summary>
        /// Dispatch ID -4 together with the enumerator marshaler turns the COM IEnumVARIANT into an
        /// IEnumerator, so foreach works over NVSScriptsClass. Each item comes out as an object and
        /// has to be cast to the script interface the caller needs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    /// <summary>
    /// CoClass RelativeDevicesClass generated from COM</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("977B720B-3AC6-4CC8-9A86-609284F15E82")]
    public class RelativeDevicesClass : CONTROLFLASHLib.IRelativeDevices, CONTROLFLASHLib.RelativeDevices, System.Collections.IEnumerable
    {
        /// <summary>
        /// The relative device is passed as an interface pointer through dispatch ID 2. Like the
        /// other collections, this method is hidden but still callable from managed code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        public virtual extern void Add([System.Runtime.InteropServices.InAttribute()] int nIndex, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CONTROLFLASHLib.RelativeDevice pIRelativeDevice);
        
        /// <summary>
        /// This method gives RelativeDevicesClass its IEnumerable support. The marshaler adapts the
        /// COM enumerator returned for dispatch ID -4, and foreach yields its items as objects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    /// <summary>
    /// CoClass UpdatesClass generated from COM</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E717BD15-F20A-11D4-B1D9-000000000000")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class UpdatesClass : CONTROLFLASHLib.IUpdates, CONTROLFLASHLib.Updates, System.Collections.IEnumerable
    {
        /// <summary>
        /// Adds an Update to UpdatesClass through dispatch ID 2. Its signature must stay the same
        /// as IUpdates.Add, because the extern body binds to the COM object only through the
        /// interface slot both of them describe.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        public virtual extern void Add([System.Runtime.InteropServices.InAttribute()] int nIndex, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CONTROLFLASHLib.Update pUpdate);
        
        /// <summary>
        /// Dispatch ID -4 and the enumerator marshaler expose the COM collection to foreach. The
        /// marshaler attributes must match the IUpdates declaration, so the enumerator is converted
        /// the same way whichever way it is reached.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
    /// <summary>
    /// interface IUpdates generated from COM</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("5F3AE45A-9863-11D4-A6F0-006097D41DF7")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IUpdates : System.Collections.IEnumerable
    {
        /// <summary>
        /// The interface is flagged both dual and dispatchable, so its members can be called
        /// through the vtable or through IDispatch by dispatch ID. The declaration order of members
        /// fixes the vtable slots, so reordering or inserting members would bind calls to the wrong
        /// COM method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void Add([System.Runtime.InteropServices.In()] int nIndex, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CONTROLFLASHLib.Update pUpdate);
        
        /// <summary>
        /// The new modifier hides IEnumerable.GetEnumerator, so this declaration, with its COM
        /// dispatch ID and marshaler, serves both the interface member and foreach.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    /// <summary>
    /// enum UpdateResetType generated from COM</summary>
    [System.Runtime.InteropServices.GuidAttribute("62D898B0-B4CF-11D4-9672-0050DAC86B52")]
    public enum UpdateResetType
    {
        
        /// <summary>
        /// Zero is also the default for an uninitialized UpdateResetType field or array element, so
        /// any value that is never set reads as cfUpdateResetNone.
        /// </summary>
        cfUpdateResetNone = 0,
        
        /// <summary>
        /// These numbers are the integers passed to and from COM. Renumbering a member would change
        /// which value the COM side receives.
        /// </summary>
        cfUpdateResetNormalReset = 1,
        
        /// <summary>
        /// Only 0, 1 and 2 are named here. COM can still return another integer, and the cast would
        /// keep it as an unnamed enum value rather than fail.
        /// </summary>
        cfUpdateResetOutOfBox = 2,
    }
}

/*
 * Declares a COM-imported class whose two methods have no managed bodies, so the runtime forwards
 * each call to the COM object created for the class identifier below.
 */
namespace TelnoRa {
    
    
    /// <summary>
    /// Because of ComImport and the Guid, constructing this class creates the COM object with that
    /// class ID. ClassInterfaceType.None means no class interface is generated, so members are
    /// reached through the interfaces it lists.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0001000C-0027-0000-BC3A-00AA000CBE35")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class TelnoRaControlNetPortClass : ITopologyPort, TelnoRaControlNetPort {
        
        /// <summary>
        /// The result is a uint rather than a bool, so callers must interpret the number
        /// themselves; DispId 16 identifies it for late-bound calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        public virtual extern uint IsConnected();
        
        /// <summary>
        /// The argument is passed in only, under the type-library alias RSPortSet; DispId 17
        /// identifies it for late-bound calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        public virtual extern bool IsA([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("TelnoRa.RSPortSet")] RSPortSet @value);
    }
}

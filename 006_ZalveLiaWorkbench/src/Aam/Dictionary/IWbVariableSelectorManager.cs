/*
 * Declares the variable selection dialog contract. Four ShowSelectionDialog overloads take a
 * context element, either a standard data type or an element access, and a global access flag. All
 * but one also take the grids to show, and every overload returns an object.
 */
namespace ZalveLia.Workbench.Aam.Dictionary {
    using mscontrol = ZalveLia.Acf.Control;
    using imperative = ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Workbench.Aam;
    using System.Runtime.InteropServices;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;


    [GuidAttribute("5FE93728-7B9F-4680-849C-A8A99448C94C")]
    public interface IWbVariableSelectorManager : IWbSelectionManager {
        object ShowSelectionDialog(IAcfElement context, mscontrol.AcfStandardDataType dataType, bool hasGlobalAccess, WbVisibleGridType wbVisibleGridType);

        object ShowSelectionDialog(IAcfElement context, imperative.IAcfElementAccess elementAccess, bool hasGlobalAccess, WbVisibleGridType wbVisibleGridType);

        /// <summary>
        /// Leaves the visible grids to the selector (the form the CCW variable utilities, 020, call).
        /// </summary>
        object ShowSelectionDialog(IAcfElement context, imperative.IAcfElementAccess elementAccess, bool hasGlobalAccess);

        object ShowSelectionDialog(IAcfElement context, imperative.IAcfElementAccess elementAccess, IAcfElement defaultSelection, bool hasGlobalAccess, WbVisibleGridType wbVisibleGridType);

        /// <summary>
        /// SymbolName, SymbolType and IsReadOnly are settable properties beside the dialog methods.
        /// The mscontrol and imperative aliases name the two Acf namespaces used in the signatures.
        /// </summary>
        string SymbolName { get; set; }

        IAcfDataType SymbolType { get; set; }

        bool IsReadOnly { get; set; }
    }
}

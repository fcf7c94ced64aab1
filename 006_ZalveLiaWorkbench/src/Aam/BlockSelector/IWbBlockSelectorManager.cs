/*
 * Declares the block selection dialog contract as three ShowBlockSelectorDialog overloads next to
 * settings and state properties. It inherits help, menu-command and selection-tracking service
 * slots from IWbSelectionManager.
 */
namespace ZalveLia.Workbench.Aam.BlockSelector {
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using Microsoft.VisualStudio.Shell.Interop;
    
    
    public interface IWbBlockSelectorManager : IWbSelectionManager {
        
        /// <summary>
        /// The false flag makes calls to this overload a compiler warning rather than an error.
        /// Unlike the other two overloads, it reports a DialogResult instead of an element.
        /// </summary>
        [System.ObsoleteAttribute("Used the other overload", false)]
        System.Windows.Forms.DialogResult ShowBlockSelectorDialog(ZalveLia.Acf.IAcfElement context, string selectedPouName, string selectedInstanceName);
        
        /// <summary>
        /// Both newer overloads take an IAcfLanguageContainer context and a simpleView flag and
        /// return an IAcfSymbolicElement. They differ only in taking an IAcfPouCall or a pair of
        /// pou and instance name strings.
        /// </summary>
        ZalveLia.Acf.IAcfSymbolicElement ShowBlockSelectorDialog(ZalveLia.Acf.Control.IAcfLanguageContainer context, ZalveLia.Acf.Control.Imperative.IAcfPouCall pouCall, bool simpleView);
        
        ZalveLia.Acf.IAcfSymbolicElement ShowBlockSelectorDialog(ZalveLia.Acf.Control.IAcfLanguageContainer context, string selectedPouName, string selectedInstanceName, bool simpleView);
        
        object ReturnedObject {
            get;
        }
        
        bool AllowAutomaticInstances {
            get;
            set;
        }
        
        int NbInputs {
            get;
            set;
        }
        
        /// <summary>
        /// EnEno is get-only, but the IWbDisplayOption it returns has settable flags, so callers
        /// change that option in place.
        /// </summary>
        IWbDisplayOption EnEno {
            get;
        }
        
        System.Collections.Generic.IDictionary<string, ZalveLia.Acf.Control.IAcfElementaryValue> HiddenParameterValues {
            get;
        }
    }
}

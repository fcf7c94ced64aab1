/*
 * A menu is an id plus group holders, each pairing a group with a priority.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    using System.Collections.Generic;
    
    
    public interface IWbMenu {
        
        IEnumerable<IWbMenuGroupHolder> MenuGroupHolders {
            get;
        }
        
        string Id {
            get;
        }
    }
}

/*
 * A group is an id plus item holders, each pairing an item with a priority.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    using System.Collections.Generic;
    
    
    public interface IWbMenuGroup {
        
        IEnumerable<IWbMenuItemHolder> MenuItemHolders {
            get;
        }
        
        string Id {
            get;
        }
    }
}

/*
 * Pairs a menu item with an integer priority inside a group.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    
    
    public interface IWbMenuItemHolder {
        
        IWbMenuItem Item { get; }

        int Priority { get; }
    }
}

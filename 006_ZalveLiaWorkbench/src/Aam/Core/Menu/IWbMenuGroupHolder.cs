/*
 * Pairs a menu group with an integer priority, as held by menus and menu items.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    
    
    public interface IWbMenuGroupHolder {

        IWbMenuGroup Group { get; }

        int Priority { get; }
    }
}

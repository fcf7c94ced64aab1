/*
 * Works by menu id and caller-supplied tags to create menu instances and to query or invoke
 * commands by item tag.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    public interface IWbLocalMenuService : IWbMenuService {

        IWbMenuInstance CreateMenuInstance(string menuId, object menuTag);

        IWbMenuCommand QueryMenuCommand(string menuId, object menuTag, object menuItemTag);

        IWbMenuCommand InvokeMenuCommand(string menuId, object menuTag, object menuItemTag);
    }
}

/*
 * Builds a menu model from string ids. Menus, groups and items are each added by id and linked by
 * id with integer priorities: groups go into menus or menu items, and items go into groups.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Runtime.InteropServices;


    [GuidAttribute("1d81210e-d009-4405-9c84-918d0b21ef23")]
    public interface IWbGlobalMenuService : IWbMenuService {

        IEnumerable<IWbMenu> Menus { get; }

        IEnumerable<IWbMenuGroup> MenuGroups { get; }

        IEnumerable<IWbMenuItem> MenuItems { get; }

        void AddMenuItem(string id, string text);

        /// <summary>
        /// The longer overload adds a dynamic flag, an Icon, and an optional Bitmap that defaults
        /// to null.
        /// </summary>
        void AddMenuItem(string id, string text, bool isDynamic, Icon icon, Bitmap bitmap = null);

        /// <summary>
        /// Attaches a System.ComponentModel.Design CommandID to an id string.
        /// </summary>
        void AddCommandID(string id, CommandID commandId);

        void AddMenuGroup(string id);

        void AddMenu(string id);

        void AddGroupToMenu(string menuId, string groupId, int priority);

        void AddGroupToMenuItem(string menuItemId, string groupId, int priority);

        void AddMenuItemToGroup(string groupId, string menuId, int priority);
    }
}

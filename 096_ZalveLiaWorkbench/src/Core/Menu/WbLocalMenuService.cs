using System;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Workbench.Aam.Core.Menu;

namespace ZalveLia.Workbench.Core.Menu
{
    /// <summary>
    /// Defines an interface that provides services related to the main and a contextual menu.
    /// </summary>
    public class WbLocalMenuService : WbBaseMenuService, IWbLocalMenuService
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="WbLocalMenuService"/> class.
        /// </summary>
        public WbLocalMenuService(WbGlobalMenuService globalMenuService, WbBaseMenuService parent)
            : base(globalMenuService, parent)
        {
        }

        /// <summary>
        /// Create a <see cref="IWbMenuInstance"/> object for the specified menu id.
        /// </summary>
        /// <param name="menuId">The id of the menu for which the instance is created.</param>
        /// <param name="menuTag">The tag.</param>
        /// <returns>
        /// <see cref="IWbMenuInstance"/> instance for the menu refer by the <paramref name="menuId"/>; the menu is registered
        /// in the global menu service if it does not exist yet.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="menuId"/> is <c>null</c>.</exception>
        public IWbMenuInstance CreateMenuInstance(string menuId, object menuTag)
        {
            // The menu is registered on demand, so the indexer below cannot throw.
            _globalMenuService.AddMenu(menuId);
            var menu = _globalMenuService.Menus[menuId];
            return  new WbMenuInstance(this, menu, menuTag);
        }

        /// <summary>
        /// Queries the menu command.
        /// </summary>
        /// <param name="menuId">The menu id.</param>
        /// <param name="menuTag">The menu tag.</param>
        /// <param name="menuItemTag">The menu item tag.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Because we want the UI to continue")]
        public IWbMenuCommand QueryMenuCommand(string menuId, object menuTag, object menuItemTag)
        {
            // The item is registered on demand, so TryGetValue below always succeeds.
            _globalMenuService.AddMenuItem(menuId);
            WbMenuItem menuItem;
            if (_globalMenuService.MenuItems.TryGetValue(menuId, out menuItem))
            {
                var handler = GetHandlerRecursive(menuId);
                if (handler != null && handler.Query != null)
                {
                    var command = (WbMenuCommand)menuItem.CreateCommand(null);
                    command.MenuTag = menuTag;
                    command.MenuItemTag = menuItemTag;
                    try
                    {
                        // An exception from Query is ignored. The command is returned with
                        // whatever state Query had set before the failure.
                        handler.Query(command);
                    }
                    catch
                    {
                    }
                    return command;
                }
            }
            return null;
        }

        /// <summary>
        /// Invokes the menu command.
        /// </summary>
        /// <param name="menuId">The menu id.</param>
        /// <param name="menuTag">The menu tag.</param>
        /// <param name="menuItemTag">The menu item tag.</param>
        /// <returns></returns>
        public IWbMenuCommand InvokeMenuCommand(string menuId, object menuTag, object menuItemTag)
        {
            _globalMenuService.AddMenuItem(menuId);
            WbMenuItem menuItem;
            if (_globalMenuService.MenuItems.TryGetValue(menuId, out menuItem))
            {
                var handler = GetHandlerRecursive(menuId);
                // Invoke runs only when Query is also set, but Query itself is not called here.
                if (handler != null && handler.Query != null && handler.Invoke != null)
                {
                    var command = (WbMenuCommand)menuItem.CreateCommand(null);
                    command.MenuTag = menuTag;
                    command.MenuItemTag = menuItemTag;
                    handler.Invoke(command);
                    return command;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up the handler here, then in each parent up the chain until one is found.
        /// </summary>
        public IWbMenuCommandHandler GetHandlerRecursive(string id)
        {
            var handler = TryGetHandler(id);
            var service = Parent;
            while (handler == null && service != null)
            {
                handler = service.TryGetHandler(id);
                service = service.Parent;
            }
            return handler;
        }

    }
}

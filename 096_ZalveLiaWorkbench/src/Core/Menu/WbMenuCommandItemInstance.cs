/*
 * One command entry in a built menu, pairing a command with its handler and a back reference to
 * the WbMenuInstance that made it. Its submenu is built lazily through that instance's
 * FillMenuItems from the groups of the command's item, and invoking it routes back through the
 * menu service to the handler's Invoke delegate.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZalveLia.Workbench.Aam.Core.Menu;

using ZalveLia.Workbench.Aam.Core;


namespace ZalveLia.Workbench.Core.Menu
{
    [DebuggerDisplay( "{Command.Text}" )]
    public class WbMenuCommandItemInstance : IWbMenuCommandItemInstance
    {
        private       IWbMenuCommand _command = null;
        private WbLocalMenuService          _menuService = null;
        private WbMenuInstance _menuInstance = null;
        private IList<IWbMenuItemInstance> _menuItems = null;
        private IWbMenuCommandHandler _handler = null;



        public WbMenuCommandItemInstance(
                                         WbLocalMenuService          menuService,
                                         WbMenuInstance menuInstance
                                        )
        {
            _menuService    = menuService;
            _menuInstance   = menuInstance;
        }



        public IList<IWbMenuItemInstance> MenuItems
        {
            get
            {
                // Built on first read and cached. FillMenuItems reads Children during its query
                // pass, so submenus are built recursively while the parent list is being queried.
                if(_menuItems == null)
                    _menuItems = _menuInstance.FillMenuItems(Command.MenuItem.MenuGroupHolders, Command.MenuItemTag );

                return (_menuItems);
            }
        }



        public IEnumerable<IWbMenuItemInstance> Children
        {
            get
            {
                return (MenuItems);
            }
        }



        public bool HasChildren
        {
            get
            {
                // Builds the submenu first if it has not been built yet.
                return (Children.Any());
            }
        }



        public IWbMenuCommand Command
        {
            get
            {
                return (_command);
            }
            set
            {
                _command = value;
            }
        }
		
		
        public IWbMenuCommandHandler Handler
        {
            get
            {
                return (_handler);
            }
            set
            {
                _handler = value;
            }
        }
		
		

        public WbLocalMenuService MenuService
        {
            get
            {
                return (_menuService);
            }
        }



        public void Invoke()
        {
            // The handler is looked up again by item id rather than taken from Handler; nothing
            // happens when no handler is found or it has no Invoke delegate.
            IWbMenuCommandHandler handler = MenuService.GetHandlerRecursive(Command.MenuItem.Id);

            if(handler != null && (handler.Invoke != null) )
                handler.Invoke(Command);
        }
    }
}

/*
 * Builds the displayed entry list for one menu definition and tag. FillMenuItems turns ordered
 * group holders into command entries and separators in three passes: create the commands
 * (expanding dynamic items through their handler), query each command's state, then drop hidden
 * commands and surplus separators. The top-level list is built on the first read of MenuItems and
 * cached, while each WbMenuCommandItemInstance calls back into FillMenuItems for its own submenu.
 * Key bindings are fetched from the menu service once, in the constructor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using ZalveLia.Workbench.Aam.Core.Menu;

using ZalveLia.Workbench.Aam.Core;


namespace ZalveLia.Workbench.Core.Menu
{
    public class WbMenuInstance : IWbMenuInstance
    {
        private           IWbMenu                      _menu = null;
        private           IList<IWbMenuItemInstance>  _menuItems = null;
        private           WbLocalMenuService           _menuService = null;
        private           object                       _tag = null;

        /// <summary>
        /// Item id to keys map, read from the service in the constructor and looked up for static
        /// commands only.
        /// </summary>
        IDictionary<string, Keys[]> _keyBindings = null;



        public WbMenuInstance(
                              WbLocalMenuService menuService,
                              IWbMenu    menu,
                              object     tag
                             )
        {
            _menuService    = menuService;
            _tag            = tag;
            _menu           = menu;

            _keyBindings    = menuService.GetKeyBindings();
        }


        public object Tag
        {
            get
            {
                return ( _tag );
            }
        }



        public WbLocalMenuService MenuService
        {
            get
            {
                return ( _menuService );
            }
        }



        public IList<IWbMenuItemInstance> MenuItems
        {
            get
            {
                // Built on first read and cached; later reads return the same list without
                // querying the handlers again.
                if( _menuItems == null )
                    _menuItems = FillMenuItems( Menu.MenuGroupHolders );

                return ( _menuItems );
            }
        }



        /// <summary>
        /// menuItemTag reaches dynamic item templates only; static commands are created with a null
        /// MenuItemTag.
        /// </summary>
        internal List<IWbMenuItemInstance> FillMenuItems( IEnumerable<IWbMenuGroupHolder> groupHolders, object menuItemTag = null )
        {
            WbLocalMenuService menuService = MenuService;

            var tempList = new List<IWbMenuItemInstance>();
            List<IWbMenuGroupHolder> list = groupHolders.ToList();

            //--------------------------------------------
            // create list of commands
            //--------------------------------------------
            for( var i = 0; i < list.Count; i++ )
            {
                IWbMenuGroupHolder holder = list[i];

                foreach( IWbMenuItem item in holder.Group.MenuItemHolders.Select( ( h ) => ( h.Item ) ) )
                {
                    // Handle dynamic content
                    //
                    if( item.IsDynamic )
                    {
                        // A dynamic item produces entries only when a handler with
                        // CreateDynamicCommands is found; otherwise it adds nothing.
                        IWbMenuCommandHandler handler = menuService.GetHandlerRecursive( item.Id );

                        if( ( handler != null && ( handler.CreateDynamicCommands != null ) ) )
                        {
                            // Any exception from the cast or the factory is swallowed, so a
                            // failing dynamic item adds nothing further.
                            try
                            {
                                // Template command built from CreateCommand's defaults plus this
                                // menu's tag and the caller's item tag.
                                var tmpCommand = ( WbMenuCommand ) item.CreateCommand( null );

                                tmpCommand.MenuTag      = Tag;
                                tmpCommand.MenuItemTag  = menuItemTag;

                                IWbMenuCommand[] commands = handler
                                    .CreateDynamicCommands(tmpCommand)
                                    .ToArray();

                                // Results that are not WbMenuCommand are dropped, and each kept
                                // command shares the same handler.
                                foreach( var command in commands.OfType<WbMenuCommand>() )
                                {
                                    command.MenuTag = Tag;

                                    var instance = new WbMenuCommandItemInstance( menuService, this )
                                                   {
                                                       Command = command,
                                                       Handler = handler
                                                   };

                                    tempList.Add( instance );
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        // Static commands start hidden and disabled; only a Query handler or a
                        // visible child can show them.
                        var command = ( WbMenuCommand ) item.CreateCommand( null );

                        command.MenuTag = Tag;

                        Keys[] keys;

                        // Items with no entry in the map keep a null KeyBinding.
                        if( _keyBindings.TryGetValue( command.MenuItem.Id, out keys ) )
                            command.KeyBinding = keys;

                        var instance = new WbMenuCommandItemInstance( menuService, this )
                                       {
                                           Command = command,
                                           Handler = menuService.GetHandlerRecursive( item.Id )
                                       };

                        tempList.Add( instance );
                    }
                }

                // A separator follows every group, even an empty one; the cleanup pass removes
                // separators that end up leading, doubled or trailing.
                tempList.Add( new WbMenuSeparator() );
            }

            //--------------------------------------------
            // query all commmands
            //--------------------------------------------
            foreach( IWbMenuCommandItemInstance instance in tempList.OfType<IWbMenuCommandItemInstance>() )
            {
                // The Query delegate is found again by item id, and one that throws leaves the
                // command's flags unchanged.
                IWbMenuCommandHandler handler = menuService.GetHandlerRecursive( instance.Command.MenuItem.Id );

                if( ( handler != null && ( handler.Query != null ) ) )
                {
                    try
                    {
                        handler.Query( instance.Command );
                    }
                    catch
                    {
                    }
                }

                // Reading Children builds this entry's submenu, and any visible child command
                // forces the parent visible even if its own Query hid it.
                if(
                    instance.Children
                            .OfType<IWbMenuCommandItemInstance>().Any( e => e.Command.IsVisible )
                   )
                {
                    instance.Command.IsVisible = true;
                }
            }

            //--------------------------------------------
            // remove invisible commands
            //--------------------------------------------
            // remove invisible as well as trailing & leading WbMenuSeparators
            //
            var menuItems = new List<IWbMenuItemInstance>();

            // Example: Cut, Copy (hidden), separator, Paste (hidden), separator, Delete, separator
            // yields Cut, separator, Delete, separator here, and the trailing trim leaves Cut,
            // separator, Delete.
            foreach( IWbMenuItemInstance instance in tempList )
            {
                if( instance is WbMenuSeparator && ( menuItems.Count == 0 ) )
                    continue;

                // Compared against the output list, so a group that became entirely hidden does
                // not produce a doubled separator.
                if( ( instance is WbMenuSeparator ) && ( menuItems.Count > 0 ) && ( menuItems.Last() is WbMenuSeparator ) )
                    continue;

                var test = instance as IWbMenuCommandItemInstance;

                if( ( test != null ) && ( !test.Command.IsVisible ) )
                    continue;

                menuItems.Add( instance );
            }

            while( ( menuItems.Count > 0 ) && ( menuItems.Last() is WbMenuSeparator ) )
                menuItems.RemoveAt( menuItems.Count - 1 );

            return ( menuItems );
        }



        public IEnumerable<IWbMenuItemInstance> Children
        {
            get
            {
                return ( MenuItems );
            }
        }



        public IWbMenu Menu
        {
            get
            {
                return ( _menu );
            }
        }



        public bool HasChildren
        {
            get
            {
                return ( Children.Any() );
            }
        }
    }
}

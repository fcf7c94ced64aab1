/*
 * Definition of one menu item: id, display text, icon, an optional CommandID for command routing,
 * a dynamic flag, and its own group holders for a submenu. CreateCommand stamps a fresh
 * WbMenuCommand from it each time a menu is built, and the interface view of the groups is sorted
 * ascending by priority.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using ZalveLia.Workbench.Aam.Core.Menu;
using System.Linq;

using ZalveLia.Workbench.Aam.Core;


namespace ZalveLia.Workbench.Core.Menu
{
    public class WbMenuItem : IWbMenuItem
    {
        /// <summary>
        /// When true, FillMenuItems does not show the item itself but asks its handler's
        /// CreateDynamicCommands for the commands to show.
        /// </summary>
        private           bool                                     _isDynamic = false;
        private           string                                   _id = null;
        /// <summary>
        /// Read by the OLE query and invoke routines in WbMenuItemIds to address the command; null
        /// unless one is assigned.
        /// </summary>
        private           CommandID                                _commandID = null;
        private           Icon                                     _icon = null;
        private           string                                   _text = null;
        private readonly  Dictionary<string, IWbMenuGroupHolder> _menuGroupHolders = new Dictionary<string, IWbMenuGroupHolder>();



        /// <summary>
        /// Returns a new command on every call with all three flags false, so the command stays
        /// hidden and disabled until a Query handler sets them. FillMenuItems calls this with a
        /// null tag for static items and for dynamic templates.
        /// </summary>
        public IWbMenuCommand CreateCommand( object tag )
        {
            return
                new WbMenuCommand
                {
                    MenuItem    = this,
                    MenuItemTag = tag,
                    Icon        = Icon,
                    Text        = Text,
                    IsVisible   = false,
                    IsEnabled   = false,
                    IsChecked   = false,
                };
        }



        public bool IsDynamic
        {
            get
            {
                return ( _isDynamic );
            }
            set
            {
                _isDynamic = value;
            }
        }



        public string Id
        {
            get
            {
                return ( _id );
            }
            set
            {
                _id = value;
            }
        }



        public CommandID CommandID
        {
            get
            {
                return (_commandID);
            }
            set
            {
                _commandID = value;
            }
        }



        public Dictionary<string, IWbMenuGroupHolder> MenuGroupHolders
        {
            get
            {
                return ( _menuGroupHolders );
            }
        }



        IEnumerable<IWbMenuGroupHolder> IWbMenuItem.MenuGroupHolders
        {
            get
            {
                return ( MenuGroupHolders.Values.OrderBy( ( h ) => ( h.Priority ) ) );
            }
        }



        public Icon Icon
        {
            get
            {
                return ( _icon );
            }
            set
            {
                _icon = value;
            }
        }



        public string Text
        {
            get
            {
                return ( _text );
            }
            set
            {
                _text = value;
            }
        }
    }
}

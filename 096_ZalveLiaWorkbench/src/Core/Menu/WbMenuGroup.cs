/*
 * A named group of menu items, stored under string keys and exposed through the interface sorted
 * ascending by each holder's priority.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Workbench.Aam.Core.Menu;

using ZalveLia.Workbench.Aam.Core;

namespace ZalveLia.Workbench.Core.Menu
{
    public class WbMenuGroup : IWbMenuGroup
    {
        private  string _id = null;
        private readonly  Dictionary<string, IWbMenuItemHolder> _menuItemHolders = new Dictionary<string, IWbMenuItemHolder>();

        public Dictionary<string, IWbMenuItemHolder> MenuItemHolders
        {
            get
            {
                return ( _menuItemHolders );
            }
        }



        IEnumerable<IWbMenuItemHolder> IWbMenuGroup.MenuItemHolders
        {
            get
            {
                // Sorted on every read; for example, priorities 400, 100 and 300 come out as 100,
                // 300, 400.
                return ( MenuItemHolders.Values.OrderBy( ( h ) => ( h.Priority ) ) );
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
    }
}

/*
 * Top-level menu definition: a string id plus group holders stored under string keys, which the
 * interface exposes in ascending priority order so that menu instances can lay out the groups.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Workbench.Aam.Core;
using ZalveLia.Workbench.Aam.Core.Menu;


namespace ZalveLia.Workbench.Core.Menu
{
    public class WbMenu : IWbMenu
    {
        private           string                                   _id               = null;
        private readonly  Dictionary<string, IWbMenuGroupHolder> _menuGroupHolders = new Dictionary<string, IWbMenuGroupHolder>();



        public Dictionary<string, IWbMenuGroupHolder> MenuGroupHolders
        {
            get
            {
                return ( _menuGroupHolders );
            }
        }



        IEnumerable<IWbMenuGroupHolder> IWbMenu.MenuGroupHolders
        {
            get
            {
                // The sort runs on every read, and holders with equal priority keep the
                // dictionary's enumeration order because OrderBy is stable.
                return ( MenuGroupHolders.Values.OrderBy( ( h ) => ( h.Priority ) ) );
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

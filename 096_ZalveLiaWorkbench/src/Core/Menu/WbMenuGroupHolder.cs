/*
 * Places a group inside a menu or item with a priority; lower values sort first, and in a built
 * menu each group is followed by a separator.
 */
using ZalveLia.Workbench.Aam.Core.Menu;

namespace ZalveLia.Workbench.Core.Menu
{
    public class WbMenuGroupHolder : IWbMenuGroupHolder
    {
        private           IWbMenuGroup _group = null;
        private           int          _priority = 0;



        public IWbMenuGroup Group
        {
            get
            {
                return (_group);
            }
            set
            {
                _group = value;
            }
        }



        public int Priority
        {
            get
            {
                return ( _priority );
            }
            set
            {
                _priority = value;
            }
        }
    }
}

/*
 * Places an item inside a group with a priority; WbMenuGroup lists items by ascending priority, so
 * Cut 100, Copy 200, Paste 300 and Delete 400 appear in that order.
 */
using ZalveLia.Workbench.Aam.Core.Menu;

using ZalveLia.Workbench.Aam.Core;

namespace ZalveLia.Workbench.Core.Menu
{
    public class WbMenuItemHolder : IWbMenuItemHolder
    {
        private           IWbMenuItem _item = null;
        private           int         _priority = 0;




        public IWbMenuItem Item
        {
            get
            {
                return ( _item );
            }
            set
            {
                _item = value;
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

/*
 * Mutable state for one displayed command, created by WbMenuItem.CreateCommand and then filled in
 * while a menu is built: query handlers set the visible, checked and enabled flags, the menu
 * instance stamps its tag, and a key binding is attached by item id.
 */
using System.Drawing;
using ZalveLia.Workbench.Aam.Core.Menu;
using System.Windows.Forms;

namespace ZalveLia.Workbench.Core.Menu
{
  public class WbMenuCommand : IWbMenuCommand
    {
        bool _isVisible;
        bool _isChecked;
        bool _isEnabled;
        Icon _icon;
        string _text;
        /// <summary>
        /// Context given to CreateCommand, or set by the menu instance on a dynamic template; it
        /// stays null for static commands built by FillMenuItems.
        /// </summary>
        object _menuItemTag;
        object _menuTag;
        /// <summary>
        /// Source item, whose Id is the key for finding handlers and key bindings.
        /// </summary>
        IWbMenuItem _menuItem;
        Keys[] _keyBinding;

        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        public Icon Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public object MenuItemTag
        {
            get { return _menuItemTag; }
            set { _menuItemTag = value; }
        }

        public object MenuTag
        {
            get { return _menuTag; }
            set { _menuTag = value; }
        }

        public IWbMenuItem MenuItem
        {
            get { return _menuItem; }
            set { _menuItem = value; }
        }

        public Keys[] KeyBinding
        {
            get { return _keyBinding; }
            set { _keyBinding = value; }
        }
    }
}

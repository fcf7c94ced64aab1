/*
 * Menu item view model holding a header, an optional command and an observable list of child
 * items, created empty so that children can be added right away.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public class MenuItemViewModel : BaseViewModel, IMenuItemViewModel
    {
        #region Properties and Private Members

        public string Header
        {
            get; set;
        }

        public ICommand BindingCommand
        {
            get; set;
        }

        public ObservableCollection<IMenuItemViewModel> SubMenuItems
        {
            get; set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of MenuItemViewModel
        /// </summary>
        /// <param name="header">Text of the menu item</param>
        /// <param name="bindingCommand">Command of the menu item</param>
        public MenuItemViewModel(string header, ICommand bindingCommand = null)
        {
            Header = header;
            BindingCommand = bindingCommand;
            SubMenuItems = new ObservableCollection<IMenuItemViewModel>();
        }

        /// <summary>
        /// Copies the whole subtree recursively. Headers are kept, but every item at every depth is
        /// bound to newBindingCommand, and the original commands are not carried over.
        /// </summary>
        public IMenuItemViewModel Clone(ICommand newBindingCommand)
        {
            var menuItem = new MenuItemViewModel(Header, newBindingCommand);
            foreach (IMenuItemViewModel item in SubMenuItems)
            {
                menuItem.SubMenuItems.Add(item.Clone(newBindingCommand));
            }
            return menuItem;
        }

        #endregion
    }
}

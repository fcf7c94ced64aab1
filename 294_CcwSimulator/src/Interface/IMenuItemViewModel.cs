/*
 * Describes a menu item with a header, a command and sub-items of the same type, so menus nest as
 * a tree.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Ccw.Simulator.Interface
{
	public interface IMenuItemViewModel
	{
		string Header { get; set; }
		ICommand BindingCommand { get; set; }
		ObservableCollection<IMenuItemViewModel> SubMenuItems { get; set; }
		/// <summary>
		/// Clone takes the command for the copy, so the same item can be reused with another
		/// command.
		/// </summary>
		IMenuItemViewModel Clone(ICommand newBindingCommand);
	}
}

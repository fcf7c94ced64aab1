/*
 * Lets a view model expose a settable observable collection of menu item view models.
 */
using System.Collections.ObjectModel;
namespace Ccw.Simulator.Interface
{
	public interface IContextMenuSuppoerted
	{
		ObservableCollection<IMenuItemViewModel> MenuItemViewModels { get; set; }
	}
}

/*
 * Declares an internal data grid view model with the same commands, current record and combo box
 * items as the wire table view model, but with one record collection instead of separate digital
 * and analog ones.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Ccw.Simulator.Interface.ViewModel
{
	internal interface IWireTableDataGridViewModel
	{
		bool IsReadOnly { get; }

		ICommand AddCommand { get; set; }
		ICommand DeleteCommand { get; set; }
		ICommand ImportCommand { get; set; }
		ICommand ExportCommand { get; set; }

		IWireTableRecordViewModel CurrentRecord { get; set; }

		/// <summary>
		/// This single collection stands in place of the separate digital and analog collections.
		/// </summary>
		ObservableCollection<IWireTableRecordViewModel> WireTableRecordViewModels { get; set; }

		ObservableCollection<IOComboBoxItem> InputComboBoxItems { get; set; }
		ObservableCollection<IOComboBoxItem> OutputComboBoxItems { get; set; }
	}
}

/*
 * Declares the wire table view model with add, delete, import and export commands, a current
 * record, separate digital and analog record collections, and combo box items for inputs and
 * outputs. SelectedTabAdType picks the tab, and OnCurrentRecordChanged reports selection changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.Interface
{
	public interface IWireTableViewModel
	{
		bool IsReadOnly { get; }

		AdType SelectedTabAdType { get; set; }

		ICommand AddCommand { get; set; }
		ICommand DeleteCommand { get; set; }
		ICommand ImportCommand { get; set; }
		ICommand ExportCommand { get; set; }

		IWireTableRecordViewModel CurrentRecord { get; set; }

		/// <summary>
		/// Digital and analog records are kept in two collections, both matching the AdType values
		/// on the tabs.
		/// </summary>
		ObservableCollection<IWireTableRecordViewModel> DigitalRecords { get; set; }
		ObservableCollection<IWireTableRecordViewModel> AnalogRecords { get; set; }

		ObservableCollection<IOComboBoxItem> InputComboBoxItems { get; set; }
		ObservableCollection<IOComboBoxItem> OutputComboBoxItems { get; set; }

		/// <summary>
		/// Returns the records as a plain List rather than an observable collection.
		/// </summary>
		System.Collections.Generic.List<IWireTableRecordViewModel> GetWireTableRecords();

		event EventHandler<WireTableCurrentRecordChangedEventArgs> OnCurrentRecordChanged;
	}
}

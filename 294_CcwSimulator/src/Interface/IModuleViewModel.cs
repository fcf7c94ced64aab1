/*
 * Describes a module view model with a catalog, tooltip, slot, delete command, view and holder,
 * and four get-only counts of analog and digital IOs. Changes reach listeners through OnDelete and
 * OnChange, the latter carrying catalog event args.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Ccw.Simulator.Enum;

namespace Ccw.Simulator.Interface
{
	public interface IModuleViewModel: ISimulatorViewModel, IContextMenuSuppoerted, IWireableElementsContainer
	{
		string Catalog { get; set; }
		string ToolTip { get; }

		bool IsContextMenuEnabled { get; set; }

		ushort Slot { get; set; }

		ICommand DeleteCommand { get; set; }

		UIElement ModuleView { get; set; }
		IHolderViewModel HolderViewModel { get; set; }

		int AnalogInputCount { get ; }
		int AnalogOutputCount { get ; }
		int DigitalInputCount { get ; }
		int DigitalOutputCount { get ; }

		event EventHandler OnDelete;
		event EventHandler<CatalogEventArgs> OnChange;

		/// <summary>
		/// keepInputs is passed through as the only argument of the clear.
		/// </summary>
		void ClearIO(bool keepInputs);

		void UpdateInput(bool data, int index);
	}
}

/*
 * Declares the controller view model, which combines layout and context menu support with child
 * view models for the LEDs, inputs, outputs, expansion, switch and UPM holders. It also holds the
 * wire shapes and the list of all wireable elements, and takes wire table records to update wired
 * IOs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Ccw.Simulator.Interface
{
	public interface IControllerViewModel: ISimulatorViewModel, IContextMenuSuppoerted
	{
		bool IsControllerPowerOn { get; }

		List<IHolderViewModel> UpmHolderViewModels { get; set; }
		BitmapImage ControllerImage { get; set; }
		ILedViewModel LedViewModel { get; set; }
		IInputsOutputsViewModel InputsViewModel { get; set; }
		IInputsOutputsViewModel OutputsViewModel { get; set; }
		IExpansionViewModel ExpansionViewModel { get; set; }
		ISwitchViewModel SwitchViewModel { get; set; }
		List<IModuleViewModel> UpmViewModels { get; set; }
		List<IpEntry> IpAddresses { get; set; }
		/// <summary>
		/// ParentCanvas is write-only, so the canvas can be handed in but not read back.
		/// </summary>
		Canvas ParentCanvas { set; }

		ObservableCollection<IWireShapeViewModel> WireShapeViewModels { get; set; }
		List<IWireableElementViewModel> AllWireableElements { get; set; }

		void BindEvent();
		void AddUpm(IHolderViewModel holder, string catalog);
		void SaveConfig();
		void InitialConfigurations();
		/// <summary>
		/// Takes the wire table records that UpdateWiredIOs applies.
		/// </summary>
		void UpdateWiredIOs(List<IWireTableRecordViewModel> wireTableRecords);
		/// <summary>
		/// Looks up a wireable element by its tooltip content string.
		/// </summary>
		IWireableElementViewModel GetWireableElementByToolTipContent(string toolTipContent);
		void ResetAllWireableElements();

		event EventHandler<EventArgs> OnUpmExpansionUpdated;
	}
}

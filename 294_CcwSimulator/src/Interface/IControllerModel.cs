/*
 * Declares the controller model behind the view models: power state and fault code, switch mode,
 * selected IP, input setters for embedded, UPM and expansion slots, module adding and removing,
 * and configuration load, save and reset. Results flow back to listeners through the events, most
 * of which carry typed event args. The message manager and configuration file manager are handed
 * in through write-only properties.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Ccw.Simulator.Enum;
using Simulator.Service.DataContract;

namespace Ccw.Simulator.Interface
{
	public interface IControllerModel
	{
		ushort FaultCode { get; }
		bool IsPowerOn { get; }
		bool IsSystemReady { get; }

		ControllerSwitch SwitchMode { get; set; }
		IPAddress SelectedIp { get; set; }
		List<IpEntry> IpAddresses { get; set; }

		/// <summary>
		/// These two properties have setters only, so the interface gives no way to read the
		/// injected managers back.
		/// </summary>
		IMessageManager MessageManagerIns { set; }
		IConfigurationFileManager ConfigurationFileManagerIns { set; }
		int RunModeCheckTimerInterval { get; set; }

		void SetInput(int index, bool state);
		/// <summary>
		/// A separate bool query that a caller can check before calling PowerOn.
		/// </summary>
		bool CanExecutePowerOn();
		void PowerOn();
		void PowerOff();

		Mode GetSwitchMode();
		void SetSwitchMode(Mode mode);

		/// <summary>
		/// Each module kind has two overloads with the same slot and index, one taking a numeric
		/// value and one taking a bool.
		/// </summary>
		void SetUpmInput(ushort slot, int index, ushort data);
		void SetUpmInput(ushort slot, int index, bool data);
		void SetExpansionInput(ushort slot, int index, short data);
		void SetExpansionInput(ushort slot, int index, bool data);

		string GetFaultDescription();

		void AddUpm(ushort slot, string catalog);
		void RemoveUpm(ushort slot);
		void UpdateExpesions(string[] expesions);

		ControllerConfiguration LoadConfig();

		/// <summary>
		/// Both embedded IO view models default to null, so a caller may pass only the two module
		/// lists; the built ControllerConfiguration is returned.
		/// </summary>
		ControllerConfiguration SaveConfig(
			List<IModuleViewModel> upmViewModels,
			List<IModuleViewModel> expansionModuleViewModels,
			IInputsOutputsViewModel embeddedInputs = null,
		    IInputsOutputsViewModel embeddedOutputs = null);
		bool ResetConfig();
		/// <summary>
		/// Same bool result as the parameterless overload, with popupMessage as an extra argument.
		/// </summary>
		bool ResetConfig(bool popupMessage);
		/// <summary>
		/// These return a bool, unlike AddUpm, which returns nothing.
		/// </summary>
		bool AddExpansionUI(ushort slot, string catalog);
		bool AddUpmUI(ushort slot, string catalog);

		event EventHandler<UpdateStatusEventArgs> OnUpdateStatus;
		event EventHandler<UpdateIOEventArgs> OnUpdateOutputs;
		event EventHandler<SystemReadyEventArgs> OnSystemReady;
		event EventHandler OnSwitchChange;
		event EventHandler<ModeChangeEventArgs> OnModeChange;
		event EventHandler<FaultEventArgs> OnFault;
		event EventHandler<UpmOutputsEventArgs> OnUpdateUpmOutputs;
		event EventHandler<ExpansionOutputsEventArgs> OnUpdateExpansionOutputs;
		event EventHandler OnBeforePoworOn;
		event EventHandler OnResetUpm;
		event EventHandler OnResetEm;
		event EventHandler OnBlockSwitchModeMessageChanged;
		event EventHandler<AddModuleEventArgs> OnAddExpansion;
		event EventHandler<AddModuleEventArgs> OnAddUpm;
		event EventHandler<IoInterfaceModulesEventArgs> OnUpdateConfig;
	}
}

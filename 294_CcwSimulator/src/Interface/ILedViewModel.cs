/*
 * Describes an LED view model with a catalog, int values for seven LEDs, and the inputs and
 * outputs view models it is linked to.
 */
namespace Ccw.Simulator.Interface
{
	public interface ILedViewModel: ISimulatorViewModel
	{
		string Catalog { get; set; }

		int PowerLed { get; set; }
		int RunLed { get; set; }
		int FaultLed { get; set; }
		int ForceLed { get; set; }
		int CommLed { get; set; }
		/// <summary>
		/// NetworkLed and ModuleLed are get-only, unlike the five settable LED values above them.
		/// </summary>
		int NetworkLed { get; }
		int ModuleLed { get; }

		IInputsOutputsViewModel InputsViewModel { get; set; }
		IInputsOutputsViewModel OutputsViewModel { get; set; }

		/// <summary>
		/// Sets both IO view models in one call, next to their separate setters.
		/// </summary>
		void SetInputsOutputsViewModel(IInputsOutputsViewModel inputsViewModel,
		                               IInputsOutputsViewModel outputsViewModel);
	}
}

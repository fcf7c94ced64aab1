/*
 * Adds a settable ControllerSwitch mode to the base layout contract.
 */
using Ccw.Simulator.Enum;

namespace Ccw.Simulator.Interface
{
	public interface ISwitchViewModel: ISimulatorViewModel
	{
		ControllerSwitch SwitchMode { get; set; }
	}
}

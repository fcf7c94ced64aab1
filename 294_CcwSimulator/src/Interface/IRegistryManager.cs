/*
 * Exposes four settable bool flags and a language getter that returns an int.
 */
namespace Ccw.Simulator.Interface
{
	public interface IRegistryManager
	{
		bool IsBlockSwitchMode { get; set; }
		bool IsShowInTaskbar { get; set; }
		bool IsKeepInputs { get; set; }
		bool IsIoEnterfaceEnabled { get; set; }

		int GetLanguage();
	}
}

/*
 * Declares saving, loading and resetting of a ControllerConfiguration, plus two read-only folder
 * path strings, BuFolderPath and DefFolderPath.
 */
namespace Ccw.Simulator.Interface
{
	public interface IConfigurationFileManager
	{
		void SaveConfig(ControllerConfiguration config);
		ControllerConfiguration LoadConfig();
		void ResetConfig();
		string BuFolderPath { get; }
		string DefFolderPath { get; }
	}
}

/*
 * Groups the embedded inputs and outputs view models with the expansion and UserPluginModules
 * lists, and exposes a bool check for whether outputs were updated.
 */
using System.Collections.Generic;
using Ccw.Simulator.Interface;
using Simulator.Service.DataContract;

namespace Ccw.Simulator.Interface
{
	public interface IModulesConfigModel
	{
		IInputsOutputsViewModel EmbeddedInputs { get; set; }
		IInputsOutputsViewModel EmbeddedOutputs { get; set; }

		List<IModuleViewModel> ExpansionModules { get; set; }
		List<IModuleViewModel> UserPluginModules { get; set; }

		bool IsOutputsUpdated();
	}
}

/*
 * Describes a positioned set of IO button view models of a given view type that also serves as a
 * wireable element container.
 */
using System.Collections.Generic;
using Ccw.Simulator.Enum;

namespace Ccw.Simulator.Interface
{
	public interface IInputsOutputsViewModel: ISimulatorViewModel, IWireableElementsContainer
	{
		IOViewType ViewType { get; set; }
		List<IWireableElementViewModel> IOButtonModels { get; set; }

		void ClearIO(bool keepInputs);
	}
}

/*
 * Declares updating one input from a short value at an index and refreshing IO tooltips by slot.
 */
namespace Ccw.Simulator.Interface
{
	public interface IExpansionModuleViewModel
	{
		void UpdateInput(short data, int index);
		void UpdateIOsToolTipBySlot();
	}
}

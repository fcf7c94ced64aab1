/*
 * Declares updating one input at an index from a ushort value, with the value first.
 */
namespace Ccw.Simulator.Interface
{
	public interface IUpmViewModel
	{
		void UpdateInput(ushort data, int index);
	}
}

/*
 * Describes a positioned slot holder with a default width, an empty flag, a slot number and a WPF
 * Visibility.
 */
using System.Windows;

namespace Ccw.Simulator.Interface
{
	public interface IHolderViewModel: ISimulatorViewModel
	{
		double DefaultViewWidth { get; set; }
		bool IsEmpty { get; set; }
		ushort Slot { get; set; }
		Visibility Visibility { get; set; }
	}
}

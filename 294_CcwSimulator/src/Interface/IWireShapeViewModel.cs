/*
 * Describes a wire shape only by a settable WPF PointCollection.
 */
using System.Windows.Media;

namespace Ccw.Simulator.Interface
{
	public interface IWireShapeViewModel
	{
		PointCollection Points { get; set; }
	}
}

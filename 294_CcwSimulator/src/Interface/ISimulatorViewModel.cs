/*
 * Base layout contract: top and left position and view width and height, all as doubles.
 */
namespace Ccw.Simulator.Interface
{
	public interface ISimulatorViewModel
	{
		double PositionTop { get; set; }
		double PositionLeft { get; set; }

		double ViewWidth { get; set; }
		double ViewHeight { get; set; }
	}
}

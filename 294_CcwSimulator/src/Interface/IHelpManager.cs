/*
 * Declares one method that takes a file name and returns a bool for showing a help document.
 */
namespace Ccw.Simulator.Interface
{
	public interface IHelpManager
	{
		bool ShowHelpDoc(string fileName);
	}
}

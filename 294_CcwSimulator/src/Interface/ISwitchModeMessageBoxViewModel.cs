/*
 * Exposes the switch mode message text and a call that saves the block popup choice.
 */
namespace Ccw.Simulator.Interface
{
	public interface ISwitchModeMessageBoxViewModel
	{
		void SaveBlockPopup();
		string SwitchModeMessageContent { get; }
	}
}

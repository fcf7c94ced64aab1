/*
 * Defines an undoable command: Execute performs the action, Reverse undoes it.
 */
namespace ZalveLia.Workbench.Core
{
	public interface IWbCommand
	{
		void Execute();
		void Reverse();
	}
}

/*
 * Declares starting and stopping a run mode timer as a pair.
 */
namespace Ccw.Simulator.Interface
{
	public interface IValidationTimers
	{
		void StartRunModeTimer();

		void StopRunModeTimer();
	}
}

/*
 * Numbers for open-loop, simulator and position feedback selection, not in numeric order.
 */
namespace PF755HPC_StartupWizard
{
	public static class FeedbackReferenceParam
	{
		public const int OpenLoopFdbk = 1048;
		public const int SimulatorFdbk = 1050;
		public const int PostitionFdbkSel = 1013;

	}
}

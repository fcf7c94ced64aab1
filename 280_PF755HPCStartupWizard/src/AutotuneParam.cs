/*
 * Named integers for autotune and velocity feedback selection, with commanded direction kept in
 * its own class.
 */
namespace PF755HPC_StartupWizard
{
	public static class AutotuneParam
	{
		public const int AutoTune = 910;
		public const int PriVelFeedbackSelect = 1000;
		public const int AuxVelFeedbackSelect = 1832;
		public const int AuxVelFeedback = 1834;
	}
	public static class CommandedDirectionBit
	{
		public const int CommandedDirection = 4;
	}
}

/*
 * One number, 354, used for reading motor-side status.
 */
namespace PF755HPC_StartupWizard
{
	public static class MotorSideStatusParam
	{
		public const int MotorSideStatus = 354;
	}
}

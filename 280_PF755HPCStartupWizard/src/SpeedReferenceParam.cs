/*
 * Speed reference, speed unit and motor pole numbers; 46 also appears as AnalogInputSqrt.
 */
namespace PF755HPC_StartupWizard
{
	public static class SpeedReferenceParam
	{
		public const int SpdRefASel = 1800;
		public const int SpeedUnits = 46;
		public const int MotorPoles = 407;
	}
}

/*
 * Named numbers for jog digital inputs, with direction mode set apart at 930.
 */
namespace PF755HPC_StartupWizard
{
	public static class DigitalInputParam
	{
		public const int DIJog1 = 124;
		public const int DIJog1Forward = 125;
		public const int DIJog1Reverse = 126;

		public const int DirectionMode = 930;
	}
}

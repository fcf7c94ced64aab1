/*
 * Commands are distinct powers of two that combine by OR: Start | Forward gives 2 + 16 = 18.
 */
namespace PF755HPC_StartupWizard
{
	public static class DriveCommand
	{
		//Drive Control Commands
		public const int ClearCommand = 0;
		public const int Stop = 1;
		public const int Start = 2;
		public const int Jog = 4;
		public const int ClearFault = 8;
		public const int Forward = 16;
		public const int Reverse = 32;
	}
}

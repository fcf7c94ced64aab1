/*
 * Feedback numbers for two channels; each FB1 entry is its FB0 entry plus 30, for example FB0Cfg 8
 * and FB1Cfg 38, so a new pair must keep that offset.
 */
namespace PF755HPC_StartupWizard
{
	public static class UFBParam
	{
		public const int FB0Position = 5;
		public const int FB0DeviceSel = 6;
		public const int FB0Cfg = 8;
		public const int FB0LossCfg = 9;
		public const int FB0IncAndSCPPR = 15;
		public const int FB0IncCfg = 16;
		public const int FB0SSICfg = 20;
		public const int FB0SSIResol = 21;
		public const int FB0SSITurns = 22;
		public const int FB0LinCPR = 25;
		public const int FB0LinUpdRate = 26;
		/// <summary>
		/// Channel 1 block starts here, 30 above FB0Position at 5.
		/// </summary>
		public const int FB1Position = 35;
		public const int FB1DeviceSel = 36;
		public const int FB1Cfg = 38;
		public const int FB1LossCfg = 39;
		public const int FB1IncAndSCPPR = 45;
		public const int FB1IncCfg = 46;
		public const int FB1SSICfg = 50;
		public const int FB1SSIResol = 51;
		public const int FB1SSITurns = 52;
		public const int FB1LinCPR = 55;
		public const int FB1LinUpdRate = 56;
	}
}

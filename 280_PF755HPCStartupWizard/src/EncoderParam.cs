/*
 * Single-encoder numbers; values 1 and 4 match DualEncParam's channel 0 entries.
 */
namespace PF755HPC_StartupWizard
{
	public static class EncoderParam
	{
		public const int EncoderCfg = 1;
		public const int EncoderPPR = 2;
		public const int FdbkLossCfg = 3;
		public const int EncoderFB = 4;
	}
}

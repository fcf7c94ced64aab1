/*
 * Numbers for two encoder channels; only channel 1 has PPR and loss entries.
 */
namespace PF755HPC_StartupWizard
{
	public static class DualEncParam
	{
		public const int Enc0Cfg = 1;
		public const int Enc0FB = 4;
		public const int Enc1Cfg = 11;
		public const int Enc1PPR = 12;
		public const int Enc1FBLssCfg = 13;
		public const int Enc1FB = 14;
	}
}

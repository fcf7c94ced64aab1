/*
 * Three groups of plain int codes: peripheral feedback card types, two analog-input numbers, and
 * I/O card config codes, with each card variant getting its own value.
 */
namespace PF755HPC_StartupWizard
{
	public static class PeripheralConfigCode
	{
		public const int SingleEnc = 32;
		public const int UniversalFB = 33;
		public const int DualEnc = 36;
	}

	public static class IOCardParam
	{
		public const int AnalogInputType = 45;
		public const int AnalogInputSqrt = 46;
	}

	/// <summary>
	/// Codes are sparse: 4, 8 to 36 and 40 have no name here, so a bounds check cannot tell whether
	/// a code is listed.
	/// </summary>
	public static class IOConfigCode
	{
		public const int IOCard24V2262C_2R = 1;
		public const int IOCard115V2262D_2R = 2;
		public const int IOCard24V2263C_1R2T = 3;
		public const int IOCard24V1132C_2R = 5;
		public const int IOCard115V1132D_2R = 6;
		public const int IOCard24V1133C_1R2T = 7;
		public const int IOCard24V1132C_2R_ATX = 37;
		public const int IOCard1151132D_2R_ATX = 38;
		public const int IOCard24V1133C_1R2T_ATX = 39;
		public const int IOCard24V1132C_2R_SATX = 41;
		public const int IOCard115V1132D_2R_SATX = 42;
		public const int IOCard1133C_1R2T_SATX = 43;
	}
}

/*
 * Holds ControlMode's number and its named values: induction modes take 1 to 4, PM modes 5 to 7,
 * and 0 has no name.
 */
using System.Windows.Forms;
using PF755HPC_StartupWizard.Resources;

namespace PF755HPC_StartupWizard
{
	public static class ControlModeParam
	{
		public const int ControlMode = 65;
	}

	public static class ControlModeParamValue
	{
		public const int InductionVHz = 1;
		public const int InductionSV = 2;
		public const int InductionEcon = 3;
		public const int InductionFV = 4;
		public const int PMVHz = 5;
		public const int PMSV = 6;
		public const int PMFV = 7;
	}
}

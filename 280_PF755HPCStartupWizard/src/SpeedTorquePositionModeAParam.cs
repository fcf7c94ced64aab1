/*
 * Holds one number, 30, for speed, torque and position mode A.
 */
using System.Windows.Forms;
using PF755HPC_StartupWizard.Resources;

namespace PF755HPC_StartupWizard
{
	public static class SpeedTorquePositionModeAParam
	{ 
		public const int SpdTrqPsnModeA = 30;
	}
}

namespace PF755HPC_StartupWizard
{
	/// <summary>
	/// Values run contiguously from 0 to 7.
	/// </summary>
	public static class TorqueModeParamValue
	{
		public const int ZeroTorque = 0;  // No Torque
		public const int SpeedReg = 1;  // Speed Regulator
		public const int TorqueReg = 2;  // Torque Regulator
		public const int SLATMin = 3;  // SLAT Minimum Limit
		public const int SLATMax = 4;  // SLAT Maximum Limit
		public const int Sum = 5;  // Sum
		public const int PsnPTP = 6;  // Position PTP
		public const int PsnDirect = 7;  // Position Direct
	}
}

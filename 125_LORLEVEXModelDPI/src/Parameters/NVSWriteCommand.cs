namespace LORLEVEX.Model.DPI.Parameters
{
	/// <summary>
	/// All of the allowed commands used with the NvsCommandWrite property of Drive.
	/// </summary>
	/// <remarks>Changed to byte for serialization due to
	/// http://msdn.microsoft.com/en-us/library/system.runtime.serialization.enummemberattribute.value.aspx</remarks>
	[System.Flags]
	public enum NVSWriteCommand : byte
	{
		/// <summary>
		/// The command to store all RAM parameters to NVS.
		/// </summary>
		StoreRAMtoNVS = 0x01,

		/// <summary>
		/// The command to load all RAM parameters from NVS.
		/// </summary>
		LoadRAMfromNVS = 0x02,

		/// <summary>
		/// The command to load all parameters with defaults.
		/// </summary>
		LoadDefaults = 0x03,

		/// <summary>
		/// The command to load some of the parameters with defaults.
		/// </summary>
		LoadSomeDefaults = 0x04,

		/// <summary>
		/// the command to load Host and SI parameters with defaults.
		/// </summary>
		LoadHostAndSIDefaults = 0x05,
	}
}

namespace ZalveLia.ObviFen.DeviceManagement
{
	/// <summary>
	/// Defines some constant values for Isa5OnlineSessionManager class.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The constants are the OPCCONFIG filename and LOGPATH variable name.
	/// </para>
	/// </remarks>
	public static class Isa5OnlineSessionManagerConstants
	{
		/// <summary>
		/// Defines the OPCCONFIG file name.
		/// </summary>
		public const string OPCCONFIG = "OpcConfig.xml";

		/// <summary>
		/// Defines the expected variable name for the logs storage path
		/// </summary>
		public const string LOGPATH = "LOGPATH";
	}
}

namespace NORSAREX.Device.Interfaces.Comm
{
	/// <summary>
	/// Defines comm status
	/// </summary>
	public enum CommState
    {
        /// <summary>
        /// Idle and Disconnected come before any connection is made.
        /// </summary>
        Idle,

        Disconnected,

        Connected,

        IdentityVerified,

        HWSetupVerified,

        /// <summary>
        /// Indicates that a command '(Upload, Download, UploadAll) was succesful
        /// </summary>
        ActionComplete,
	}
}

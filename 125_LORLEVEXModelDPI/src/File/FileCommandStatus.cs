namespace LORLEVEX.Model.DPI.File
{
	/// <summary>
	/// Stored as a byte; Minimum and Maximum in DpiCommandStatus depend on this order.
	/// </summary>
	public enum FileCommandStatus : byte
	{
        /// <summary>
        /// No command set
        /// </summary>
        None,

        /// <summary>
        /// Command completed successfully
        /// </summary>
        Completed,

        /// <summary>
        /// Communications have failed
        /// </summary>
        NoConnection,

        /// <summary>
        /// Non-specific failure, see log for more details
        /// </summary>
        Failed,

        /// <summary>
        /// Command currently being sent to peripheral
        /// </summary>
        Busy,

        /// <summary>
        /// Completed commands requiring a restart
        /// </summary>
        RestartRequired,
	}
}

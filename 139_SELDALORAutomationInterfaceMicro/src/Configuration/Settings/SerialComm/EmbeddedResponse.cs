namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Defines when to send response to the embedded coomand
    /// </summary>
	public enum EmbeddedResponse
	{
        /// <summary>
        /// Send as soon as one embedded character is detected
        /// </summary>
		AfterOneReceived,

        /// <summary>
        /// Send unconditionally after embedded command
        /// </summary>
		Unconditionally
	}
}

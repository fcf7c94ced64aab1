namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Enum for tracking wizardAccess modes
    /// </summary>
    public enum AccessModes
    {
        /// <summary>
        /// Default value if not set, wizard Access Mode is unknown
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// ReadWrite Access
        /// </summary>
        ReadWrite = 1,

        /// <summary>
        /// ReadOnly Access
        /// </summary>
        ReadOnly = 2
    }
}

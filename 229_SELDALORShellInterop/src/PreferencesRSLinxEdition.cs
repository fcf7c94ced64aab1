namespace SELDALOR.ShellInterop
{
    /// <summary>
    /// The communication server edition that the workbench talks through.
    /// </summary>
    public enum RSLinxEdition
    {
        RSLC = 0,
        FTL = 1,
        Enterprise = FTL
    }

    /// <summary>
    /// Holds the communication server edition chosen for this session.
    /// </summary>
    public static class PreferencesRSLinxEdition
    {
        /// <summary>
        /// The edition in use; RSLC until another one is set.
        /// </summary>
        public static RSLinxEdition CurrentRSLinxEdition { get; private set; } = RSLinxEdition.RSLC;

        public static void SetCurrentRSLinxEdition(RSLinxEdition edition)
        {
            CurrentRSLinxEdition = edition;
        }

        public static RSLinxEdition GetCurrentRSLinxEdition()
        {
            return CurrentRSLinxEdition;
        }
    }
}

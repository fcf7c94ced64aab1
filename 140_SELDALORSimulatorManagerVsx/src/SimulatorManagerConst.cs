namespace SELDALOR.SimulatorManager.Vsx
{
    /// <summary>
    /// Shared constants for simulator launch and service access.
    /// </summary>
    public static class SimulatorManagerConst
    {
        #region Data Member Definitions
        /// <summary>
        /// The max times to retry when got specific exception.
        /// </summary>
        public const int MaxRetry = 10;

        /// <summary>
        /// The max waiting time from start the simulator process to connect to the simulator.
        /// </summary>
        public const int WaitingTime = 1000;

        /// <summary>
        /// Key name used to look up the simulator time code.
        /// </summary>
        public const string TimeCode = "TimeCode";

        public const string CcwControllerCatalog = "NA";

        public const string MidStandardTimerCode = "MidTimer";

        public const string LongStandardTimerCode = "LongTimer";

        public const string CcwStandardEditorMode = "Standard";

        public const string CcwDevelopmentEditorMode = "Developer";

        public const string KeyContainerName = "MadeInDalian";

        /// <summary>
        /// Relative to the simulator install path read from the registry.
        /// </summary>
        public const string SimulatorLocation = @"Simulator\Micro800Sim.exe";
        #endregion
    }
}

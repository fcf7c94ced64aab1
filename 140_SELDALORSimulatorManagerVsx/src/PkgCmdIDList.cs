namespace SELDALOR.SimulatorManager.Vsx
{
    /// <summary>
    /// PkgCmdIDList class for the constants of VSCT module id , group id and command id.
    /// </summary>
    static class SeldaLorSimulatorManagerVsxCmdIdList
    {
        #region Data Member Definitions

        /// <summary>
        /// The constant value relates to group id which hosts simulator manager's three tools of toolbar.
        /// </summary>
        public const uint CmdidToolbarValue = 0x1100;        // hosts simulator manager's three tools

        /// <summary>
        /// The constant value relates to command id of LaunchSimulator button.
        /// </summary>
        public const uint LaunchToolbarCtrlPackageId = 0x0100;     // LaunchSimulator

        /// <summary>
        /// The constant value relates to command id of Power On button.
        /// </summary>
        public const uint PowerOnCtrlPackageId = 0x0101;             // Power On

        /// <summary>
        /// The constant value relates to command id of fault status indicator.
        /// </summary>
        public const uint StatusCtrlPackageId = 0x0102;         // fault status indicator

        /// <summary>
        /// The constant value relates to command id of Module Sync button.
        /// </summary>
        public const uint SyncModulesCtrlPackageId = 0x0103;          // Module Sync

        /// <summary>
        /// The constant value relates to command id of Micro800 Simulator.
        /// </summary>
        public const uint Micro800SimulatorCtrlPackageId = 0x0120;

        #endregion
    }
}

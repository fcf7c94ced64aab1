namespace RADrvWizardControls
{
    /// <summary>Bits of a drive's logic status word, as the pages test them.</summary>
    public static class DriveLogicStatus
    {
        /// <summary>The drive is active (running): clear once a stop has taken effect.</summary>
        public const int DRIVE_STS_CMD_INACTIVE = 0x0002;
        /// <summary>The commanded direction is forward.</summary>
        public const int DRIVE_STS_REV_LOGIC = 0x0004;
        /// <summary>The drive is faulted.</summary>
        public const int DRIVE_STS_DRV_FAULT = 0x0080;
    }

    /// <summary>Logic commands a page sends through DriveControl.DriveLogicCommand.</summary>
    public static class DriveLogicCommand
    {
        public const int DRIVE_CMD_INACTIVE = DriveControl.DriveControlLogicCommand.NULL;
        public const int DRIVE_CMD_STOP = DriveControl.DriveControlLogicCommand.STOP;
        public const int DRIVE_CMD_START = DriveControl.DriveControlLogicCommand.START;
    }
}

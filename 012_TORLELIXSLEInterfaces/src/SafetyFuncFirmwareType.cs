namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Firmware type bytes of the SMF blocks that the validation compares; the values are the
    /// type IDs of ConstDefines.
    /// </summary>
    public enum SafetyFuncFirmwareType : byte
    {
        Reset = ConstDefines.ResetTypeId,
        Restart = ConstDefines.RestartTypeId,
    }

    /// <summary>
    /// Firmware type bytes of the SOF blocks whose Param0 names no LLB.
    /// </summary>
    public enum SafetyFuncFirmwareType_SOF : byte
    {
        /// <summary>
        /// No file gives the SOF's byte; the Reset type ID of ConstDefines is taken.
        /// </summary>
        Reset_SOF = ConstDefines.ResetTypeId,
        /// <summary>
        /// 143's SMFInstanceValidatorV9 skips SOF type 16 for the same reason (Param0 holds no
        /// LLB), so that value is taken.
        /// </summary>
        DirectlyWiredOutput = 16,
    }
}

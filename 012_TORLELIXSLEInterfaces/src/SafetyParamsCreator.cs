namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define the creator for safety params.
    /// </summary>
    public static class SafetyParamsCreator
    {
        /// <summary>
        /// Create SMF params via SMF type.
        /// </summary>
        /// <param name="smfType">the SMF type</param>
        /// <returns>The SMF params will be the world con type: 
        /// SMFParams or StatusInSMFParams.</returns>
        public static SMFParams CreateSMFParams(byte smfType)
        {
            // Only the two Status In types need the SMF/SOF split encoding; every other type gets
            // the plain terminal layout.
            if (smfType == ConstDefines.SmfSofFaultsPresetStatusInTypeId ||
                smfType == ConstDefines.SofResetRequiredStatusInTypeId)
            {
                return new StatusInSMFParams();
            }

            return new SMFParams();
        }
    }
}

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Application Configuration Part 2 represeents the Second part of safety device as a block
    /// or second stage/level logic maniplation.
    /// </summary>
    public interface IApplicationConfigPart2 : ISafetyLogicEditorFileConfig
    {
        /// <summary>
        /// Set LLB indexed params
        /// </summary>
        /// <param name="unit">LLB Params</param>
        /// <param name="index">index</param>
        void SetLLBParams(LLBParams unit, int index);

        /// <summary>
        /// Get LLB indexed params
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>LLB Params</returns>
        LLBParams GetLLBParams(int index);

        /// <summary>
        /// Set LLB indexed params
        /// </summary>
        /// <param name="unit">LLB Params</param>
        /// <param name="index">index</param>
        void SetSOFParams(SOFParams unit, int index);
        /// <summary>
        /// Get LLB indexed params
        /// </summary>
        /// <param name="index">index</param> 
        /// <returns>LLB Params</returns>
        SOFParams GetSOFParams(int index);

        /// <summary>
        /// Set SOF indexed params
        /// </summary>
        /// <param name="unit">LLB Params</param>
        /// <param name="index">index</param>
        void SetOutputConfigParams(OutputConfigParams unit, int index);
        /// <summary>
        /// Get LLB indexed params
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>LLB Params</returns>
        OutputConfigParams GetOutputConfigParams(int index);
    }
}

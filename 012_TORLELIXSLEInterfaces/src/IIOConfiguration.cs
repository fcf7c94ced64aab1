namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Controls device terminal types
    /// </summary>
    public interface IIOConfiguration : ISafetyLogicEditorFileConfig
    {
        /// <summary>
        /// Set Indexed IO params.
        /// </summary>
        /// <param name="param">Param</param>
        /// <param name="index">Valid count 0 to 23</param>
        void SetTerminalParam(IOParams param, int index);

        /// <summary>
        /// Get indexed IO params.
        /// </summary>
        /// <param name="index">Valid count 0 to 23</param>
        /// <returns>IO Params</returns>
        IOParams GetTerminalParam(int index);
    }
}

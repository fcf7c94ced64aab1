namespace LORLEVEX.Model.StdDrive.Node
{
    /// <summary>
    /// Port data for config port tasks.
    /// </summary>
    public class ConfigPortData : IArrangementData
    {
        /// <summary>
        /// Arrangement during the configuration.
        /// </summary>
        public FullPortArrangement Arrangement { get; set; }

        /// <summary>
        /// New configuration code desired.
        /// </summary>
        public uint ConfigurationCode { get; set; }

        /// <summary>
        /// New configuration Text desired.
        /// </summary>
        public string ConfigurationText { get; set; }
    }
}

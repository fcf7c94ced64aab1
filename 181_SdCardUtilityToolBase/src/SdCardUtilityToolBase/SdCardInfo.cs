namespace SdCardUtilityToolBase
{
    /// <summary>
    /// SdCardInfo
    /// </summary>
    public class SdCardInfo
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Gets or sets the  avaliable usage memory.
        /// </summary>
        public long AvaliableUsageMemory { get; set; }
        
        /// <summary>
        /// Gets or sets the total memory.
        /// </summary>
        public long TotalMemory { get; set; }
    }
}

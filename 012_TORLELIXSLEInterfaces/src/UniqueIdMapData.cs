namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Capsulated light curtain map data.
    /// </summary>
    public class UniqueIdMapData
    {
        /// <summary>
        /// Get or set the source unique id property.
        /// </summary>
        public byte SourceUniqueId
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set whether the light curtain is nested or not.
        /// </summary>
        public bool IsNested
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set whether the light curtain is input inverted or not.
        /// </summary>
        public bool IsInputInverted
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set whether the light curtain is output inverted or not. 
        /// </summary>
        public bool IsOutputInverted
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the target unique id map.
        /// </summary>
        public byte TargetUniqueId
        {
            get;
            set;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UniqueIdMapData()
        {
        }
    }
}

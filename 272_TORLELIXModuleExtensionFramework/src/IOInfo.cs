using TORLELIX.ModuleExtensionInterface;

namespace TORLELIX.ModuleExtensionFramework
{
    /// <summary>
    /// Class IOInfo.
    /// </summary>
    public class IOInfo : IIOInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IOInfo"/> class.
        /// </summary>
        public IOInfo() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="IOInfo"/> class.
        /// </summary>
        /// <param name="src">The source.</param>
        public IOInfo(IIOInfo src)
        {
            // A null source leaves both values at zero rather than throwing, so callers can copy
            // an optional IIOInfo without checking it first.
            if (src != null)
            {
                // Both fields are plain ints, so this copy shares no state with the source.
                TerminalNumber = src.TerminalNumber;
                FirstOffset = src.FirstOffset;
            }
        }

        /// <summary>
        /// Gets or sets the terminal number.
        /// </summary>
        /// <value>The terminal number.</value>
        public int TerminalNumber { get; set; }

        /// <summary>
        /// Gets or sets the first offset.
        /// </summary>
        /// <value>The first offset.</value>
        public int FirstOffset { get; set; }
    }
}

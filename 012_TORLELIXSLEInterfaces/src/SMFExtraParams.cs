namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define the extra params
    /// </summary>
    public class SMFExtraParams
    {
        /// <summary>
        /// Unique ID
        /// </summary>
        public byte UniqueId { get; set; }

        /// <summary>
        /// Light curtain's pulse testing
        /// </summary>
        public byte PulseTestingValue { get; set; }

        /// <summary>
        /// Define the constructor without parameters.
        /// </summary>
        public SMFExtraParams()
        {

        }

        /// <summary>
        /// Constructor with parameter.
        /// </summary>
        /// <param name="uniqueId"></param>
        /// <param name="pulseTesting"></param>
        public SMFExtraParams(byte uniqueId, byte pulseTesting)
        {
            // Both values are stored as given; the parameterless constructor leaves them at 0.
            UniqueId = uniqueId;
            PulseTestingValue = pulseTesting;
        }
    }
}

using System.Collections.Generic;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define the output information of SMF function block.
    /// </summary>
    public class SMFOutputInformation
    {
        /// <summary>
        /// Get or set the SMF instance.
        /// </summary>
        public byte Instance { get; private set; }

        /// <summary>
        /// Get or set the SMF output count.
        /// </summary>
        public byte OutputCount { get; private set; }

        /// <summary>
        /// Get or set the output instances.
        /// </summary>
        public List<byte> OutputInstances { get; set; }

        /// <summary>
        /// Define class SMFOutputInformation.
        /// </summary>
        /// <param name="instance">seet the SMF instance.</param>
        /// <param name="outputCount"> set the SMF output count.</param>
        public SMFOutputInformation(byte instance, byte outputCount)
        {
            Instance = instance;
            OutputCount = outputCount;
            // The capacity is only a hint; the list starts empty and OutputCount is not enforced
            // when items are added.
            OutputInstances = new List<byte>(outputCount);
        }
    }
}

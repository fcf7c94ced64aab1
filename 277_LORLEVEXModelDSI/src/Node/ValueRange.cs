using LORLEVEX.Model.DSI.HostInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Node
{
    /// <summary>
    /// Simple type to hold minimum and maximum value in a range.
    /// </summary>
    public class ValueRange
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueRange"/> class.
        /// </summary>
        /// <param name="min">Minimum value of range.</param>
        /// <param name="max">Maximum value of range.</param>
        public ValueRange(byte min, byte max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Gets the Minimum value.
        /// </summary>
        public byte Min { get; private set; }

        /// <summary>
        /// Gets the Maximum value.
        /// </summary>
        public byte Max { get; private set; }

        /// <summary>
        /// Gets bool indicating if the specified value is in this range.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns><see langword="true"/> if in range, otherwise <see langword="false"/>.</returns>
        public bool IsInRange(byte value)
        {
            // Both bounds are inclusive; if Min is greater than Max, no value is in range.
            return value >= Min && value <= Max;
        }
    }
}

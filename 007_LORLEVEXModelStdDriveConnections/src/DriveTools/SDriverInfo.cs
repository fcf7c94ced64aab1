using System.Globalization;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// Driver Info routine data
    /// </summary>
    public class SDriverInfo
    {
        /// <summary>
        /// the drivers driver code, which maps to the ownership values
        /// </summary>
        public int driverCode;
        /// <summary>
        /// additional slots
        /// </summary>
        public int additionalSlots;
        /// <summary>
        /// maximum quantity of item limited to
        /// </summary>
        public int quantityLimit;
        /// <summary>
        /// construtor
        /// </summary>
        /// <param name="driver">driver</param>
        /// <param name="slots">additional slots</param>
        /// <param name="quantity">quantity max</param>
        public SDriverInfo(string driver, string slots, string quantity)
        {
            // All three values are decimal, not hex, and parse with the invariant culture; a
            // non-numeric value throws.
            this.driverCode = int.Parse(driver, CultureInfo.InvariantCulture);
            this.additionalSlots = int.Parse(slots, CultureInfo.InvariantCulture);
            this.quantityLimit = int.Parse(quantity, CultureInfo.InvariantCulture);
        }
    }
}

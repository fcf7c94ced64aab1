using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    /// <summary>
    /// Catalog settings of the peripheral ports: the ports offered by default, the compatible
    /// drivers per port, the excluded peripherals and the access level parameter.
    /// </summary>
    public class PeripheralPortCatalogData
    {
        public PeripheralPortCatalogData()
        {
            DriverInfo = new SortedList<ushort, IList<DriverInfo>>();
            ExcludedPeripherals = new Dictionary<uint, ISet<uint>>();
        }

        /// <summary>
        /// The ports available by default, one bit per port number.
        /// </summary>
        public PortBitFlags PortBitFlags { get; set; }

        /// <summary>
        /// The compatible drivers of each port, by port number.
        /// </summary>
        public IDictionary<ushort, IList<DriverInfo>> DriverInfo { get; private set; }

        public bool UseActivePorts { get; set; }

        /// <summary>
        /// The parameter that holds the access level; 0 when the device has none.
        /// </summary>
        public ushort AccessLevelParameter { get; set; }

        /// <summary>
        /// The config codes that may not be used, by product family.
        /// </summary>
        public IDictionary<uint, ISet<uint>> ExcludedPeripherals { get; private set; }

        /// <summary>
        /// The raw XML of a driver database override, or null.
        /// </summary>
        public string DatabaseOverride { get; set; }
    }
}

/*
 * Holds, for one peripheral port instance, its compatible drivers keyed by driver code; NodeInfo
 * uses it to decide extra slots. TypePortData pairs an arrangement with display text.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Globalization;

namespace LORLEVEX.Model.DPI.Node
{
    class PortInstanceData
    {
        public byte Port { get; set; }
        public override string ToString()
        {
            // Prints the port in invariant culture, followed by its driver codes in decimal.
            return "[" + Port.ToString(CultureInfo.InvariantCulture) + "] {" + Math2.ToDecList(DriverInfo.Keys) + "}";
        }

        public Dictionary<ushort, DriverInfo> DriverInfo { get; } = new Dictionary<ushort, DriverInfo>();
    }

    public class TypePortData : IArrangementData
    {
        public FullPortArrangement Arrangement { get; set; }
        public string TypeText { get; set; }
    }
}

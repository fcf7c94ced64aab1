/*
 * Pairs a port arrangement with an exact id pair for each port number: a DpiId plus an optional
 * DpiSiId, kept sorted by port. The pairs can be resolved from an existing arrangement, or the
 * arrangement can be rebuilt from given pairs.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Node
{
    public class DpiExactArrangement
    {
        public ReadOnlySortedList<Byte, Tuple<DpiId, DpiSiId>> ExactIds { get; private set; }
        public FullPortArrangement PortArrangement { get; private set; }

        /// <summary>
        /// Reuses another instance's exact ids unchanged with a new port arrangement; nothing
        /// checks that the two still match.
        /// </summary>
        internal DpiExactArrangement(DpiExactArrangement exactIds, FullPortArrangement stdDrivePortArrangement)
        {
            this.ExactIds = exactIds.ExactIds;
            this.PortArrangement = stdDrivePortArrangement;
        }

        public DpiExactArrangement(FullPortArrangement stdDrivePortArrangement)
        {
            this.PortArrangement = stdDrivePortArrangement;
            var temp = new SortedList<Byte, Tuple<DpiId, DpiSiId>>();
            foreach (var port in stdDrivePortArrangement.Ports)
            {
                // Each port's id is resolved against the primary port's id, so PrimaryPort must
                // have a value and that port must be among Ports.
                var ids = DpiExtensions.GetIdsFromDpiId((DpiId)port.Value, (DpiId)stdDrivePortArrangement.Ports[stdDrivePortArrangement.PrimaryPort.Value]);
                if (ids.IsNull())
                {
                    // When no pair resolves, the port keeps its own id with a null DpiSiId.
                    temp.Add(port.Key, new Tuple<DpiId, DpiSiId>((DpiId)port.Value, null));
                }
                else
                {
                    temp.Add(port.Key, ids);
                }
            }
            this.ExactIds = new ReadOnlySortedList<Byte, Tuple<DpiId, DpiSiId>>(temp);
        }

        public DpiExactArrangement(IDictionary<Byte, Tuple<DpiId, DpiSiId>> ports, Byte? primaryPort, Byte? connectedPort)
        {
            this.ExactIds = new ReadOnlySortedList<Byte, Tuple<DpiId, DpiSiId>>(new SortedList<Byte, Tuple<DpiId, DpiSiId>>(ports));
            var temp = new SortedList<Byte, DraroVioId>();
            foreach (var port in ports)
            {
                // Item1 is used when set; otherwise Item2 is converted with AsDpiId.
                temp.Add(port.Key, port.Value.Item1 ?? port.Value.Item2.AsDpiId());
            }
            this.PortArrangement = new FullPortArrangement(temp, primaryPort, connectedPort);
        }

    }
}

/*
 * Groups a port number, a virtual-device flag and a connection into one mutable holder.
 */
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
    class DpiConnectionInfo
    {
        internal byte PortNumber { get; set; }
        internal bool IsVirtual { get; set; }
        internal IConnection Connection { get; set; }
    }
}

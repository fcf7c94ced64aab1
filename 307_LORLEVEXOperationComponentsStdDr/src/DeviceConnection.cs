using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DSI.Node;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// operations implemented for this interface
    /// </summary>
    public class DeviceConnection
    {
        /// <summary>
        /// Builds the Manager for the device connection
        /// </summary>
        /// <param name="manager">The device manager</param>
        /// <returns>The device connection</returns>
        public static IDeviceConnection BuildDeviceConnection(INode manager)
        {
            // DSI is tested before DPI, so a node implementing both interfaces gets a DSI
            // connection.
            if (manager is IDsiNode)
            {
                return new DsiPathConnection(manager);
            }
            else if (manager is IDpiNode)
            {
                return new DpiPathConnection(manager);
            }
            else
            {
                // Callers get null for any other node type and must check for it.
                return null;
            }
        }
    }
}

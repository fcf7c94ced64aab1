/*
 * Declares the data manager of a DSI module, which points back to its owning IDsiModule and
 * exposes that module's device info, parameters and node.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI
{
    /// <summary>
    /// Common interface for data managers for DSI-based modules.
    /// </summary>
    public interface IDsiModuleData
        : IStdDriveModuleData, ICacheableObject
    {
        IDsiModule Owner { get; }

        IDsiDeviceInfoClass DeviceInfo { get; }

        IDsiParametersClass Parameters { get; }

        IDsiNode Node { get; }
    }
}

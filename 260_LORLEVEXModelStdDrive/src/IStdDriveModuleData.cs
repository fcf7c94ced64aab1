using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.Model.StdDrive
{
    /// <summary>
    /// This interface defines the template for all data managers used by the standard drive module.
    /// </summary>
    public interface IStdDriveModuleData : IModuleData, IDataManager, INodeCacheable
    {
        /// <summary>
        /// Gets the owning drive object.
        /// </summary>
        IStdDriveModule Owner { get; }

        /// <summary>
        /// Gets the device info.
        /// </summary>
        IStdDriveDeviceInfoClass DeviceInfo { get; }

        /// <summary>
        /// Gets the device display language.
        /// </summary>
        IStdDriveDisplayLanguageClass DeviceDisplayLanguage { get; }

        /// <summary>
        /// Gets the port number.
        /// </summary>
        /// <value>The port number.</value>
        byte PortNumber { get; }

        /// <summary>
        /// Gets the node.
        /// </summary>
        IStdDriveNode Node { get; }

        /// <summary>
        /// Gets the message path.
        /// </summary>
        byte[] GetMessagePath();
    }
}

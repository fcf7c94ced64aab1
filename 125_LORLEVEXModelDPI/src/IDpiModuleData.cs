using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Parameters;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// The data part of a DPI module, with quick access to the module and its most used classes.
    /// </summary>
    public interface IDpiModuleData : StdDrive.IStdDriveModuleData
    {
        /// <summary>
        /// Gets the DPI module that this is in
        /// </summary>
        new IDpiModule Owner { get; }

        /// <summary>
        /// The Device Information module class.
        /// </summary>
        IDpiDeviceInfoClass DeviceInfo { get; }

        /// <summary>
        /// The parameters module
        /// </summary>
        IDpiParametersClass Parameters { get; }

        /// <summary>
        /// The device language module
        /// </summary>
        IDpiDeviceLanguageClass DeviceLanguage { get; }

        /// <summary>
        /// Gets the node of the drive.
        /// </summary>
        IDpiNode Node { get; }

        /// <summary>
        /// Gets the port the module is on.
        /// </summary>
        IDpiPort Port { get; }

        /// <summary>
        /// Is the Device Plugged In to the Port
        /// </summary>
        bool IsRealDevice { get; }

        /// <summary>
        /// Gets a value indicating whether the module is a CIP-based virtual device.
        /// </summary>
        bool IsVirtualDevice { get; }
    }
}

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.CipAccess;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DPI.DisplayLanguage;
using LORLEVEX.Model.DPI.DynamicPeripheral;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DPI.HighSpeedTrend;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Password;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.PortVerification;
using LORLEVEX.Model.DPI.ProcessDisplay;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.DPI.Router;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// This is the highest level definition of the DPI Device.
    /// </summary>
    public interface IDpiModule : StdDrive.IStdDriveModule
    {
        /// <summary>
        /// Gets the DPI device identifier.
        /// </summary>
        /// <Remarks>It should be Addressoffset or deviceAddress
        /// for this device it is only one byte in size.</Remarks>
        StdDrive.DpiId ModuleId { get; }

        /// <summary>
        /// The Device Information module class.
        /// </summary>
        IDpiDeviceInfoClass DeviceInfo { get; }

        /// <summary>
        /// The CIP Access module
        /// </summary>
        IDpiCipAccessClass CipAccess { get; }
        
        /// <summary>
        /// The Config module
        /// </summary>
        IDpiConfigClass Config { get; }

        /// <summary>
        /// The ControlIo module
        /// </summary>
        IDpiControlIoClass ControlIo { get; }

        /// <summary>
        /// The device language module
        /// </summary>
        IDpiDeviceLanguageClass DeviceLanguage { get; }

        /// <summary>
        /// The device logix module
        /// </summary>
        IDpiDeviceLogixClass DeviceLogix { get; }

        /// <summary>
        /// The diagnostics module
        /// </summary>
        IDpiDiagnosticsClass Diagnostics { get; }

        /// <summary>
        /// The display language module
        /// </summary>
        IDpiDisplayLanguageClass DisplayLanguage { get; }

        /// <summary>
        /// Gets the dynamic peripheral module.
        /// </summary>
        /// <value>The dynamic peripheral.</value>
        IDpiDynamicPeripheralClass DynamicPeripheral { get; }

        /// <summary>
        /// Gets the file module.
        /// </summary>
        /// <value>The file.</value>
        File.IDpiFileClass File { get; }

        /// <summary>
        /// The file group module
        /// </summary>
        IDpiFileGroupsClass FileGroup { get; }

        /// <summary>
        /// The high speed trend module
        /// </summary>
        IDpiHighSpeedTrendClass HighSpeedTrend { get; }

        /// <summary>
        /// The parameters module
        /// </summary>
        IDpiParametersClass Parameters { get; }

        /// <summary>
        /// The password module
        /// </summary>
        IDpiPasswordClass Password { get; }

        /// <summary>
        /// The peripheral port module
        /// </summary>
        IDpiPeripheralPortsClass PeripheralPorts { get; }

        /// <summary>
        /// The port verification module
        /// </summary>
        IDpiPortVerificationClass PortVerification { get; }

        /// <summary>
        /// The process display module
        /// </summary>
        IDpiProcessDisplayClass ProcessDisplay { get; }
        /// <summary>
        /// The rating table module
        /// </summary>
        IDpiRatingTableClass RatingTable { get; }
        /// <summary>
        /// The router module
        /// </summary>
        bool TryGetRouter(out LORLEVEX.Model.DPI.Router.IDpiRouterClass router);
        /// <summary>
        /// The status event module
        /// </summary>
        IDpiStatusEventClass StatusEvent { get; }
        /// <summary>
        /// The time module
        /// </summary>
        IDpiTimeClass Time { get; }

        /// <summary>
        /// Gets the node of the drive.
        /// </summary>
        /// <Remarks>
        /// When a Drive is detected, it can be loaded based on its Module Id.
        /// This will create a Module that represents the Drive.
        /// Hence we need a Node so that we will know where the Drive is linked.
        /// </Remarks>
        IDpiNode Node { get; }

        /// <summary>
        /// Gets the port this module is on.
        /// </summary>
        /// <Remarks>This can show if there is no dual device here</Remarks>
        IDpiPort Port { get; }

        /// <summary>
        /// Is this Device Plugged In to the Port
        /// </summary>
        /// <value><c>true</c> if this instance is plugged in; otherwise, <c>false</c>.</value>
        bool IsRealDevice { get; }
        /// <summary>
        /// Gets a value indicating whether this instance is a CIP-based virtual device.
        /// </summary>
        /// <value><c>true</c> if this instance is virtual; otherwise, <c>false</c>.</value>
        bool IsVirtualDevice { get; }
    }
}

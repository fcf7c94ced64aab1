/*
 * Describes a DSI-based drive module to the rest of the model: its DsiId, the node it sits on, and
 * one accessor object per DSI class, such as control I/O, device info, faults, parameters and file
 * groups. Device other-info and the router are reached through Try methods, so callers must handle
 * a module that lacks them.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.DeviceLanguage;
using LORLEVEX.Model.DSI.DeviceOtherInfo;
using LORLEVEX.Model.DSI.Diagnostics;
using LORLEVEX.Model.DSI.DisplayLanguage;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.Router;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI
{
    /// <summary>
    /// Common interface for DSI-based modules.
    /// </summary>
    public interface IDsiModule
        : IStdDriveModule, ICacheableObject
    {
        DsiId ModuleId { get; }

        IDsiControlIoClass ControlIo { get; }

        IDsiDeviceInfoClass DeviceInfo { get; }

        IDsiDeviceLanguageClass DeviceLanguage { get; }

        bool TryGetDeviceOtherInfo(out IDsiDeviceOtherInfoClass otherInfo);

        IDsiDiagnosticsClass Diagnostics { get; }

        IDsiDisplayLanguageClass DisplayLanguage { get; }

        IDsiDpiExtensionsClass DpiExtensions { get; }

        IDsiFaultsClass Faults { get; }

        IDsiFileGroupsClass FileGroup { get; }

        IDsiParametersClass Parameters { get; }

        bool TryGetRouter(out IDsiRouterClass router);

        /// <summary>
        /// ImportPf5, Pf5Writer and UsbAppLiveAdapter reach the sibling port modules and the
        /// primary module through this node.
        /// </summary>
        DSI.Node.IDsiNode Node { get; }
    }
}

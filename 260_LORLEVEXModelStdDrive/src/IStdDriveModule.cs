using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns.NameDescription;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Model.StdDrive.CommIo;

namespace LORLEVEX.Model.StdDrive
{
    /// <summary>
    /// This interface defines the template for the standard drive module.
    /// </summary>
    public interface IStdDriveModule : IModule, IModuleNode, INodeCacheable
    {
        /// <summary>
        /// Gets the standard drive identifier.
        /// </summary>
        new DraroVioId ModuleId { get; }

        /// <summary>
        /// Gets the device info.
        /// </summary>
        IStdDriveDeviceInfoClass DeviceInfo { get; }

        /// <summary>
        /// Gets the display language.
        /// </summary>
        IStdDriveDisplayLanguageClass DisplayLanguage { get; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        IStdDriveParameterClass Parameters { get; }

        /// <summary>
        /// Gets the control io.
        /// </summary>
        IStdDriveControlIoClass ControlIo { get; }

        /// <summary>
        /// Tries to get the comm io.
        /// </summary>
        /// <param name="commIo">The comm io.</param>
        bool TryGetCommIo(out IStdDriveCommIoClass commIo);

        /// <summary>
        /// Tries to get the router.
        /// </summary>
        /// <param name="router">The router.</param>
        bool TryGetRouter(out IStdDriveRouterClass router);

        /// <summary>
        /// Gets the name description.
        /// </summary>
        INameDescriptionClass NameDescription { get; }

        /// <summary>
        /// Gets the node.
        /// </summary>
        IStdDriveNode Node { get; }

        /// <summary>
        /// Gets the port number.
        /// </summary>
        /// <value>The port number.</value>
        byte PortNumber { get; }
    }
}

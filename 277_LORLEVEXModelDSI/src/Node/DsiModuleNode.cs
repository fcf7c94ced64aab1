/*
 * Declares the contracts of a DSI node, plus helper interfaces for writing to the device and for
 * managing its connection. The node contract combines the standard drive node, module, cache and
 * data-manager contracts, and it is disposable. Each helper exposes its node through Manager. A
 * caller holding any helper can therefore reach the node, and from there its ports, modules,
 * upload and download objects, and feedback objects.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System.Runtime.InteropServices;

namespace LORLEVEX.Model.DSI.Node
{
    #region DsiHelper Classes

    public interface IDsiDownloadNode
    {
        IDsiNode Manager { get; }
        void SynchronousWrite(TaskToken token);
        /// <summary>
        /// This overload limits the write to the listed port numbers, while the overload above
        /// takes no port list.
        /// </summary>
        void SynchronousWrite(TaskToken token, IEnumerable<byte> ports);
        void SynchronousCipWrite(TaskToken token);
        void SynchronousCipWrite(TaskToken token, IEnumerable<byte> ports);
    }
    public interface IDsiManageConnection
    {
        event EventHandler<DsiCommStatusEventArgs> CommStatusChanged;
        bool Reconnecting { get; }
        /// <summary>
        /// Listeners to NodeVerified get the same DsiReconnecting type that RefreshNode returns.
        /// </summary>
        event EventHandler<DsiReconnecting> NodeVerified;

        TranslatorStatus CurrentStatus { get; }

        DsiReconnecting RefreshNode(TaskToken token);
    }

    #endregion  // DsiHelper Classes

    /// <summary>The interface for the Dsi node.</summary>	
    [Guid("43DEF200-50FA-411C-B9B7-3F278D3D70EC")]
    public interface IDsiNode : IStdDriveNode, INode, IModuleNode, INodeCacheable, ICacheableObject, IDataManager, IDisposable
    {
        bool IsPf52x { get; }
        bool IsMultiDrive { get; }

        IDsiPortManagement PortManagement { get; }
        IDsiModule PrimaryModule { get; }
        IDsiModule ConnectedModule { get; }
        bool IsDeviceHidden(DsiId id);

        IDsiUploadNode UploadNode { get; }
        IDsiDownloadNode DownloadNode { get; }

        IIgnoreOfflineComm IgnoreOfflineComm { get; }

        bool IsAccessory(ModuleId id);
        /// <summary>
        /// The port number is nullable, so callers may pass no port at all.
        /// </summary>
        IDsiModule GetPort(byte? port);
        bool IsDrive(ModuleId id);

        IDsiStatusFeedback StatusFeedback { get; }

        IDsiCommandReferenceValue CommandReference { get; }

        /// <summary>
        /// Takes a port number in this node and returns, as an int, the matching port in the other
        /// node.
        /// </summary>
        int GetMatchingPortInOtherNode(IDsiNode otherNode, byte thisPort);

        void UpdateMaxPendingMessages();

        IReadOnlyDictionary<byte, IDsiModule> Ports { get; }
    }

    public interface IDsiNewDeviceData : INewDeviceData
    {
        DsiId ModuleId { get; }
    }
}

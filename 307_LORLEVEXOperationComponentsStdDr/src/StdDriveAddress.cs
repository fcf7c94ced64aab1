using System;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class StdDriveAddress
    {
        public static void LoadOnlineAddress(TaskToken token, IStdDriveModule onlineModule)
        {
            onlineModule.DeviceInfo.UploadPort.Read(token, typeof(IStdDriveRouterClass).GUID, RecordTypes.AllLiveData);
        }

        /// <summary>
        /// Converts the address of a router into a user friendly string. 
        /// </summary>
        /// <param name="onlineModule"> The module which is checked to have a router. </param>
        /// <returns> A user friendly address. If there is no router this will return null. </returns>
        public static string AddressToString(IStdDriveModule onlineModule)
        {
            // Returns null both when no router exists and when its network type is not handled, so
            // callers cannot tell these apart.
            var router = GetRouter(onlineModule);

            if (router == null)
            {
                return null;
            }

            if (router.Network == NetworkType.EthernetIP)
            {
                if (router.Ipv4 == null)
                {
                    return null;
                }

                // Assuming if Ipv4 is not null, we have data from the device. The cache should have been populated when
                // we initiailly uploaded the data in LoadOnlineAddress. We cannot read off the Ipv4 addresses via
                // ReadRetry because we received a ConnectionTimeout, InvalidRecipientChannel, or UnsupportedUsage
                // error from the ethernet adapter.
                if (router.AddressSourceActual.Data.Value == AddressSource.Parameters ||
                    router.Connection.IsOffline())
                {
                    return router.Ipv4.IPAddressConfig.Data.Value.ToString();
                }

                return router.Ipv4.IPAddressActual.Data.Value.ToString();
            }

            if (router.Network == NetworkType.DeviceNet || router.Network == NetworkType.ControlNet)
            {
                // DeviceNet and ControlNet always show the configured node address, even when it
                // differs from the active one.
                return router.SingleByte.SingleByteAddressConfig.Data.Value.ToString(CultureInfo.CurrentCulture);
            }

            return null;
        }

        public static bool CompareConfiguredActiveAddress(IStdDriveModule connectedModule)
        {
            var router = GetRouter(connectedModule);
            // This assumes a router is present. A module without one throws NullReferenceException
            // here.
            if (router.Network == NetworkType.EthernetIP)
            {
                // The configured and active addresses are only required to agree when the address
                // source is the parameter. Any other source counts as consistent, because the
                // device chooses its own address.
                return router.AddressSourceActual.Data.Value != AddressSource.Parameters ||
                       (router.Ipv4.IPAddressActual.Data.Value == router.Ipv4.IPAddressConfig.Data.Value &&
                        router.Ipv4.GatewayAddressActual.Data.Value == router.Ipv4.GatewayAddressConfig.Data.Value &&
                        router.Ipv4.SubnetMaskActual.Data.Value == router.Ipv4.SubnetMaskConfig.Data.Value);
            }

            if (router.Network == NetworkType.DeviceNet || router.Network == NetworkType.ControlNet)
            {
                return router.SingleByte.SingleByteAddressActual.Data.Value ==
                       router.SingleByte.SingleByteAddressConfig.Data.Value;
            }

            // Other network types are reported as not matching.
            return false;
        }

        /// <summary>
        /// Gets the NetworkType for the current module if the current module has a Router class.
        /// </summary>
        /// <param name="module"> The module this is getting the network type for. </param>
        /// <returns> The NetworkType of the module or Unknown if it is not supported. </returns>
        public static NetworkType GetNetworkType(IStdDriveModule module)
        {
            var router = GetRouter(module);

            if (router != null && router.IsSupported)
            {
                return router.Network;
            }

            return NetworkType.Unknown;
        }

        public static byte GetNodeAddress(IStdDriveNode node)
        {
            // Throws if the connected module has no router, so call this only for communication
            // modules.
            return GetRouter(node.ConnectedModule).SingleByte.SingleByteAddressConfig.Data.Value;
        }

        public static bool IsCommModule(IStdDriveModule module)
        {
            return GetRouter(module).IsNotNull();
        }

        public static void SetAddress(IStdDriveRouterClass source, IStdDriveRouterClass target)
        {
            // Both routers must already have an adapter in their owner's cache keyed by DataGuid,
            // or the indexer throws.
            var sourceAdapter = source.Owner.RecordCacheAdapters[source.DataGuid];

            var targetAdapter = target.Owner.RecordCacheAdapters[target.DataGuid];

            // reading from project cache
            var record = sourceAdapter.GetData(RecordTypes.AllLiveData, GetLiveDataOptions.None);

            if (record.IsNotNull())
            {
                // Wrapping the write in a change set groups the update under the target node until
                // the set is disposed.
                using (var changeSet = new UpdatedDataSet(target.Node))
                {
                    targetAdapter.SetData(record, SetLiveDataOptions.None, DateTime.UtcNow, changeSet);
                }
            }
        }

        internal static string AddressToString(ConnectionInfo connectionInfo)
        {
            // Takes the last backslash-separated segment of the path. For example, "a\b\10" gives
            // "10", and a path without a backslash is returned whole.
            return connectionInfo.ConnectionPath.Split('\\').Last();
        }

        private static IStdDriveRouterClass GetRouter(IStdDriveModule module)
        {
            module.TryGetRouter(out IStdDriveRouterClass router);

            return router;
        }

        /// <summary>
        /// Uploads the router address to the offline device info.
        /// </summary>
        /// <param name="port"> Difference containing the addresses configuration status. </param>
        /// <param name="offlineNode"> The node currently in the editor. </param>
        /// <param name="onlineNode"> The node uploaded from the connected device. </param>
        public static void UploadAddress(PortDifference port, IStdDriveNode offlineNode, IStdDriveNode onlineNode)
        {
            // The below lines calling .ToList is a work around to prevent deleting the item from the list while
            // iterating over it with foreach.
            var routerDifference = port.DifferenceSelections.Where(x => x.Title == Properties.Resources.Address && x.DeviceSelected).ToList();

            foreach (var selection in routerDifference)
            {
                var offlineRouter = StdDriveAddress.GetRouter(offlineNode.Ports[port.Port]);
                var onlineRouter = StdDriveAddress.GetRouter(onlineNode.Ports[port.Port]);

                // Each matching selection does the same copy, so duplicate selections only repeat
                // the copy.
                SetAddress(onlineRouter, offlineRouter);
            }
        }

        public static void DownloadAddress(TaskToken token, IPortDifference port, IStdDriveNode offlineNode, IStdDriveNode onlineNode)
        {
            var routerDifference = port.DifferenceSelections.Where(x => x.Title == Properties.Resources.Address && x.ProjectSelected).ToList();

            foreach (var selection in routerDifference)
            {
                var offlineRouter = StdDriveAddress.GetRouter(offlineNode.Ports[port.Port]);
                var onlineRouter = StdDriveAddress.GetRouter(onlineNode.Ports[port.Port]);
                var deviceInfo = onlineRouter.Owner.DeviceInfo;

                // The project address is first written into the online cache and then sent to the
                // device. The order matters, because Write sends whatever the cache holds.
                SetAddress(offlineRouter, onlineRouter);

                deviceInfo.DownloadPort.Write(token, onlineRouter.DataGuid);
            }

            // Progress is completed even when there was no address selection to download.
            token.Progress.Report(1);
        }
    }
}

using ZalveLia.Acf;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Removing networks from a library also removes their connections from that library.
    /// </summary>
    public class Isa5DPMNetworkCollection : Isa5Collection<IAcfNetwork>
    {
        public Isa5DPMNetworkCollection()
            : base(Isa5DeviceManagementFeatures.AddDPMNetwork, Isa5DeviceManagementFeatures.RemoveDPMNetwork)
        {
        }

        public Isa5DPMNetworkCollection(IEnumerable<IAcfNetwork> networks)
            : base(Isa5DeviceManagementFeatures.AddDPMNetwork, Isa5DeviceManagementFeatures.RemoveDPMNetwork, networks)
        {
        }

        /// <summary>
        /// Dependencies go first, while the item is still at this index and still in its
        /// collections.
        /// </summary>
        protected override void RemoveItemCore(int index)
        {
            // NOTE: The object may be removed in the library so that the connections should be removed first manually in the library
            RemoveDependencies(this[index]);

            base.RemoveItemCore(index);
        }

        protected override void ClearItemsCore()
        {
            // NOTE: The object may be removed in the library so that the connections should be removed first manually in the library
            foreach (IAcfNetwork network in this)
            {
                RemoveDependencies(network);
            }

            base.ClearItemsCore();
        }

        /// <summary>
        /// Connections are only removed when the collection belongs to a library; clearing the
        /// element's own collections happens in every case so its row can be deleted.
        /// </summary>
        private void RemoveDependencies(IAcfElement element)
        {
            // if aggregator is a library
            if (this.Aggregator is IAcfDeviceManagementLibrary)
            {
                // remove all network connections manually in the library
                RemoveNetworkConnections((IAcfDeviceManagementLibrary)this.Aggregator,
                    (IAcfNetwork)element);
            }

            // NOTE: By default if device is removed and not detached yet from its collection, it cannot be deleted
            // in the dataset. To get around this problem, we remove it also from all its collections.
            foreach (IAcfCollection collection in element.GetCollections())
            {
                collection.BindingList.Clear();
            }
        }

        private static void RemoveNetworkConnections(IAcfDeviceManagementLibrary library, IAcfNetwork removingNetwork)
        {
            var networkConnections =
                library.Connections.Where(connection => connection.Network == removingNetwork);

            // The query is re-evaluated after every removal, so the loop ends once no connection
            // of the network remains in the library.
            while (networkConnections.Any())
            {
                library.Connections.Remove(networkConnections.First());
            }
        }
    }
}

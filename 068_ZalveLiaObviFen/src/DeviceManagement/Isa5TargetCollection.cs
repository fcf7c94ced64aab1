using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// A collection of Isa5Target
    /// </summary>
    public class Isa5TargetCollection
        : Isa5Collection<IAcfDeviceInfo>
    {
        #region [Constructor Members]

        /// <summary>
        /// The add and remove feature identifiers are handed to the base collection, which ties
        /// list edits to those features.
        /// </summary>
        public Isa5TargetCollection()
            : base(Isa5DeviceManagementFeatures.AddDeviceInfo, Isa5DeviceManagementFeatures.RemoveDeviceInfo)
        {
        }

        public Isa5TargetCollection(IEnumerable<IAcfDeviceInfo> targets)
            : base(Isa5DeviceManagementFeatures.AddDeviceInfo, Isa5DeviceManagementFeatures.RemoveDeviceInfo, targets)
        {
        }
        #endregion

        #region [Collection<IAcfDeviceInfo> Overrides]

        /// <summary>
        /// Removes the element at the specified index of the System.Collections.ObjectModel.Collection<IAcfDeviceInfo>.
        /// Refer to Delete Command when changing this code
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItemCore(int index)
        {
            // Delete
            IAcfDeviceInfo element = this[index];
            // Child collections are emptied before the element leaves the list, so the element is
            // still reachable while its dependents are removed.
            RemoveDependencies(element);

            base.RemoveItemCore(index);
        }

        /// <summary>
        /// Removes all elements from the System.Collections.ObjectModel.Collection<IAcfDeviceInfo>
        /// </summary>
        protected override void ClearItemsCore()
        {
            // Dependents are cleared for every element first; the base clear runs only afterwards,
            // since enumerating an already emptied list would skip them.
            foreach (var element in this)
            {
                RemoveDependencies(element);
            }

            base.ClearItemsCore();
        }

        private static void RemoveDependencies(IAcfElement element)
        {
            // Remove contents
            foreach (var collection in element.GetCollections())
            {
                // Clearing through BindingList goes through each child collection's own removal
                // path, so nested dependents are removed recursively as well.
                collection.BindingList.Clear();
            }
        }
        #endregion
    }
}

/*
 * Holds a list of network parameters whose add and remove steps are tied to two device-management
 * feature values given to the base collection. Before a parameter leaves the list, whether removed
 * alone or cleared with the rest, every collection that parameter exposes is emptied, and only
 * then does the base removal run.
 */
using System.Collections.Generic;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5NetworkParameterCollection : Isa5Collection<IIsa5NetworkParameter>
    {
        public Isa5NetworkParameterCollection()
            : base(Isa5DeviceManagementFeatures.AddNetworkParameter, Isa5DeviceManagementFeatures.RemoveNetworkParameter)
        {
        }

        public Isa5NetworkParameterCollection(IEnumerable<IIsa5NetworkParameter> networkParameters)
            : base(Isa5DeviceManagementFeatures.AddNetworkParameter, Isa5DeviceManagementFeatures.RemoveNetworkParameter, networkParameters)
        {
        }

        protected override void RemoveItemCore(int index)
        {
            // The item is looked up by index here, so this must run before the base removal shifts
            // the list.
            RemoveDependencies(this[index]);

            base.RemoveItemCore(index);
        }

        protected override void ClearItemsCore()
        {
            foreach (var item in this)
            {
                RemoveDependencies(item);
            }

            base.ClearItemsCore();
        }

        /// <summary>
        /// Empties each child collection of the element in place, without detaching the collections
        /// themselves.
        /// </summary>
        static void RemoveDependencies(ZalveLia.Acf.IAcfElement element)
        {
            foreach (var collection in element.GetCollections())
            {
                collection.BindingList.Clear();
            }
        }
    }
}

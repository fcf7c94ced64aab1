using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Represents the collection of ZalveLia (Isa5 - ex. Prototype) connections. Provides the additional ZalveLia connection conditions.
    /// </summary>
    public class Isa5ConnectionCollection : Isa5Collection<IAcfConnection>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5ConnectionCollection"/> class.
        /// </summary>
        public Isa5ConnectionCollection()
            : base(Isa5DeviceManagementFeatures.AddConnection, Isa5DeviceManagementFeatures.RemoveConnection)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5ConnectionCollection"/> class.
        /// </summary>
        /// <param name="connections">Specifies the set of connections.</param>
        public Isa5ConnectionCollection(IEnumerable<IAcfConnection> connections)
            : base(
            Isa5DeviceManagementFeatures.AddConnection,
            Isa5DeviceManagementFeatures.RemoveConnection,
            connections)
        {
        }

        /// <summary>
        /// Indicates whether the assigned judgment strategy for determining aggregator has the ownership of the specified item.
        /// </summary>
        /// <param name="item">An instance to evaluate.</param>
        /// <returns>
        /// <c>true</c> if the aggregator is in isa5 library, otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsAggregatorOwnsItem(IAcfConnection item)
        {
            // Only a library owns connections; in a network or configuration collection the items
            // are just referenced.
            return Aggregator is Isa5Library && base.IsAggregatorOwnsItem(item);
        }

        /// <summary>
        /// Gets a <see cref="Type"/> object that contains all types of elements that this collection can hold.
        /// </summary>
        /// <returns>
        /// Element <see cref="Type"/>s.
        /// </returns>
        protected override Type GetItemsTypeCore()
        {
            return typeof(Isa5Connection);
        }

        /// <summary>
        /// Inserts an element into the <see cref="ZalveLia.Acf.AcfCollectionBase{TAcfObject}"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
        /// <param name="item">The object to insert. The value can be null for reference types.</param>
        protected override void InsertItemCore(int index, IAcfConnection item)
        {
            // if aggregator is network, set par to network
            if (Aggregator is Isa5DPMNetwork)
            {
                // Adding a connection to a network's collection points the connection at that
                // network before insertion.
                item.Network = (Isa5DPMNetwork)Aggregator;
            }

            // if aggregator is configuration set par to configuration
            if ((Aggregator is Isa5Configuration) && (item is Isa5Connection))
            {
                ((Isa5Connection)item).SetConfigurationSilence((Isa5Configuration)Aggregator);
            }
            // The reference to the aggregator is set first so the item is linked when the base
            // insertion runs.
            base.InsertItemCore(index, item);
        }

        /// <summary>
        /// Removes an element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItemCore(int index)
        {
            // Inner collections of an owned item are cleared while the item can still be read by
            // index, before the base removes it.
            if (IsAggregatorOwnsItem(this[index]))
            {
                RemoveDependencies(this[index]);
            }
            base.RemoveItemCore(index);
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        protected override void ClearItemsCore()
        {
            // Dependencies are cleared for every owned connection before the base clears the list.
            foreach (IAcfConnection connection in this)
            {
                if (IsAggregatorOwnsItem(connection))
                {
                    RemoveDependencies(connection);
                }
            }

            base.ClearItemsCore();
        }

        /// <summary>
        /// Removes all global effects of the specified element.
        /// </summary>
        /// <param name="element">The element to be removed.</param>
        private static void RemoveDependencies(IAcfElement element)
        {
            // Clearing each inner binding list removes the element's parameter instances along
            // with it.
            foreach (IAcfCollection collection in element.GetCollections())
            {
                collection.BindingList.Clear();
            }
        }
    }
}

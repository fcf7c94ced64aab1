using System.Collections.Generic;
using System.Linq;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Represents a collection of connection config parameters.
    /// </summary>
    internal class Isa5ConnectionConnectParameterCollection : 
        Isa5Collection<IIsa5ConnectionConnectParameter>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Isa5ConnectionConnectParameterCollection">Isa5ConnectionConnectParameterCollection</see>
        /// class.
        /// </summary>
        /// 
        public Isa5ConnectionConnectParameterCollection()
            : base(
                Isa5DeviceManagementFeatures.AddConnectionConnectParameter,
                Isa5DeviceManagementFeatures.RemoveConnectionConnectParameter)
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Isa5ConnectionConnectParameterCollection">Isa5ConnectionConnectParameterCollection</see>
        /// class with the specified elements.
        /// </summary>
        /// 
        /// <param name="connectionConnectParameters">
        /// The initial elements of the collection.
        /// </param>
        /// 
        public Isa5ConnectionConnectParameterCollection(
            IEnumerable<IIsa5ConnectionConnectParameter> connectionConnectParameters)
            : base(
                Isa5DeviceManagementFeatures.AddConnectionConnectParameter,
                Isa5DeviceManagementFeatures.RemoveConnectionConnectParameter,
                connectionConnectParameters)
        {
        }

        #endregion

        #region Isa5Collection<IIsa5ConnectionConnectParameter> Implementation

        /// <summary>
        /// Removes the element at the specified index of the collection.
        /// </summary>
        /// 
        /// <param name="index">
        /// The zero-based index of the element to remove.
        /// </param>
        /// 
        protected override void RemoveItemCore(int index)
        {
            // Each removed parameter has its own child collections emptied before the parameter
            // leaves this list, so nothing left under it still points at it.
            RemoveDependencies(this[index]);
            // The base removal runs second because this[index] has to be read while the element is
            // still at that index.
            base.RemoveItemCore(index);
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        /// 
        protected override void ClearItemsCore()
        {
            // Every element has its dependencies emptied before the base clear, because once the
            // list is empty the elements can no longer be enumerated.
            foreach (var item in this)
            {
                RemoveDependencies(item);
            }

            // Clearing an already empty collection never enters the loop, so only the base clear
            // runs.
            base.ClearItemsCore();
        }

        /// <summary>
        /// Removes any existing dependencies upon the specified element.
        /// </summary>
        /// 
        /// <param name="element">
        /// The element whose dependencies to remove.
        /// </param>
        /// 
        private static void RemoveDependencies(IAcfElement element)
        {
            // Only the binding lists of the element's own collections are emptied; the element
            // itself stays as it is.
            foreach (var collection in element.GetCollections())
            {
                collection.BindingList.Clear();
            }
        }

        #endregion
    }
}

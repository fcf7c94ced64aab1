using System.Collections.Generic;
using System.Linq;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Represents a collection of parameterdfine objects.
    /// </summary>
    public class Isa5ConnectionParameterCollection : Isa5Collection<IIsa5ConnectionParameter>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Isa5ConnectionParameterCollection">Isa5ConnectionParameterCollection</see>
        /// class with the specified elements.
        /// </summary>
        /// 
        public Isa5ConnectionParameterCollection()
            : base(
            Isa5DeviceManagementFeatures.AddConnectionParameters,
            Isa5DeviceManagementFeatures.RemoveConnectionParameters)
        {}

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Isa5ConnectionParameterCollection">Isa5ConnectionParameterCollection</see>
        /// class with the specified elements.
        /// </summary>
        /// 
        /// <param name="connectionParameters">
        /// The initial elements of the collection.
        /// </param>
        /// 
        public Isa5ConnectionParameterCollection(IEnumerable<IIsa5ConnectionParameter> connectionParameters)
            : base(
            Isa5DeviceManagementFeatures.AddConnectionParameters,
            Isa5DeviceManagementFeatures.RemoveConnectionParameters,
            connectionParameters)
        {
        }

        #endregion

        #region Isa5Collection<IIsa5ConnectionParameter> Implementation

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
            // The child collections of the element are emptied while it can still be read at this
            // index, and only then is it removed.
            RemoveDependencies(this[index]);
            base.RemoveItemCore(index);
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        /// 
        protected override void ClearItemsCore()
        {
            // Dependencies are removed for every element before the base clear empties the list
            // that is being enumerated.
            foreach (var item in this)
            {
                RemoveDependencies(item);
            }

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
            // Only the binding lists of the element's child collections are cleared; the element
            // itself is not changed.
            foreach (var collection in element.GetCollections())
            {
                collection.BindingList.Clear();
            }
        }

        #endregion
    }
}

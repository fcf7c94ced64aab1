using System.Collections.Generic;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Represents a collection of connection info objecs.
    /// </summary>
    public class Isa5ConnectionInfoCollection : Isa5Collection<IAcfConnectionInfo>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Isa5ConnectionInfoCollection">Isa5ConnectionInfoCollection</see>
        /// class.
        /// </summary>
        /// 
        public Isa5ConnectionInfoCollection():base(
            Isa5DeviceManagementFeatures.AddConnectionInfo,
            Isa5DeviceManagementFeatures.RemoveConnectionInfo)
        { }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Isa5ConnectionInfoCollection">Isa5ConnectionInfoCollection</see>
        /// class with the specified elements.
        /// </summary>
        /// 
        /// <param name="connectioninfo">
        /// The initial elements of the collection.
        /// </param>
        /// 
        public Isa5ConnectionInfoCollection(IEnumerable<IAcfConnectionInfo> connectioninfo):base(
            Isa5DeviceManagementFeatures.AddConnectionInfo, 
            Isa5DeviceManagementFeatures.RemoveConnectionInfo, 
            connectioninfo)
        {
        }

        #endregion

        #region Isa5Collection<IAcfConnectionInfo> Implementation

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
            RemoveDependencies(this[index]);
            base.RemoveItemCore(index);
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        /// 
        protected override void ClearItemsCore()
        {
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
            foreach (var collection in element.GetCollections())
            {
                collection.BindingList.Clear();
            }
        }

        #endregion
    }
}

using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.DotNet.PropertyGridSupport;
namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary> 
    /// The ZalveLia 5.0 specialization for a configuration collection. 
    /// </summary> 
    /// <typeparam name="T">The configuration type.</typeparam>       
    public class Isa5ConfigurationCollection<T> : Isa5Collection<T>
        where T : class, IAcfElement
    {

        #region Constructors

        /// <summary> 
        /// Initializes a new instance of the <see 
        /// cref="Isa5ConfigurationCollection"/> class with the specified values. 
        /// </summary>
        public Isa5ConfigurationCollection()
            : base(Acf61131Features.AddConfiguration, Acf61131Features.RemoveConfiguration)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the <see 
        /// cref="Isa5ConfigurationCollection&gt;" /> class as a wrapper for the specified 
        /// list. 
        /// </summary> 
        /// <param name="configurations">The list that is wrapped by the new 
        /// collection.</param> 
        /// <exception cref="T:System.ArgumentNullException"> 
        ///     <para> 
        /// <paramref name="configurations" /> is a null reference (Nothing in 
        /// Visual Basic).</para> 
        /// </exception>          
        public Isa5ConfigurationCollection(IEnumerable<T> configurations)
            : base(Acf61131Features.AddConfiguration, Acf61131Features.RemoveConfiguration, configurations)
        {
        }

        #endregion

        #region Methods

        #region Overridden Methods

        /// <summary> 
        /// Gets the type of items to store in the 
        /// <see cref="T:System.ComponentModel.BindingList`1" />. 
        /// </summary> 
        /// <returns>The type of items to store in the list.</returns> 
        protected override Type GetItemsTypeCore()
        {
            return typeof(Isa5Configuration);
        }

        /// <summary>
        ///     Removes the element at the specified index of a collection.
        /// </summary>
        /// 
        /// <param name="index">
        ///     The zero-based index of the element to remove.
        /// </param>
        /// 
        protected override void RemoveItemCore(int index)
        {
            // Dependencies are dropped while the item is still in the list, so connections,
            // sub-lists and the source folder are handled before the base removal runs.
            this.RemoveDependencies(this[index]);

            base.RemoveItemCore(index);
        }

        /// <summary>
        ///     Removes all elements from the collection.
        /// </summary>
        /// 
        protected override void ClearItemsCore()
        {
            foreach (T elementToClear in this)
            {
                this.RemoveDependencies(elementToClear);
            }

            base.ClearItemsCore();
        }

        #endregion 

        #region Private helper methods

        /// <summary> 
        /// Remove the dependencies related to a configuration. 
        /// </summary> 
        /// <param name="element">The configuration to remove.</param>       
        protected virtual void RemoveDependencies(IAcfElement element)
        {
            // An item cut for moving keeps its connections, sub-lists and source folder, since it
            // will be pasted elsewhere.
            if ((element.Status & ElementStatus.CutOperation) == ElementStatus.CutOperation)
            {
                return;
            }

            Isa5Configuration configuration = element as Isa5Configuration;
            if (configuration != null)
            {
                // Password checks stay paused while its connections and sub-lists are torn down,
                // and are resumed once they are cleared.
                configuration.IsPasswordSuspended = true;
                
                IAcfDeviceManagementLibrary libraryDevice = Aggregator as IAcfDeviceManagementLibrary;
                if (libraryDevice != null)
                {
                    Isa5ConfigurationCollection<T>.RemoveConnectionsFromDevice(libraryDevice, configuration);
                }

                // Only a configuration whose parent is this collection's aggregator has its folder
                // queued, so a shared or borrowed item keeps its files.
                if (this.IsOwnedItem(configuration))
                {
                    TryAddRelatedFolderToTombstoneQueue(configuration);
                }
            }

            // This runs for every element, not only configurations, so each sub-list of the
            // element is emptied.
            IList<IAcfCollection> lstCollection = element.GetCollections().ToList();
            foreach (IAcfCollection collection in lstCollection)
            {
                collection.BindingList.Clear();
            }

            if (configuration != null)
            {
                configuration.IsPasswordSuspended = false;
            }

        }

        /// <summary>
        ///     Remove the connections from all devices connections collections when the 
        ///     device is removed from the library.
        /// </summary>
        /// 
        /// <param name="connectionProvider">
        ///     The object that provides the connections.
        /// </param>
        /// 
        /// <param name="configuration">
        ///     The device to remove.
        /// </param>
        /// 
        protected static void RemoveConnectionsFromDevice(
            IAcfConnectionCollectionProvider connectionProvider,
            Isa5Configuration configuration)
        {
            // Walking backwards keeps the remaining indexes valid after each RemoveAt; a forward
            // loop would skip the entry that shifts into the freed slot.
            for (int i = connectionProvider.Connections.Count - 1; i >= 0; i--)
            {
                // The match is by reference, so only connections whose DeviceNode is this exact
                // configuration instance are dropped.
                if (object.ReferenceEquals(connectionProvider.Connections[i].DeviceNode, configuration))
                {
                    connectionProvider.Connections.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Queues the configuration's source folder for later deletion. It quietly does nothing if
        /// the configuration is null, no library tombstone queue is reachable, or the folder has no
        /// path or does not exist.
        /// </summary>
        protected void TryAddRelatedFolderToTombstoneQueue(Isa5Configuration configuration)
        {
            if (configuration == null)
            {
                return;
            }

            Isa5FileSystemTombstoneQueue tombstones = this.TryGetLibraryTombstone();
            if (tombstones == null)
            {
                return;
            }

            FileSystemInfo path = configuration.GetFileSystemPath(AcfFileSystemBindingKind.Sources);
            // A folder missing on disk is not queued, so the queue only ever holds paths that
            // existed when they were queued.
            if (path == null || path.Exists == false)
            {
                return;
            }

            tombstones.Enqueue(path);
        }

        private Isa5FileSystemTombstoneQueue TryGetLibraryTombstone()
        {
            IAcfElement aggregator = this.Aggregator as IAcfElement;
            if (aggregator == null)
            {
                return null;
            }

            // The first Isa5Library found among the aggregator's thread elements supplies the
            // queue; without one, nothing is queued.
            var container = aggregator.GetThreadElements<Isa5Library>().FirstOrDefault();
            if (container == null)
            {
                return null;
            }

            return container.FileSystemTombstone;
        }


        /// <summary>
        /// Throws ArgumentNullException for a null item. Ownership is decided by reference equality
        /// between the item's parent and this collection's aggregator.
        /// </summary>
        protected Boolean IsOwnedItem(IAcfElement item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            return Object.ReferenceEquals(item.Parent, this.GetAggregator());
        }

        #endregion

        #endregion
    }
}

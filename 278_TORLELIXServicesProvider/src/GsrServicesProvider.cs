using System;
using System.Collections.Generic;
using System.Linq;

namespace TORLELIX.ServicesProvider
{
    public class GsrServicesProvider
    {
        private Dictionary<Type, object> providers_ = new Dictionary<Type, object>();
        private System.Threading.ReaderWriterLockSlim lock_ = new System.Threading.ReaderWriterLockSlim();
        private string catalogId_ = String.Empty;
        private ushort majorRevision_;
        private ushort minorRevision_;

        /// <summary>
        /// The static constructor creates the single shared instance once, the first time the type
        /// is used.
        /// </summary>
        static GsrServicesProvider() {
            Instance = new GsrServicesProvider();
        }

        private GsrServicesProvider() {
        }

        /// <summary>
        ///   Returns the reference to the service provider for an interface type.</summary>
        /// <param name="key">
        ///   Service provider dictionary key</param>
        /// <returns>
        ///   The handle of the service provider to that key</returns>
        public object GetServiceProvider(Type key)
        {
            // A null key returns null, the same value as an unregistered type, so callers cannot
            // tell the two cases apart.
            if (key == null)
            {
                return null;
            }

            object retval = null;

            lock_.EnterReadLock();
            // Any number of readers may look up providers at once; the read lock only excludes
            // writers while the lookup runs.
            if (providers_.ContainsKey(key))
            {
                retval = providers_[key];
            }
            lock_.ExitReadLock();

            return retval;
        }

        /// <summary>
        ///   Clear all references.</summary>
        public void CleanUp()
        {
            // Clearing takes the write lock, so it waits for all current lookups to finish and
            // blocks new ones until it is done.
            lock_.EnterWriteLock();
            if (providers_ != null)
            {
                providers_.Clear();
            }
            lock_.ExitWriteLock();
        }

        /// <summary>
        ///   Adds one service provider to the dictionary of service providers.</summary>
        /// <param name="key">
        /// Service provider type</param>
        /// <param name="provider">
        /// Service provider reference</param>
        public void AddServiceProvider(Type key, object provider)
        {
            if (key == null)
            {
                throw new ArgumentNullException("The key passed in is null.");
            }
            if (provider == null)
            {
                throw new ArgumentNullException("The provider passed in is null.");
            }
            // The duplicate check runs under the read lock, and the finally block releases that
            // lock even when the duplicate exception is thrown.
            lock_.EnterReadLock();
            try
            {
                // Registering a second provider for the same type throws InvalidOperationException
                // instead of replacing the first one; callers must remove the old provider before
                // adding a new one.
                if (providers_.ContainsKey(key))
                {
                    throw new InvalidOperationException();
                }
            }
            finally
            {
                lock_.ExitReadLock();
            }

            lock_.EnterWriteLock();
            // Uses the indexer rather than Add, so the write itself never throws on a key already
            // present; the duplicate check above is the only place a duplicate is reported.
            providers_[key] = provider;
            lock_.ExitWriteLock();
        }

        /// <summary>
        ///   Removes a single service provider from the dictionary of service providers.</summary>
        /// <param name="key">
        ///   Service provider key to remove</param>
        public bool RemoveServiceProvider(Type key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("The key passed in is null.");
            }
            lock_.EnterWriteLock();

            // Returns false when nothing was registered for the key, so removing a missing type is
            // not an error.
            bool retval = providers_.Remove(key);

            lock_.ExitWriteLock();

            return retval;
        }
        public static GsrServicesProvider Instance
        {
            get; private set;
        }

        /// <summary>
        ///  Adds all the revision information to the Gsr services provider. 
        /// </summary>
        /// <param name="catalogId">
        ///  Catalog ID for the consumer that has made this call.
        /// </param>
        /// <param name="majorRevision">
        ///  Since it's possible for a consumer to receive an update that contains new fields, the major revision becomes
        ///  important as it increments to let the consumer know that new fields have been introduced to the product and 
        ///  can probably act accordingly.
        /// </param>
        /// <param name="minorRevison">
        /// When a consumer receives a minor revision update, they can know that changes have been made to the product that did not
        /// introduce new information to the product. 
        /// </param>
        public void AddCatalogIdAndRevision(string catalogId, ushort majorRevision, ushort minorRevison)
        {
            // The three values are stored as given and replace the previous ones; a null catalog
            // ID is kept as null.
            catalogId_ = catalogId;
            majorRevision_ = majorRevision;
            minorRevision_ = minorRevison;
        }

        /// <summary>
        ///  This method gives the calling consumer access to all the catalog and revision information for a product.
        /// </summary>
        /// <param name="catalogId">
        ///  Catalog ID stored in the provider.
        /// </param>
        /// <param name="majorRevision">
        /// The major revision stored in the provider.
        /// </param>
        /// <param name="minorRevison">
        /// The minor revision stored in the provider.
        /// </param>
        public void GetCatalogIdAndRevision(out string catalogId, out ushort majorRevision, out ushort minorRevison)
        {
            // Before any call to AddCatalogIdAndRevision, this returns an empty catalog ID and
            // zero for both revisions.
            catalogId = catalogId_;
            majorRevision = majorRevision_;
            minorRevison = minorRevision_;
        }
    }


}

using System;
using ZalveLia.Acf;
using System.Security.Permissions;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Implement a global feature matrix</summary>
    /// <remarks>
    /// It exposes a read-only dictionary of <see cref="IAcfId"/> and <see cref="IAcfFeaturePermission"/>.
    /// </remarks>
    sealed class AcfGlobalFeatureMatrix : IAcfGlobalFeatureMatrix
    {
        #region Private Fields

        private readonly AcfGlobalFeatureMatrixImplementation _globalFeatureMatrixImplementation;

        #endregion

        #region Constructors

        /// <summary>
        /// The wrapped implementation is required and cannot be replaced, so this view always
        /// reflects its current content.
        /// </summary>
        internal AcfGlobalFeatureMatrix(AcfGlobalFeatureMatrixImplementation globalFeatureMatrixImplementation)
        {
            if (globalFeatureMatrixImplementation == null)
            {
                throw new ArgumentNullException("globalFeatureMatrixImplementation");
            }

            _globalFeatureMatrixImplementation = globalFeatureMatrixImplementation;
        }
        #endregion

        #region IAcfGlobalFeatureMatrix Members

        public IAcfLocalFeatureMatrix GetLocalFeatureMatrix(IAcfId pluginId)
        {
            return _globalFeatureMatrixImplementation.GetLocalFeatureMatrix(pluginId);
        }
        #endregion

        #region IAcfIdFactory Members

        /// <summary>
        /// Make a new id. According to AM.AP.102.RP0.03, this id needs to be a <see cref="FeatureId"/>.
        /// </summary>
        /// <param name="moduleId">A <see cref="Guid"/> from which to create the new instance of <see cref="FeatureId"/>.</param>
        /// <returns>An instance of <see cref="FeatureId"/>.</returns>
        public IAcfId New(Guid moduleId)
        {
            return _globalFeatureMatrixImplementation.New(moduleId);
        }

        /// <summary>
        /// Make a new id. According to AM.AP.102.RP0.03, this id needs to be a <see cref="FeatureId"/>.
        /// </summary>
        /// <param name="moduleId">A <see cref="Guid"/> from which to create the new instance of <see cref="FeatureId"/>.</param>
        /// <returns>An instance of <see cref="FeatureId"/>.</returns>
        public IAcfId New(Guid moduleId, string featureId)
        {
            return _globalFeatureMatrixImplementation.New(moduleId, featureId);
        }

        /// <summary>
        /// Make a new id from another instance of <see cref="IAcfId"/>. Requires an instance of <see cref="FeatureId"/>.
        /// </summary>
        /// <remarks>According to AM.AP.102.RP0.03, the instance given must be a <see cref="FeatureId"/> instance.</remarks>
        /// <param name="moduleId">A Guid from which to create the new instance of <see cref="FeatureId"/>.</param>
        /// <param name="featureId">A plugin name from which to create the new instance of <see cref="FeatureId"/>.</param>
        /// <returns>An instance of <see cref="FeatureId"/>.</returns>
        public IAcfId New(IAcfId moduleId, string featureId)
        {
            return _globalFeatureMatrixImplementation.New(moduleId, featureId);
        }

        #endregion

        #region IAcfFactory Members

        public bool IsAllowCreatePart(Type objectType)
        {
            return _globalFeatureMatrixImplementation.IsAllowCreatePart(objectType);
        }

        #endregion

        #region IAcfFeaturePermissionCollection Members

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection, 
        /// or null if a synchronized implementation is not available.
        /// </summary>
        public object SyncRoot
        {
            get { return _globalFeatureMatrixImplementation.SyncRoot; }
        }

        #endregion

        #region INotifyFeaturePermissionAccessChanged Members

        /// <summary>
        /// Notify interested callers the permission for a feature is changed.
        /// </summary>
        public event EventHandler<FeaturePermissionAccessEventArgs> FeaturePermissionAccessChanged
        {
            // Subscriptions are stored on the implementation; removing through this view removes
            // from the same list.
            add { _globalFeatureMatrixImplementation.FeaturePermissionAccessChanged += value; }
            remove { _globalFeatureMatrixImplementation.FeaturePermissionAccessChanged -= value; }
        }

        #endregion

        #region IAcfFeaturePermissionFactory Members

        /// <summary>
        /// The factory methods create permissions in the underlying implementation even though the
        /// dictionary view is read-only.
        /// </summary>
        public IAcfFeaturePermission New(IAcfFeatureElement featureElement)
        {
            return _globalFeatureMatrixImplementation.New(featureElement);
        }

        public IAcfFeaturePermission New(IAcfId featureId, PermissionState access)
        {
            return _globalFeatureMatrixImplementation.New(featureId, access);
        }

        public IAcfFeaturePermission New(IAcfId featureId, AcfFeaturePermissionAccess access)
        {
            return _globalFeatureMatrixImplementation.New(featureId, access);
        }

        public IAcfFeaturePermission New(IAcfId featureId)
        {
            return _globalFeatureMatrixImplementation.New(featureId);
        }

        public IAcfFeaturePermission New(System.Security.SecurityElement securityElement)
        {
            return _globalFeatureMatrixImplementation.New(securityElement);
        }
        #endregion

        #region IDictionary<IAcfId,IAcfFeaturePermission> Members

        /// <summary>
        /// Determine if the given key exists.
        /// </summary>
        /// <param name="key">A key id to test.</param>
        /// <returns>True if the key exists, false otherwise.</returns>
        bool System.Collections.Generic.IDictionary<IAcfId, IAcfFeaturePermission>.ContainsKey(IAcfId key)
        {
            // Only key existence, Keys, Count and enumeration are readable. Reaching a value means
            // enumerating the pairs.
            return _globalFeatureMatrixImplementation.ContainsKey(key);
        }

        /// <summary>
        /// Add a key/value pair to the dictionary.
        /// </summary>
        /// <param name="key">A key id.</param>
        /// <param name="value">A feature id.</param>
        /// <exception cref="NotSupportedException">
        /// Always throws this method as it is prohibited to add elements here.
        /// </exception>
        void System.Collections.Generic.IDictionary<IAcfId, IAcfFeaturePermission>.Add(IAcfId key, IAcfFeaturePermission value)
        {
            throw new NotSupportedException("This dictionary is read-only");
        }

        /// <summary>
        /// Removes the key/value pair.
        /// </summary>
        /// <param name="key">A key to look for and remove from the collection.</param>
        /// <returns>True if the item is removed.</returns>
        /// <exception cref="NotSupportedException">
        /// Always throws this method as it is prohibited to remove elements here.
        /// </exception>
        bool System.Collections.Generic.IDictionary<IAcfId, IAcfFeaturePermission>.Remove(IAcfId key)
        {
            throw new NotSupportedException("This dictionary is read-only");
        }

        /// <summary>
        /// Get the list of keys.
        /// </summary>
        /// <value>A list of key id.</value>
        System.Collections.Generic.ICollection<IAcfId> System.Collections.Generic.IDictionary<IAcfId, IAcfFeaturePermission>.Keys
        {
            get { return _globalFeatureMatrixImplementation.Keys; }
        }

        /// <summary>
        /// Not supported operation.</summary>
        /// <param name="key">A key to search for.</param>
        /// <param name="value">The value to return.</param>
        /// <exception cref="NotSupportedException">
        /// Always throws a not supported exception.
        /// </exception>
        bool System.Collections.Generic.IDictionary<IAcfId, IAcfFeaturePermission>.TryGetValue(IAcfId key, out IAcfFeaturePermission value)
        {
            // Throws instead of returning false, so callers should not probe with TryGetValue.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported operation.
        /// </summary>
        /// <exception cref="NotSupportedException">
        /// Always throws a not supported exception.
        /// </exception>
        System.Collections.Generic.ICollection<IAcfFeaturePermission> System.Collections.Generic.IDictionary<IAcfId, IAcfFeaturePermission>.Values
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Not supported operation.
        /// </summary>
        /// <param name="key">A key id to look for item to return.</param>
        /// <returns>An item if the key exists.</returns>
        /// <exception cref="NotSupportedException">
        /// Always throws a not supported exception.
        /// </exception>
        IAcfFeaturePermission System.Collections.Generic.IDictionary<IAcfId, IAcfFeaturePermission>.this[IAcfId key]
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region ICollection<KeyValuePair<IAcfId,IAcfFeaturePermission>> Members

        /// <summary>
        /// Automatically add a key/value pair to the collection.
        /// </summary>
        /// <param name="item">An item id to add.</param>
        /// <exception cref="NotSupportedException">
        /// Always throws this method as it is prohibited to add elements here.
        /// </exception>
        void System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission>>.Add(System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission> item)
        {
            throw new NotSupportedException("This dictionary is read-only");
        }

        /// <summary>
        /// Clear the collection. Not supported.
        /// </summary>
        void System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission>>.Clear()
        {
            throw new NotSupportedException("This dictionary is read-only");
        }

        /// <summary>
        /// Not supported operation.
        /// </summary>
        /// <param name="item">An item id to look for.</param>
        /// <returns>True if item exists.</returns>
        /// <exception cref="NotSupportedException">
        /// Always throws a not supported exception.
        /// </exception>
        bool System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission>>.Contains(System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission> item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported operation.
        /// </summary>
        /// <param name="array">An array of items.</param>
        /// <param name="arrayIndex">An index in the array where to add the key/value pair.</param>
        /// <exception cref="NotSupportedException">
        /// Always throws a not supported exception.
        /// </exception>
        void System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission>>.CopyTo(System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission>[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Count the number of items in the collection.
        /// </summary>
        int System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission>>.Count
        {
            get { return _globalFeatureMatrixImplementation.Count; }
        }

        /// <summary>
        /// Indicates if this collection is read-only (always True).
        /// </summary>
        bool System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission>>.IsReadOnly
        {
            // Always true, matching the mutators above, which always throw.
            get { return true; }
        }

        /// <summary>
        /// Remove a key/value pair from the collection.
        /// </summary>
        /// <param name="item">An item to remove from the collection.</param>
        /// <exception cref="NotSupportedException">
        /// Always throws this method as it is prohibited to remove elements here.
        /// </exception>
        bool System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission>>.Remove(System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission> item)
        {
            throw new NotSupportedException("This dictionary is read-only");
        }

        #endregion

        #region IEnumerable<KeyValuePair<IAcfId,IAcfFeaturePermission>> Members

        /// <summary>
        /// Get a specific enumerator.
        /// </summary>
        /// <returns>An enumerator over the permissions.</returns>
        System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission>> System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<IAcfId, IAcfFeaturePermission>>.GetEnumerator()
        {
            // Both enumerators return the implementation's own enumerator, so changes made during
            // enumeration follow its rules.
            return _globalFeatureMatrixImplementation.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _globalFeatureMatrixImplementation.GetEnumerator();
        }
        #endregion

        #region Object Members
        override public string ToString()
        {
            return _globalFeatureMatrixImplementation.ToString();
        }
        #endregion
    }
}

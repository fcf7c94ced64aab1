using System;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Event used to notify the clients when the feature matrix is modified.
    /// </summary>
    public class FeaturePermissionAccessEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new FeaturePermissionAccessEventArgs instance.
        /// </summary>
        /// <param name="globalFeatureMatrix"></param>
        /// <param name="id"></param>
        /// <param name="access"></param>
        public FeaturePermissionAccessEventArgs(IAcfGlobalFeatureMatrix globalFeatureMatrix, IAcfId id, AcfFeaturePermissionAccess access)
        {
            // Arguments are stored unchecked, so null values are kept. The setters are internal:
            // code in this assembly may change the args after construction, while handlers
            // elsewhere only read them.
            GlobalFeatureMatrix = globalFeatureMatrix;
            FeatureId = id;
            FeaturePermissionAccess = access;
        }


        /// <summary>
        /// Gets the AcfGlobalFeatureMatrix which is modified.
        /// </summary>
        public IAcfGlobalFeatureMatrix GlobalFeatureMatrix { get; internal set; }

        /// <summary>
        /// Gets the id of the feature.
        /// </summary>
        public IAcfId FeatureId { get; internal set; }

        /// <summary>
        /// Gets the permission access of the feature.
        /// </summary>
        public AcfFeaturePermissionAccess FeaturePermissionAccess { get; internal set; }
    }
}

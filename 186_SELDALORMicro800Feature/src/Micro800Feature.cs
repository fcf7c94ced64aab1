/*
 * Shared base for the controller features. It holds the feature matrix service, lazily resolves
 * and caches the global matrix and a local matrix, and maps between FeatureState values and access
 * rights. Subclasses pass a name to the constructor, call AddFeature to register a permission in
 * the local matrix, and implement Refresh to recompute access. Several of them override
 * LocalFeatureMatrix, and State, SetState and AddFeature then work through that override.
 */
using System;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control.Network;
using SELDALOR.FeatureMatrix;

namespace SELDALOR.Micro800Feature
{
    public abstract class Micro800Feature : ICcwFeature
    {
        /// <summary>
        /// Generated fresh for each instance, so by default every feature object gets its own local
        /// matrix key.
        /// </summary>
        public readonly Guid Micro800FeatureComponent;
        private readonly IAcfFeatureMatrix featureMatrixService;
        private IAcfGlobalFeatureMatrix globalFeatureMatrix;
        private IAcfLocalFeatureMatrix localFeatureMatrix;

        protected Micro800Feature(IAcfFeatureMatrix featureMatrix, string featureName)
        {
            if (featureMatrix == null)
            {
                throw new ArgumentNullException("featureMatrix");
            }
            if (string.IsNullOrWhiteSpace(featureName))
            {
                throw new ArgumentException("featureName can't be null or empty");
            }
            this.featureMatrixService = featureMatrix;
            this.FeatureName = featureName;
            this.Micro800FeatureComponent = Guid.NewGuid();
        }

        /// <summary>
        /// Get Global FeatureMatrix
        /// </summary>
        public virtual IAcfGlobalFeatureMatrix GlobalFeatureMatrix
        {
            get
            {
                // A null result is not cached, so the service is asked again on the next read.
                if (this.globalFeatureMatrix == null && this.featureMatrixService != null)
                {
                    this.globalFeatureMatrix = this.featureMatrixService.GetGlobalFeatureMatrix();
                }
                return this.globalFeatureMatrix;
            }
        }

        /// <summary>
        /// Gets the global feature matrix for device context.
        /// </summary>
        /// <param name="camContextId">  IAcfId for the current Project/CAM contenxt. It also could be a Recipe.</param>
        /// <param name="deviceContextId">  IAcfId for the device. It could be a device in the <see cref="IAcfCamProject" /> or from any <see cref="IsaOlbDevicePartInfo" /> in the OLB.</param>
        public IAcfGlobalFeatureMatrix GetGlobalFeatureMatrixForDevice(IAcfId camContextId, IAcfId deviceContextId)
        {
            // Not cached: each call queries the service afresh.
            return this.featureMatrixService.GetGlobalFeatureMatrix(camContextId, deviceContextId);
        }

        protected virtual IAcfLocalFeatureMatrix LocalFeatureMatrix
        {
            get
            {
                if (this.localFeatureMatrix == null && GlobalFeatureMatrix != null)
                {
                    localFeatureMatrix = GlobalFeatureMatrix.GetLocalFeatureMatrix(GlobalFeatureMatrix.New(this.Micro800FeatureComponent));
                }
                return localFeatureMatrix;
            }
        }

        public string FeatureName { get; private set; }

        public abstract void Refresh(object sender, PropertyChangedEventArgs e);

        public FeatureState State
        {
            get
            {
                if (this.LocalFeatureMatrix == null || this.LocalFeatureMatrix.Count <= 0)
                {
                    return FeatureState.Disabled;
                }

                // Only the first key of the local matrix is read, so a matrix holding several
                // permissions reports the state of whichever key enumerates first. That key's
                // allowed access is looked up through the global matrix, not the local one.
                var id = LocalFeatureMatrix.Keys.FirstOrDefault();
                return (StateAccessConverter.AccessRightToState((GlobalFeatureMatrix.New(id).AllowedPermissionAccess)));
            }

            set
            {
                this.SetState(value);
            }
        }

        public virtual bool SetState(FeatureState state)
        {
            var access = StateAccessConverter.StateToAccessRight(state);
            // The access is applied only when the local matrix exists and is non-empty, yet true
            // is returned in every case, so the result does not show whether anything changed.
            if (this.LocalFeatureMatrix != null && this.LocalFeatureMatrix.Count > 0)
            {
               this.LocalFeatureMatrix.FeaturePermissionAccess = access;
            }
            return true;
        }

        /// <summary>
        /// Returns null for a null or empty identifier or when no local matrix can be resolved.
        /// Otherwise it creates a definition from the package identifier and name, adds a
        /// permission for it to the local matrix and returns that permission.
        /// </summary>
        protected IAcfFeaturePermission AddFeature(Guid featureDefinition, String featureId)
        {
            if (string.IsNullOrEmpty(featureId))
            {
                return null;
            }
            if (this.LocalFeatureMatrix == null)
            {
                return null;
            }
            return ( this.LocalFeatureMatrix.New(this.LocalFeatureMatrix.New(featureDefinition, featureId)) );
        }
    }
}

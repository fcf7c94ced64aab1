using System;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Rights;
using EnvDTE80;

namespace SELDALOR.Shell.CmdPackage
{
    /// <summary>
    /// Class used to implement feature matrix.
    /// </summary>
    class FeatureMatrix
    {
        //Identifier of the feature matrix grouping the editor of ACF and the editor of VSX
        private static readonly Guid _localModuleGuid = new Guid("BE9F1E6C-285F-4dfe-917E-E60EE8532ECB");
        //Identifier of the feature matrix grouping the ACF editors
        private static readonly Guid _localModuleGuidStandard = new Guid("94C6796E-59AC-4b3f-A8A4-4DF57CF16C0C");
        //Indicates the last selected feature matrix
        private MatrixSelection m_LastSelected;
        //Service used to manipulate the feature matrix defining the editor of ACF. Initialized
        //at the first call to the LocalFeatureMatrixForLicense property.
        private IAcfLocalFeatureMatrix _localFeatureMatrix;
        //Service used to manipulate the feature matrix defining the editors of ACF. Initialized
        //at the first call to the LocalFeatureMatrixForStandard property.
        private IAcfLocalFeatureMatrix _localFeatureMatrixForStandard;
        //Object implementing the application
        private DTE2 _applicationObject;
        //Object IAcfFeatureMatrix, initialized at the first call to the property
        //FeatureMatrixService.
        private IAcfFeatureMatrix _featureMatrixService;
        //Object IAcfGlobalFeatureMatrix, returned by the FeatureMatrixService
        private IAcfGlobalFeatureMatrix _globalFeatureMatrix;
        /// <summary>
        /// Sets the FeaturePermissionAccess property for the LocalFeatureMatrixForLicense object to
        /// the value None. This prevents usage of VS program debugging and build.
        /// This function is idempotent, so it can be called several times in a row without
        /// any problem.
        /// </summary>
        public void DisableAccess()
        {
            // Writes FeaturePermissionAccess only when the last recorded state differs, so
            // repeated calls leave the licence matrix untouched.
            if (m_LastSelected != MatrixSelection.Disabled)
            {
                // Reading LocalFeatureMatrixForLicense may create the matrix and register Debug
                // and Build first. It returns null when the global matrix service cannot be found,
                // and this assignment then throws NullReferenceException.
                LocalFeatureMatrixForLicense.FeaturePermissionAccess = AcfFeaturePermissionAccess.NoAccess;
                // The state is recorded only after the write succeeds, so if the write throws, the
                // next call tries again.
                m_LastSelected = MatrixSelection.Disabled;
            }
        }
        /// <summary>
        /// Sets the FeaturePermissionAccess property for the LocalFeatureMatrixForStandard object to
        /// the value None. This prevents usage of some debugging menu actions.
        /// This function is idempotent, so it can be called several times in a row without
        /// any problem.
        /// </summary>
        public void DisableAccessForStandard()
        {
                // There is no last-state check here, so every call writes None again.
                LocalFeatureMatrixForStandard.FeaturePermissionAccess = AcfFeaturePermissionAccess.NoAccess;
        }

        /// <summary>
        /// Sets the FeaturePermissionAccess property for the LocalFeatureMatrixForLicense object to
        /// the value Read|DownloadPrivate. Compiling ACF files and work in VS
        /// are authorized again.
        /// This function is idempotent, so it can be called several times in a row without
        /// any problem.
        /// </summary>
        public void RemoveAccessConstraints()
        {
            // Same guard as DisableAccess, keyed on the Enabled state.
            if (m_LastSelected != MatrixSelection.Enabled)
            {
                // A flag combination that grants both Read and DownloadPrivate at once.
                LocalFeatureMatrixForLicense.FeaturePermissionAccess = AcfFeaturePermissionAccess.ReadOnly | AcfFeaturePermissionAccess.DownloadPrivate;
                m_LastSelected = MatrixSelection.Enabled;
            }
        }
        /// <summary>
        /// Returns the service used to manipulate the feature matrix defining the editor of ACF.
        /// If the service is not initialized, initializes it.
        /// </summary>
        public IAcfLocalFeatureMatrix LocalFeatureMatrixForLicense
        {
            get
            {
                // Creation is lazy and happens once. While the global matrix is unavailable the
                // field stays null, and the next read checks again.
                if ((_localFeatureMatrix == null) && (GlobalFeatureMatrix != null))
                {
                    // The field must be assigned before AddFeature runs, because AddFeature throws
                    // InvalidOperationException while it is null.
                    _localFeatureMatrix = GlobalFeatureMatrix.GetLocalFeatureMatrix(GlobalFeatureMatrix.New(_localModuleGuid));
                    // Both features are keyed under guidAcfVsxPkg, not under _localModuleGuid.
                    AddFeature("Debug"); //ACF name of the feature matrix
                    AddFeature("Build"); //ACF name of the feature matrix
                }

                return _localFeatureMatrix;
            }
        }
        /// <summary>
        /// Returns the service used to manipulate the feature matrix defining the editor of ACF.
        /// If the service is not initialized, initializes it.
        /// </summary>
        public IAcfLocalFeatureMatrix LocalFeatureMatrixForStandard
        {
            get
            {
                if ((_localFeatureMatrixForStandard == null) && (GlobalFeatureMatrix != null))
                {
                    // Assigned before the AddFeatureForStandard calls for the same reason as in
                    // LocalFeatureMatrixForLicense.
                    _localFeatureMatrixForStandard = GlobalFeatureMatrix.GetLocalFeatureMatrix(GlobalFeatureMatrix.New(_localModuleGuidStandard));
                    // AddFeatureForStandard skips keys already present, so a name listed twice
                    // yields one feature.
                    AddFeatureForStandard(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Breakpoint");
                    AddFeatureForStandard(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Cycle-to-Cycle");
                    AddFeatureForStandard(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "One Cycle");
                    AddFeatureForStandard(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Show Next Statement");
                    AddFeatureForStandard(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Simulation");
                    AddFeatureForStandard(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Step Into");
                    AddFeatureForStandard(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Step Over");
                }

                return _localFeatureMatrixForStandard;
            }
        }
        /// <summary>
        /// Initializes a new object implementing the interface IAcfFeaturePermission.
        /// </summary>
        /// <param name="id">String identifier of the feature. </param>
        private void AddFeature(string id)
        {
            // A null id and an empty id are both rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            if (_localFeatureMatrix == null)
            {
                throw new InvalidOperationException("_localFeatureMatrixForLicense");
            }

            // Create a feature and use guid of the feature editor
            _localFeatureMatrix.New(_localFeatureMatrix.New(FeatureDefinitionAcfVsx.guidAcfVsxPkg, id));
        }
        /// <summary>
        /// Initializes a new object implementing the interface IAcfFeaturePermission.
        /// </summary>
        /// <param name="moduleId">Guid of the editor which will use this feature. </param>
        /// <param name="id">String identifier of the feature. </param>
        private void AddFeatureForStandard(Guid moduleId, string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            if (_localFeatureMatrixForStandard == null)
            {
                throw new InvalidOperationException("_localFeatureMatrixForLicense");
            }

            // The key from module guid and name is built first so ContainsKey can test it.
            // New(key) runs only when the key is missing.
            IAcfId keyFeature = _localFeatureMatrixForStandard.New(moduleId, id); 
            if (!_localFeatureMatrixForStandard.ContainsKey(keyFeature))
            {
                _localFeatureMatrixForStandard.New(keyFeature);
            }
            
        }
        /// <summary>
        /// Initializes the parameters which are used to find the service SAcfFeatureMatrix.
        /// </summary>
        /// <param name="applicationObject">Base type of all ZalveLia automation objects, it serves
        /// as a container for all those objects.</param>
        public void Init(DTE2 applicationObject)
        {
            // No service lookup happens here. The DTE object is only stored, and it is first used
            // on access to FeatureMatrixService.
            _applicationObject = applicationObject;
        }
        /// <summary>
        /// Retrieves the service object from the container. 
        /// </summary>
        /// <param name="serviceType">Type object representing the service to retrieve.</param>
        /// <returns>A service object or null if the service is not found.</returns>
        protected object GetService(Type serviceType)
        {
            // A new ServiceProvider wraps the DTE object on every call. The cast requires that
            // object to implement the OLE IServiceProvider.
            return new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)_applicationObject).GetService(serviceType);
        }
        /// <summary>
        /// Implements lazy initialization of the property FeatureMatrixService, at first call to this
        /// property FeatureMatrixService is retrieved and next calls always return this service.
        /// </summary>
        public IAcfFeatureMatrix FeatureMatrixService
        {
            get
            {
                // 'as' yields null when the service is missing or has another type. A null result
                // is not cached, so the lookup repeats on the next read.
                return _featureMatrixService ?? 
                    (_featureMatrixService = GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix);
            }
        }
        /// <summary>
        /// Implements lazy initialization of the property GlobalFeatureMatrix, at first call to this
        /// property GlobalFeatureMatrix is retrieved from FeatureMatrixService and next
        /// calls always return this service.
        /// </summary>
        public IAcfGlobalFeatureMatrix GlobalFeatureMatrix
        {
            get
            {
                if ((_globalFeatureMatrix == null) && (FeatureMatrixService != null))
                {
                    // Once retrieved, the global matrix is kept for the lifetime of this object.
                    _globalFeatureMatrix = FeatureMatrixService.GetGlobalFeatureMatrix();
                }

                return _globalFeatureMatrix;
            }
        }
    }
}

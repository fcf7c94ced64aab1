using System;
using ZalveLia.Acf;
using System.Security.Permissions;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Thin service facade. Every member forwards to the one shared AcfFeatureMatrixImplementation
    /// singleton, so all instances of this service see the same matrices, features and subscribers.
    /// </summary>
    public sealed class AcfFeatureMatrix : AcfService, SAcfFeatureMatrix
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfFeatureMatrix"/> class.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        public AcfFeatureMatrix(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        #endregion

        #region IAcfFeatureMatrix Members

        /// <summary>Get the current global feature matrix.</summary>
        /// <returns>A global feature matrix instance.</returns>
        public IAcfGlobalFeatureMatrix GetGlobalFeatureMatrix()
        {
            // Each call reaches the singleton anew; no state is cached on this instance.
            return Singleton<AcfFeatureMatrixImplementation>.Instance.GetGlobalFeatureMatrix();
        }

        /// <summary>
        /// Get the current global feature matrix.
        /// </summary>
        /// <param name="contextId">The context id for environment used to evaluate permissions.</param>
        /// <returns>A global feature matrix instance.</returns>
        public IAcfGlobalFeatureMatrix GetGlobalFeatureMatrix(IAcfId contextId)
        {
            return Singleton<AcfFeatureMatrixImplementation>.Instance.GetGlobalFeatureMatrix( contextId );
        }

        /// <summary>
        /// Overload taking two context ids; both are passed through unchanged to the singleton.
        /// </summary>
        public IAcfGlobalFeatureMatrix GetGlobalFeatureMatrix(IAcfId CAMContextId, IAcfId DeviceContextId)
        {
            return Singleton<AcfFeatureMatrixImplementation>.Instance.GetGlobalFeatureMatrix(CAMContextId, DeviceContextId);
        }

        /// <summary>
        /// Get the list of features currently known by ACF permission system.
        /// </summary>
        public System.Collections.Generic.IList<IAcfFeatureElement> Features
        {
            get { return Singleton<AcfFeatureMatrixImplementation>.Instance.Features; }
        }

        /// <summary>
        /// Get the list of feature matrices
        /// </summary>
        /// <value>A collection instance.</value>
        public System.Collections.Generic.IList<IAcfGlobalFeatureMatrix> GlobalFeatureMatrices
        {
            get { return Singleton<AcfFeatureMatrixImplementation>.Instance.GlobalFeatureMatrices; }
        }

        #endregion

        #region INotifyFeaturePermissionAccessChanged Members

        /// <summary>
        /// Notify if a feature permission access is changed.
        /// </summary>
        public event EventHandler<FeaturePermissionAccessEventArgs> FeaturePermissionAccessChanged
        {
            // Handlers are stored on the singleton, not here, so they outlive this service
            // instance and must be removed through the same route.
            add { Singleton<AcfFeatureMatrixImplementation>.Instance.FeaturePermissionAccessChanged += value; }
            remove { Singleton<AcfFeatureMatrixImplementation>.Instance.FeaturePermissionAccessChanged -= value; }
        }

        #endregion

        #region IAcfIdFactory Members

        /// <summary>
        /// Make an id for the corresponding id type.
        /// </summary>
        /// <param name="moduleId">The id of the corresponding plugin.</param>
        /// <returns>An id corresponding to the type of this instance.</returns>
        public IAcfId New(Guid moduleId)
        {
            return Singleton<AcfFeatureMatrixImplementation>.Instance.New(moduleId);
        }

        /// <summary>
        /// Make an id for the corresponding id type.
        /// </summary>
        /// <param name="moduleId">The id of the corresponding plugin.</param>
        /// <returns>An id corresponding to the type of this instance.</returns>
        public IAcfId New(Guid moduleId, string featureId)
        {
            return Singleton<AcfFeatureMatrixImplementation>.Instance.New(moduleId, featureId);
        }

        /// <summary>
        /// Make an id for the corresponding id type. 
        /// </summary>
        /// <remarks>
        /// ModuleId must be an instance type <see cref="IAcfId"/> must be an instance type <see cref="FeatureId"/>
        /// </remarks>
        /// <param name="moduleId">The id of the corresponding plugin (plugin id instance type <see cref="FeatureId"/>).</param>
        /// <returns>An id corresponding to the type of this instance.</returns>
        public IAcfId New(IAcfId moduleId, string featureId)
        {
            return Singleton<AcfFeatureMatrixImplementation>.Instance.New(moduleId, featureId);
        }

        #endregion

        #region IAcfFactory Members

        /// <summary>
        /// Determined if a service can create instances of a specified type.
        /// </summary>
        /// <param name="objectType">A type to create.</param>
        /// <returns>True if the service can create instances of the specified type, false otherwise.</returns>
        public bool IsAllowCreatePart(Type objectType)
        {
            return Singleton<AcfFeatureMatrixImplementation>.Instance.IsAllowCreatePart(objectType);
        }

        #endregion
    }
}

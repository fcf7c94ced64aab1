using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Implementation of AcfFeatureMatrix.
    /// </summary>
    internal sealed partial class AcfFeatureMatrixImplementation : IAcfFeatureMatrix, IAcfIdFactory
    {
        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="AcfFeatureMatrixImplementation"/> class.
        /// </summary>
        public AcfFeatureMatrixImplementation()
        {
        }
        #endregion

        #region internal fields
        /// <summary>
        /// Collection of GFM.
        /// </summary>
        private readonly Hashtable _GFMs = new Hashtable();

        #endregion

        #region GFM collection

        /// <summary>
        /// Gets the GFM.
        /// </summary>
        /// <value>The GFM.</value>
        private Hashtable GlobalFeatureMatrixCollection
        {
            get { return this._GFMs; }
        }
 
        #endregion

        #region IAcfFeatureMatrix Members

        /// <summary>
        /// Gets describing each feature in this feature matrix.
        /// </summary>
        /// <value>The features.</value>
        public IList<IAcfFeatureElement> Features
        {
            get
            {
                List<IAcfFeatureElement> feis = new List<IAcfFeatureElement>();
                foreach (AcfGlobalFeatureMatrixImplementation g in this.GlobalFeatureMatrixCollection.Values)
                {
                    feis.AddRange(g.AllFeatureElements);
                }

                // Distinct uses the Equals override, so a feature listed in several contexts is
                // returned once.
                return new List<IAcfFeatureElement>(feis.Distinct());
            }
        }

        /// <summary>
        /// Retrieves this object's IAcfGlobalFeatureMatrix for the Context.
        /// </summary>
        /// <param name="CAMContextId">The CAM context id.</param>
        /// <param name="DeviceContextId">The device context id.</param>
        /// <returns></returns>
        public IAcfGlobalFeatureMatrix GetGlobalFeatureMatrix(IAcfId CAMContextId, IAcfId DeviceContextId)
        {
            if (null == CAMContextId)
            {
                throw new ArgumentNullException("CAMContextId");
            }

            if (null == DeviceContextId)
            {
                throw new ArgumentNullException("DeviceContextId");
            }

            // The two ids are combined into one hash key, so the lookup relies on CombinedId
            // equality and hashing.
            IAcfId contextId = new CombinedId(CAMContextId, DeviceContextId);

            AcfGlobalFeatureMatrixImplementation globalFeatureMatrixImpl = GlobalFeatureMatrixCollection[contextId] as AcfGlobalFeatureMatrixImplementation;

            if (null == globalFeatureMatrixImpl)
            {
                // A matrix is created on first request, so asking for a context always succeeds
                // and registers it. The Hashtable is not locked, so concurrent first requests can
                // collide in Add.
                globalFeatureMatrixImpl = new AcfGlobalFeatureMatrixImplementation(contextId.ToString());
                GlobalFeatureMatrixCollection.Add(contextId, globalFeatureMatrixImpl);
            }

            return globalFeatureMatrixImpl.PublicGlobalFeatureMatrix;
        }

        /// <summary>
        /// Retrieves this object's IAcfGlobalFeatureMatrix for the Context.
        /// </summary>
        /// <param name="contextId">The context id.</param>
        /// <returns></returns>
        public IAcfGlobalFeatureMatrix GetGlobalFeatureMatrix(IAcfId contextId)
        {
            if (null == contextId)
            {
                throw new ArgumentNullException("ContextId");
            }

            AcfGlobalFeatureMatrixImplementation globalFeatureMatrixImpl = GlobalFeatureMatrixCollection[contextId] as AcfGlobalFeatureMatrixImplementation;

            if (null == globalFeatureMatrixImpl)
            {
                globalFeatureMatrixImpl = new AcfGlobalFeatureMatrixImplementation(contextId.ToString());
                GlobalFeatureMatrixCollection.Add(contextId, globalFeatureMatrixImpl);
            }

            return globalFeatureMatrixImpl.PublicGlobalFeatureMatrix;
        }

        /// <summary>
        /// Retrieves this object's global IAcfGlobalFeatureMatrix.
        /// </summary>
        /// <returns></returns>
        public IAcfGlobalFeatureMatrix GetGlobalFeatureMatrix()
        {
            // The boxed integer 0 is the key for the global matrix, kept apart from the context-id
            // keys.
            var globalFeatureMatrixImpl = GlobalFeatureMatrixCollection[0] as AcfGlobalFeatureMatrixImplementation;

            if (null == globalFeatureMatrixImpl)
            {
                globalFeatureMatrixImpl = new AcfGlobalFeatureMatrixImplementation("Global");
                GlobalFeatureMatrixCollection.Add(0, globalFeatureMatrixImpl);
            }

            return globalFeatureMatrixImpl.PublicGlobalFeatureMatrix;
        }

        /// <summary>
        /// Gets a list of the context-specific IAcfGlobalFeatureMatrix objects in this matrix.
        /// </summary>
        /// <value>The global feature matrices.</value>
        public IList<IAcfGlobalFeatureMatrix> GlobalFeatureMatrices
        {
            get
            {
                List<IAcfGlobalFeatureMatrix> gfms = new List<IAcfGlobalFeatureMatrix>();
                foreach (IAcfGlobalFeatureMatrix g in this.GlobalFeatureMatrixCollection.Values)
                {
                    AcfGlobalFeatureMatrixImplementation impl = g as AcfGlobalFeatureMatrixImplementation;
                    if (null != impl)
                    {
                        gfms.Add(impl.PublicGlobalFeatureMatrix);
                    }
                }

                // The returned list is a read-only snapshot; later additions to the matrix do not
                // appear in it.
                return new ReadOnlyCollection<IAcfGlobalFeatureMatrix>(gfms);
            }
        }

        #endregion

        #region IAcfNotifyChange Members

        /// <summary>
        /// Occurs whenever permission on any feature in the matrix changes.
        /// </summary>
        public event EventHandler<FeaturePermissionAccessEventArgs> FeaturePermissionAccessChanged;
        
        #endregion

        #region INotifyFeaturePermissionAccessChanged implementation

        internal void RaiseFeaturePermissionChanged(IAcfFeaturePermission permission, IAcfGlobalFeatureMatrix source)
        {
            // With no subscribers, the event args are never built.
            if (null != FeaturePermissionAccessChanged)
            {
                FeaturePermissionAccessEventArgs args = new FeaturePermissionAccessEventArgs(source, permission.Id
                    , permission.FeaturePermissionAccess);
                FeaturePermissionAccessChanged(this, args);
            }
        }

        #endregion
        
        #region IAcfFactory Members

        /// <summary>
        /// Creates the specified Id.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <returns></returns>
        public IAcfId New(Guid moduleId)
        {
            return new FeatureId(moduleId);
        }

        /// <summary>
        /// Creates the specified Id.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="featureId">The feature id.</param>
        /// <returns></returns>
        public IAcfId New(Guid moduleId, string featureId)
        {
            return new FeatureId(moduleId, featureId);
        }

        /// <summary>
        /// Creates the specified Id.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="featureId">The feature id.</param>
        /// <returns></returns>
        public IAcfId New(IAcfId moduleId, string featureId)
        {
            // Only a FeatureId carries a module. Any other id type is rejected.
            if (!(moduleId is FeatureId))
            {
                throw new ArgumentException("moduleId");
            }

            return new FeatureId(((FeatureId)moduleId).Module, featureId);
        }

        #endregion
    }
}

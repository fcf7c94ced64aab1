/*
 * Serves as both the global feature matrix and a dictionary from feature id to feature permission.
 * It lazily keeps one local feature matrix per plugin id in a hashtable. It computes a feature's
 * final access by intersecting the entries that every plugin matrix holds for that feature. Its
 * factory methods build ids and permissions, and they register each feature id in the dictionary
 * on first use. Permission changes go to this matrix's own subscribers first and then to the
 * process-wide AcfFeatureMatrixImplementation singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Rights
{
    internal sealed class AcfGlobalFeatureMatrixImplementation
        : Dictionary<IAcfId, IAcfFeaturePermission>,
          IAcfGlobalFeatureMatrix
    {
        #region Variables

        /// <summary>
        /// Set once by the constructor and returned as is by ToString.
        /// </summary>
        private string _id;
        /// <summary>
        /// Maps each plugin id to its local feature matrix. GetLocalFeatureMatrix fills it lazily
        /// and ComputeFinalPermission scans it. Lookups rely on the id's Equals and GetHashCode, so
        /// two FeatureId instances with the same module and feature reach the same entry.
        /// </summary>
        private readonly Hashtable _LFMs = new Hashtable();
        private readonly List<IAcfFeatureElement> _allElements =
            new List<IAcfFeatureElement>();

        /// <summary>
        /// Backing delegate for FeaturePermissionAccessChanged, which the add and remove accessors
        /// replace atomically rather than under a lock.
        /// </summary>
        private EventHandler<FeaturePermissionAccessEventArgs> cb;

        #endregion Variables

        #region Constructors

        internal AcfGlobalFeatureMatrixImplementation(string id)
        {
            _id = id;
            // The public wrapper is given this instance, and the id has already been stored by the
            // time it is built.
            this.PublicGlobalFeatureMatrix = new AcfGlobalFeatureMatrix(this);
        }

        #endregion Constructors

        #region Public methods

        #region IAcfGlobalFeatureMatrix

        public IAcfLocalFeatureMatrix GetLocalFeatureMatrix(IAcfId pluginId)
        {
            if (pluginId == null)
            {
                throw new ArgumentNullException("PluginId");
            }
            // The Hashtable indexer yields null for a missing key, and the as-cast yields null for
            // a value of another type. Either way a new matrix is created and added below.
            IAcfLocalFeatureMatrix lfm =
                this.LocalFeatureMatrixCollection[pluginId] as
                    IAcfLocalFeatureMatrix;
            if (lfm == null)
            {
                lfm = new AcfLocalFeatureMatrix(pluginId, this);
                // Later calls with an equal plugin id return this same matrix instance.
                this.LocalFeatureMatrixCollection.Add(pluginId, lfm);
            }
            return lfm;
        }

        #endregion IAcfGlobalFeatureMatrix

        #endregion Public methods

        #region Public properties

        public AcfGlobalFeatureMatrix PublicGlobalFeatureMatrix
        {
            get;
            set;
        }

        #endregion Public properties

        #region Private/internal properties
        private Hashtable LocalFeatureMatrixCollection
        {
            get { return _LFMs; }
        }


        #endregion Private/internal Properties

        #region Private/internal Methods

        internal void RaiseFeaturePermissionChanged(IAcfFeaturePermission permission)
        {
            if (cb != null)
            {
                FeaturePermissionAccessEventArgs e =
                    new FeaturePermissionAccessEventArgs(this,
                    permission.Id,
                    permission.FeaturePermissionAccess);
                cb(this, e);
            }

            // Runs whether or not any local handler is attached, and passes this matrix along as
            // the source of the change.
            Singleton<AcfFeatureMatrixImplementation>.Instance.
                RaiseFeaturePermissionChanged(permission, this);
        }

        #region computing the final feature permission
        internal void ComputeFinalPermission(AcfFeaturePermission finalPermission)
        {
            AcfFeaturePermission permission =
                new AcfFeaturePermission(finalPermission.Id, this);
            permission.InternalFeaturePermissionAccess =
                AcfFeaturePermissionAccess.AllAccess;
            // Stays false when no plugin mentions the feature; in that case the feature defaults
            // to ReadWrite. The AllAccess seed is the highest level, so the first intersection takes
            // the plugin's level.
            bool isInit = false;
            // Each plugin matrix that holds a non-null entry for the feature narrows the running
            // permission through Intersect. Plugins that lack the feature, or hold a null entry,
            // change neither the permission nor isInit. If an Intersect result is not an
            // AcfFeaturePermission, permission becomes null, all later plugins are skipped and the
            // ReadWrite default below is used.
            foreach (DictionaryEntry entry in this.LocalFeatureMatrixCollection)
            {
                IAcfLocalFeatureMatrix lfm = entry.Value as
                                             IAcfLocalFeatureMatrix;
                if (lfm != null)
                {
                    if (permission != null && lfm.ContainsKey(permission.Id))
                    {
                        IAcfFeaturePermission pLFM = lfm[permission.Id];
                        if (pLFM != null)
                        {
                            permission = permission.Intersect(pLFM) as
                                         AcfFeaturePermission;
                            isInit = true;
                        }
                    }
                }
            }
            // With zero plugin entries the AllAccess seed is never written out; ReadWrite is used
            // instead.
            if (isInit && permission != null)
            {
                finalPermission.InternalFeaturePermissionAccess =
                    permission.FeaturePermissionAccess;
            }
            else
            {
                finalPermission.InternalFeaturePermissionAccess =
                    AcfFeaturePermissionAccess.ReadWrite;
            }
        }
        #endregion computing the final feature permission

        internal IAcfFeaturePermission NewFeature(IAcfId featureId)
        {
            IAcfFeaturePermission value = null;
            // Works as get-or-add: the first call for an id creates and stores the permission, and
            // later calls return the stored instance, so each feature id has one dictionary entry.
            if (!base.ContainsKey(featureId))
            {
                value = new AcfFeaturePermission(featureId, this);
                base.Add(featureId, value);
            }
            else
            {
                value = base[featureId];
            }
            return value;
        }

        internal List<IAcfFeatureElement> AllFeatureElements
        {
            get
            {
                return _allElements;
            }
        }

        #endregion Private/internal Methods

        #region IAcfIdFactory Members

        public IAcfId New(Guid moduleId)
        {
            // Builds a module-only id whose Feature is an empty string.
            return new FeatureId(moduleId);
        }

        public IAcfId New(Guid moduleId, string featureId)
        {
            return new FeatureId(moduleId, featureId);
        }

        public IAcfId New(IAcfId moduleId, string featureId)
        {
            // Only a FeatureId is accepted. Its module Guid is kept, and its own Feature text is
            // replaced by featureId.
            if (!(moduleId is FeatureId))
            {
                throw new ArgumentException("moduleId");
            }
            return new FeatureId((moduleId as FeatureId).Module, featureId);
        }

        #endregion

        #region IAcfFactory Members

        public bool IsAllowCreatePart(Type objectType)
        {
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }
            throw new NotImplementedException();
        }

        #endregion


        #region IAcfPart Members

        public object SyncRoot
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region INotifyFeaturePermissionAccessChanged Members

        public event EventHandler<FeaturePermissionAccessEventArgs> FeaturePermissionAccessChanged
        {
            add
            {
                // Lock-free add: the handler is combined with the delegate last read, and the
                // result is published only if cb still holds that value. If another thread changed
                // cb in the meantime, CompareExchange returns the newer delegate and the loop
                // retries with it.
                EventHandler<FeaturePermissionAccessEventArgs> origCb;
                EventHandler<FeaturePermissionAccessEventArgs> courantCb = cb;
                do
                {
                    origCb = courantCb;
                    EventHandler<FeaturePermissionAccessEventArgs> newCb =
                        (EventHandler<FeaturePermissionAccessEventArgs>)
                        System.Delegate.Combine(origCb, value);
                    courantCb = System.Threading.
                        Interlocked.CompareExchange(ref cb, newCb, origCb);
                }
                while (courantCb != origCb);
            }
            remove
            {
                EventHandler<FeaturePermissionAccessEventArgs> origCb;
                EventHandler<FeaturePermissionAccessEventArgs> courantCb = cb;
                do
                {
                    origCb = courantCb;
                    // Same retry loop as add, but using Delegate.Remove. Removing a handler that
                    // is not attached leaves the invocation list unchanged.
                    EventHandler<FeaturePermissionAccessEventArgs> newCb = (EventHandler<FeaturePermissionAccessEventArgs>)System.Delegate.Remove(origCb, value);
                    courantCb = System.Threading.Interlocked.CompareExchange(ref cb, newCb, origCb);
                }
                while (courantCb != origCb);
            }
        }

        #endregion

        #region IAcfFeaturePermissionFactory Members

        public IAcfFeaturePermission New(IAcfFeatureElement featureElement)
        {
            if (featureElement == null)
            {
                throw new ArgumentNullException("featureElement");
            }
            throw new NotImplementedException();
        }

        public IAcfFeaturePermission New(IAcfId featureId, PermissionState access)
        {
            if (featureId == null)
            {
                throw new ArgumentNullException("FeatureId");
            }
            // NewFeature finds or registers the id in this dictionary, and that shared instance is
            // passed to the new permission. Each call therefore returns a fresh permission object
            // while the registered feature stays single.
            IAcfFeaturePermission permission =
                new AcfFeaturePermission(featureId, this.NewFeature(featureId))
                {
                    FeaturePermissionState = access
                };
            return permission;
        }

        public IAcfFeaturePermission New(IAcfId featureId, AcfFeaturePermissionAccess access)
        {
            if (featureId == null)
            {
                throw new ArgumentNullException("FeatureId");
            }
            IAcfFeaturePermission permission =
                new AcfFeaturePermission(featureId, this.NewFeature(featureId))
                {
                    FeaturePermissionAccess = access
                };
            return permission;
        }

        public IAcfFeaturePermission New(IAcfId featureId)
        {
            if (featureId == null)
            {
                throw new ArgumentNullException("FeatureId");
            }
            IAcfFeaturePermission permission =
                new AcfFeaturePermission(featureId, this.NewFeature(featureId));
            return permission;
        }

        // Currently, we don't support these methods
        public IAcfFeaturePermission New(SecurityElement securityElement)
        {
            // Rejects a null element, a tag other than IPermission, and a version attribute other
            // than "1", each with its own exception.
            if (securityElement == null)
            {
                throw new ArgumentNullException("securityElement");
            }
            if (string.IsNullOrEmpty(securityElement.Tag) ||
                securityElement.Tag != "IPermission")
            {
                throw new ArgumentException(
                    "Tag must be \"IPermission\".", "securityElement");
            }
            string version = (string)securityElement.Attributes["version"];
            if (string.IsNullOrEmpty(version) || version != "1")
            {
                throw new ArgumentException(
                    "Attribute \"version\" must be \"1\".", "securityElement");
            }
            throw new NotImplementedException();
        }

        #endregion

        #region Object overrides

        public override string ToString()
        {
            // Returns the id given to the constructor unchanged, which may be null.
            return _id;
        }

        #endregion
    }
}

/*
 * Holds one module's feature permissions as a dictionary keyed by feature id, each entry bound to
 * a permission supplied by the parent global matrix. InternalNew creates every entry. For a known
 * id it returns the stored entry. Otherwise it asks the parent for the global permission, wraps it
 * in a local permission whose final permission is that global one, stores it and subscribes to its
 * change event. Those changes are re-raised through this matrix's own
 * FeaturePermissionAccessChanged. XML input is walked recursively, and decoded feature elements
 * are registered in the parent's shared list.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using System.Security;
using System.Security.Permissions;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Implements a feature matrix for a specific module.
    /// </summary>
    /// <remarks>
    /// Each permission created here is bound to the corresponding permission of the global feature matrix.
    /// </remarks>
    sealed class AcfLocalFeatureMatrix : Dictionary<IAcfId, IAcfFeaturePermission>, IAcfLocalFeatureMatrix, IAcfFeaturePermissionCollection, INotifyFeaturePermissionAccessChanged
    {
        #region Constructors

        /// <summary>
        /// The parent is stored without a check, but New(IAcfId) and InternalNew reach the global
        /// matrix through it, so it must be non-null before they are called.
        /// </summary>
        internal AcfLocalFeatureMatrix(IAcfId id, AcfGlobalFeatureMatrixImplementation parent)
        {
            Id = id;
            Parent = parent;
        }

        #endregion

        #region IAcfLocalFeatureMatrix Members

        /// <summary>
        /// Get the id of the plugin this implementation was instantiated for.
        /// </summary>
        public IAcfId Id { get; private set; }

        /// <summary>Revert the permissions of all features.</summary>
        /// <remarks>
        /// Applies to features in the local permission only.
        /// </remarks>
        public void RevertAll()
        {
            // RevertPermission sets each entry to NoAccess. For entries made by InternalNew, a
            // changed local value is also written to the bound global permission, so reverting
            // here can change the global value.
            foreach (var item in this)
            {
                item.Value.RevertPermission();
            }
        }

        /// <summary>
        /// This property is write-only. It assigns the same access to every stored entry, so it
        /// does nothing on an empty matrix. An undefined enum value throws at the first entry,
        /// before any entry changes.
        /// </summary>
        public AcfFeaturePermissionAccess FeaturePermissionAccess
        {
            set
            {
                foreach (var item in this)
                {
                    item.Value.FeaturePermissionAccess = value;
                }
            }
        }

        public IAcfId New(Guid moduleId)
        {
            return new FeatureId(moduleId);
        }
        
        public IAcfId New(Guid moduleId, string featureId)
        {
            return new FeatureId(moduleId, featureId);
        }

        /// <summary>
        /// Only the Module part of the given id is reused, and any feature name it carries is
        /// replaced by featureId.
        /// </summary>
        public IAcfId New(IAcfId moduleId, string featureId)
        {
            if (!(moduleId is FeatureId))
            {
                throw new ArgumentException("moduleId");
            }

            return new FeatureId((moduleId as FeatureId).Module, featureId);
        }
        #endregion

        #region Private Properties

        private AcfGlobalFeatureMatrixImplementation Parent { get; set; }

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

        #region IAcfFeaturePermissionCollection Members

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection, 
        /// or null if a synchronized implementation is not available.
        /// </summary>
        public object SyncRoot
        {
            get { throw new NotImplementedException(); }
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

        /// <summary>
        /// Adds a feature element for the id to the parent's shared list when Contains does not
        /// find it, then creates or fetches the local permission. The overloads taking an access
        /// value skip this registration.
        /// </summary>
        public IAcfFeaturePermission New(IAcfId featureId)
        {
            var features = new AcfFeatureElement(featureId);
            if (!Parent.AllFeatureElements.Contains(features))
            {
                Parent.AllFeatureElements.Add(features);
            }

            var permission = InternalNew(featureId);
            return permission;
        }

        public IAcfFeaturePermission New(IAcfId featureId, PermissionState access)
        {
            if (featureId == null)
            {
                throw new ArgumentNullException("FeatureId");
            }

            var permission = InternalNew(featureId);
            // The state is applied even to an entry that already existed, so a repeated id
            // overwrites its earlier access. Unrestricted maps to ReadWrite and any other state to
            // NoAccess.
            permission.FeaturePermissionState = access;
            return permission;
        }

        public IAcfFeaturePermission New(IAcfId featureId, AcfFeaturePermissionAccess access)
        {
            if (featureId == null)
            {
                throw new ArgumentNullException("FeatureId");
            }

            var permission = InternalNew(featureId);
            permission.FeaturePermissionAccess = access;
            return permission;
        }
        #endregion

        #region Private/Protected Members
        /// <summary>
        /// Checks the envelope that AcfFeaturePermission.ToXml writes, tag IPermission and version
        /// "1", before decoding. No access value from the XML is assigned to the returned
        /// permission here.
        /// </summary>
        public IAcfFeaturePermission New(System.Security.SecurityElement root)
        {
            if (root == null)
            {
                throw new ArgumentNullException("securityElement");
            }

            if (string.IsNullOrEmpty(root.Tag) || root.Tag != "IPermission")
            {
                throw new ArgumentException("Tag must be \"IPermission\".", "securityElement");
            }

            string version = (string)root.Attributes["version"];
            if (string.IsNullOrEmpty(version) || version != "1")
            {
                throw new ArgumentException("Attribute \"version\" must be \"1\".", "securityElement");
            }

            return InternalNew(root);
        }
        /// <summary>
        /// A known id returns the stored entry, so repeated calls share one local permission. For a
        /// new id, the parent's NewFeature supplies the global permission, which becomes the new
        /// entry's final permission. IsAllowed and Demand then pass only while the local access is
        /// no higher than the global one.
        /// </summary>
        public IAcfFeaturePermission InternalNew(IAcfId featureId)
        {
            if (featureId == null)
            {
                throw new ArgumentNullException("featureId");
            }

            IAcfFeaturePermission permission = null;
            if (base.ContainsKey(featureId))
            {
                permission = base[featureId];
            }
            else
            {
                //we want the lines below to be created in both sei and setup
                IAcfFeaturePermission globalPermission = Parent.NewFeature(featureId);
                permission = new AcfFeaturePermission(featureId,
                    Parent, globalPermission);
                // The entry is stored before subscribing. Subscribing on a non-final permission
                // attaches the handler to its global permission, so this matrix hears every change
                // of the global value, not only changes made through its own entry.
                base.Add(featureId, permission);
                (permission as INotifyFeaturePermissionAccessChanged).FeaturePermissionAccessChanged += FeaturePermissionEventHandler;
            }
            return permission;
        }

        /// <summary>
        /// With children, each child becomes a local permission and is registered in the parent's
        /// list. A child with its own children is then walked the same way, and that result is
        /// discarded. For a root with children A(B, C) and D, entries A, B, C and D are created and
        /// A's permission is returned. Without children, the root itself is decoded as a single
        /// feature element and is not registered.
        /// </summary>
        internal IAcfFeaturePermission InternalNew(SecurityElement root)
        {
            IAcfFeaturePermission permission = null;
            if (root.Children != null)
            {
                foreach (SecurityElement se in root.Children)
                {
                    var featureElement = new AcfFeatureElement();
                    ((ISecurityEncodable)featureElement).FromXml(se);

                    var child = InternalNew(featureElement.Id);
                    if (permission == null)
                    {
                        permission = child;
                    }

                    if (!Parent.AllFeatureElements.Contains(featureElement))
                    {
                        Parent.AllFeatureElements.Add(featureElement);
                    }

                    if (se.Children != null)
                    {
                        InternalNew(se);
                    }
                }
            }
            else
            {
                var featureElement = new AcfFeatureElement();
                ((ISecurityEncodable)featureElement).FromXml(root);

                permission = InternalNew(featureElement.Id);
            }

            return permission;
        }

        #endregion

        #region INotifyFeaturePermissionAccessChanged Members

        /// <summary>
        /// Notifies a listener when the permission is changed for a feature.
        /// </summary>
        public event EventHandler<FeaturePermissionAccessEventArgs> FeaturePermissionAccessChanged;

        #endregion

        #region Event Handlers

        /// <summary>
        /// The original sender and args are passed on unchanged. The sender is the global
        /// permission's parent matrix, which RaiseFeaturePermissionChanged uses, and nothing
        /// happens when no listener is attached.
        /// </summary>
        private void FeaturePermissionEventHandler(object sender, FeaturePermissionAccessEventArgs e)
        {
            // Cascade notification to client in which this local matrix reside.
            if (FeaturePermissionAccessChanged != null)
            {
                FeaturePermissionAccessChanged(sender, e);
            }
        }

        #endregion
    }
}

/*
 * Base configuration that lazily owns a resource collection supplied by a subclass. The first read
 * of Resources, or a call to GetCollectionsCore, calls CreateInitialResources and registers the
 * result with PostInitializeChild; later reads return the same instance. Dispose unsubscribes from
 * the collection, disposes it if it can, and clears the field. The constructor passes
 * EditConfiguration to the variable scope base as the edit right.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Iec61131
{
    public abstract class AcfConfiguration : AcfVariableScope, IAcfConfiguration
    {
        IAcfCollection<IAcfResource> _resources;

        /// <summary>
        /// Called only on first access, and again after ResetResources has cleared the field.
        /// </summary>
        protected abstract IAcfCollection<IAcfResource> CreateInitialResources();

        protected AcfConfiguration()
            : base(Acf61131Features.EditConfiguration)
        { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ResetResources();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Appends the resource collection after the base collections, which forces it to be
        /// created if it does not exist yet.
        /// </summary>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            return base.GetCollectionsCore().Concat(
                new IAcfCollection[] {
                    GetResourcesCore()
                });
        }

        IAcfCollection<IAcfResource> InitializeResources()
        {
            _resources = this.CreateInitialResources();
            PostInitializeChild(_resources);
            return _resources;
        }

        void ResetResources()
        {
            if (_resources != null)
            {
                UnsubscribeFromComponent(_resources);
                if (_resources is IDisposable)
                {
                    ((IDisposable)_resources).Dispose();
                }
                _resources = null;
            }
        }

        /// <summary>
        /// Lets callers test for a built collection without triggering creation, unlike the
        /// Resources getter.
        /// </summary>
        public bool IsResourcesInitialized()
        {
            return _resources != null;
        }

        protected virtual IAcfCollection<IAcfResource> GetResourcesCore()
        {
            return _resources ?? this.InitializeResources();
        }

        public virtual IAcfCollection<IAcfResource> Resources
        {
            get
            {
                // The null check and lazy creation run under SyncRoot, so two threads cannot each
                // build a collection.
                lock (SyncRoot)
                {
                    return this.GetResourcesCore();
                }
            }
        }

        public ZalveLia.Acf.Control.IAcfResource CreateResource()
        {
            return (ZalveLia.Acf.Control.IAcfResource)CreatePart(typeof(ZalveLia.Acf.Control.IAcfResource));
        }

        public virtual void Serialize(IAcfCorePortArguments options)
        { }
        public virtual void Deserialize(IAcfCorePortArguments options)
        { }

        public virtual string FileDefaultName
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string FileDefaultExtension
        {
            get { throw new NotImplementedException(); }
        }
    }
}

/*
 * Models a breakpoint at a location inside one language container of a POU, with the enclosing CAM
 * project as its parent element. It does not hold the container itself. It records the POU, the
 * container's position in the POU's container list and the container's kind, then resolves the
 * container again on each read. Mutable state (location, context, enable, running, step, status)
 * is written through virtual setters that call NotifyPropertyChanging, assign under a lock on
 * SyncRoot, then call NotifyPropertyChanged. The public getters take the same lock before calling
 * the virtual getters.
 */
using System;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    public class AcfBreakpoint : AcfElement, IAcfBreakpoint
    {
        private readonly IAcfPou _pou;
        /// <summary>
        /// Position of the container in the POU's LangageContainers list at construction time, kept
        /// unsigned and converted with checked casts in both directions.
        /// </summary>
        private readonly uint _languageContainerIndex;
        /// <summary>
        /// Kind captured at construction, so a different container now sitting at the stored index
        /// is only returned if it has the same kind.
        /// </summary>
        private readonly AcfLanguageContainerKind _languageContainerKind;

        private IAcfLocation _location;

        private bool _enable;
        private bool _running;
        
        /// <summary>
        /// Starts as Valid; DeleteCore adds the Deleted flag to it.
        /// </summary>
        private AcfElementStatus _status = AcfElementStatus.Valid;

        private AcfStepStatus _acfStep;
        /// <summary>
        /// Null until SetContext is called; SetContext rejects null, so once set it cannot return
        /// to null.
        /// </summary>
        private IAcfServiceProviderElement _context;

        /// <summary>
        /// Checks run in this order: non-null container, an enclosing POU searched from the
        /// container's parent, the container present in that POU's list, an enclosing project, then
        /// a non-null location. Each failed check throws before any field is set. A new breakpoint
        /// starts enabled and not running.
        /// </summary>
        public AcfBreakpoint(IAcfLanguageContainer languageContainer, IAcfLocation location)
        {
            if (languageContainer == null)
            {
                throw new ArgumentNullException("languageContainer");
            }

            var pou = AcfUtility.SearchInParent<IAcfPou>(languageContainer.Parent);
            if (pou == null)
            {
                throw new ArgumentException("languageContainer");
            }

            var index = pou.LangageContainers.IndexOf(languageContainer);
            if (index < 0)
            {
                throw new ArgumentException("languageContainer");
            }

            var project = AcfUtility.SearchInParent<IAcfCamProject>(languageContainer.Parent);
            if (project == null)
            {
                throw new ArgumentException("languageContainer");
            }

            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            this._pou = pou;
            // IndexOf returned zero or more at this point, so the checked conversion to uint
            // cannot overflow.
            this._languageContainerIndex = checked((uint)index);
            this._languageContainerKind = languageContainer.Kind;

            this._location = location;
            this._enable = true;
            this._running = false;

            // The project, not the POU, becomes this element's parent.
            this.SetParentCore(project);
        }
        /// <summary>
        /// Returns null whenever the breakpoint no longer maps to a live container of the matching
        /// kind.
        /// </summary>
        protected virtual IAcfLanguageContainer GetLanguageContainer()
        {
            // A missing root, or a root flagged Deleted, makes every breakpoint of this POU
            // resolve to null.
            if(this._pou.Root == null)
            {
                return null;
            }
            else if((this._pou.Root.Status & AcfElementStatus.Deleted) == AcfElementStatus.Deleted)
            {
                return null;
            }
            IAcfLanguageContainer container = null;
            // The stored value came from IndexOf, so it fits back into an int.
            var index = checked((int)this._languageContainerIndex);
            // Containers may have been removed since construction, so an index past the end yields
            // null instead of throwing. For example, index 3 with two containers returns null.
            if (index < this._pou.LangageContainers.Count)
            {
                container = this._pou.LangageContainers[index];
            }

            // A container of another kind at the same position is treated as no container.
            if (container != null && container.Kind != this._languageContainerKind)
            {
                container = null;
            }

            return container;
        }

        protected virtual IAcfLocation GetLocation()
        {
            return this._location;
        }

        /// <summary>
        /// Null is rejected before any notification fires. Only the field write is locked; both
        /// notifications run outside the lock.
        /// </summary>
        protected virtual void SetLocation(IAcfLocation newLocation)
        {
            if (newLocation == null)
            {
                throw new ArgumentNullException("newLocation");
            }

            this.NotifyPropertyChanging("Location");
            lock (this.SyncRoot)
            {
                this._location = newLocation;
            }
            this.NotifyPropertyChanged("Location");
        }

        protected virtual IAcfServiceProviderElement GetContext()
        {
            return this._context;
        }

        protected virtual void SetContext(IAcfServiceProviderElement newContext)
        {
            if (newContext == null)
            {
                throw new ArgumentNullException("newContext");
            }

            this.NotifyPropertyChanging("Context");
            lock (this.SyncRoot)
            {
                this._context = newContext;
            }
            this.NotifyPropertyChanged("Context");
        }

        protected virtual void SetEnable(bool value)
        {
            this.NotifyPropertyChanging("Enable");
            lock (this.SyncRoot)
            {
                this._enable = value;
            }
            this.NotifyPropertyChanged("Enable");
        }

        protected virtual bool GetRunning()
        {
            return _running;
        }

        /// <summary>
        /// Public, unlike the protected Running setter, so code outside the class hierarchy changes
        /// running state through this method.
        /// </summary>
        public virtual void SetRunning(bool value)
        {
            this.NotifyPropertyChanging("Running");
            lock (this.SyncRoot)
            {
                this._running = value;
            }
            this.NotifyPropertyChanged("Running");
        }

        protected virtual AcfStepStatus GetStep()
        {
            return this._acfStep;
        }

        /// <summary>
        /// Public for the same reason as SetRunning, since the acfStep setter is protected.
        /// </summary>
        public virtual void SetStep(AcfStepStatus value)
        {
            this.NotifyPropertyChanging("Step");
            lock (this.SyncRoot)
            {
                this._acfStep = value;
            }
            this.NotifyPropertyChanged("Step");
        }

        protected virtual bool GetEnable()
        {
            return this._enable;
        }

        /// <summary>
        /// Keeps status in _status, which GetStatusCore returns, wrapping the write in Status
        /// change notifications.
        /// </summary>
        protected override void SetStatusCore(AcfElementStatus status)
        {
            this.NotifyPropertyChanging("Status");
            lock (this.SyncRoot)
            {
                this._status = status;
            }
            this.NotifyPropertyChanged("Status");
        }

        /// <summary>
        /// Adds the Deleted flag while keeping any other flags. A second call finds the flag
        /// already set and raises no notifications. The result is true in every case.
        /// </summary>
        protected virtual bool DeleteCore()
        {
            if ((this.Status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted)
            {
                this.SetStatusCore(this.Status | AcfElementStatus.Deleted);
            }

            return true;
        }

        protected override AcfElementStatus GetStatusCore()
        {
            return this._status;
        }

        /// <summary>
        /// May be null; see GetLanguageContainer for when.
        /// </summary>
        public IAcfLanguageContainer LanguageContainer
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetLanguageContainer();
                }
            }
        }

        public IAcfLocation Location
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetLocation();
                }
            }
            set
            {
                this.SetLocation(value);
            }
        }

        public IAcfServiceProviderElement Context
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetContext();
                }
            }
            set
            {
                this.SetContext(value);
            }
        }


        /// <summary>
        /// Setting this raises Enable notifications even when the value does not change.
        /// </summary>
        public bool Enable
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetEnable();
                }
            }
            set
            {
                this.SetEnable(value);
            }
        }

        public bool Running
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetRunning();
                }
            }
            protected set
            {
                this.SetRunning(value);
            }
        }

        public AcfStepStatus acfStep
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetStep();
                }
            }
            protected set
            {
                this.SetStep((value));
            }
        }

        /// <summary>
        /// Marks the breakpoint deleted through DeleteCore; it is not removed from any collection
        /// here.
        /// </summary>
        public bool Delete()
        {
            return this.DeleteCore();
        }
    }
}

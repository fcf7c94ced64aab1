/*
 * Dictionary-editor wrapper around a tag group that exposes the group's name and the symbols of
 * type T filtered from it. The base class keeps the group, lazily builds a
 * FilteredSymbolCollectionProvider over it, and has each subclass build a collection synchronizer
 * during construction. VpGroupVariables wraps each filtered variable as a VariableFieldGroupItem
 * and feeds that list, together with the filtered symbols, to a GroupViewpointCollectionSync.
 */
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Collections;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Aam.Util;
using System;
using System.Collections.ObjectModel;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    public abstract class VpGroup<T> : ServiceProviderElement, IAcfTag where T : IAcfSymbolicElement
    {
        /// <summary>
        /// The wrapped group, set by the constructor; the name and viewpoint members read it.
        /// </summary>
        private IAcfTag _camGroup;

        protected GroupViewpointCollectionSync _groupCollectionSync;
        private FilteredSymbolCollectionProvider<T> _filteredSymbolProvider; 

        public IAcfTag CamGroup
        {
            get
            {
                return _camGroup;
            }
            set
            {
                _camGroup = value;
            }
        }

        protected virtual FilteredSymbolCollectionProvider<T> FilteredSymbolProvider 
        {
            get
            {
                // Created on first read over CamGroup, so CamGroup must be set before anything
                // reads the filtered symbols.
                return _filteredSymbolProvider ?? (_filteredSymbolProvider = new FilteredSymbolCollectionProvider<T>(CamGroup));
            }
        }

        protected virtual ReadOnlyObservableCollection<IAcfTaggedPart> FilteredSymbols 
        {
            get 
            {
                return FilteredSymbolProvider == null ? null : FilteredSymbolProvider.FilteredCollection;
            }
        }

        protected virtual GroupViewpointCollectionSync GroupCollectionSync
        {
            get 
            {
                // Relies on InitializeCollectionSynchronizer storing its result in
                // _groupCollectionSync; otherwise every read would build a new synchronizer.
                return _groupCollectionSync ?? (InitializeCollectionSynchronizer());
            }
        }

        protected VpGroup(IAcfTag camGroup)
        {
            // CamGroup is assigned before Initialization because the subclass's synchronizer reads
            // FilteredSymbols, which is built from CamGroup. AlternateServiceProvider is null when
            // the group is not an IServiceProvider.
            CamGroup = camGroup;
            this.AlternateServiceProvider = camGroup as System.IServiceProvider;

            Initialization();
        }

        private void Initialization()
        {
            InitializeCollectionSynchronizer();
        }

        /// <summary>
        /// Called from the base constructor before any subclass constructor body runs, and again by
        /// GroupCollectionSync if no synchronizer was stored.
        /// </summary>
        protected abstract GroupViewpointCollectionSync InitializeCollectionSynchronizer();

        public string FullName
        {
            get
            {
                return this.CamGroup.FullName;
            }
        }

        public string Name
        {
            get
            {
                return this.CamGroup.Name;
            }
            set
            {
                this.CamGroup.Name = value;
                this.NotifyPropertyChanged("Name");
            }
        }

        protected override object GetViewpointCore(Guid viewpoint)
        {
            // Aam maps to the group only when one is set; with a null group, the request falls
            // through to the base lookup.
            if (viewpoint == AcfViewpoint.Aam && CamGroup != null)
            {
                return this.CamGroup;
            }
            else if(viewpoint == AcfViewpoint.DictionaryEditor)
            {
                return this;
            }
            else
            {
                return base.GetViewpointCore(viewpoint);
            }
        }

        protected override bool HasViewpointCore(Guid viewpoint)
        {
            // Both viewpoints are claimed even when no group is set.
            return viewpoint == AcfViewpoint.DictionaryEditor ||
                   viewpoint == AcfViewpoint.Aam;
        }

        protected override void Dispose(bool disposing)
        {
            // The provider is disposed only on explicit disposal, before the base class cleans up.
            if (disposing && FilteredSymbolProvider != null)
            {   
                FilteredSymbolProvider.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class VpGroupVariables : VpGroup<IAcfVariable>, IAcfVariableCollectionProvider
    {
        /// <summary>
        /// This null initializer runs before the base constructor, so the collection built during
        /// that constructor is not cleared afterwards.
        /// </summary>
        protected VariableCollectionBase _variables = null;
        
        public VpGroupVariables(IAcfTag group) : 
            base(group)
        {
        }

        protected override Customization.Collections.GroupViewpointCollectionSync InitializeCollectionSynchronizer()
        {
            // Reading Variables here builds the variable collection during construction if it does
            // not exist yet.
            this._groupCollectionSync = new Customization.Collections.GroupViewpointCollectionSync(this.Variables, this.FilteredSymbols, 
                AcfViewpoint.DictionaryEditor);
            return this._groupCollectionSync;
        }

        public IAcfAccessPath CreateAccessPath()
        {
            throw new NotSupportedException();
        }

        public IAcfVariable CreateVariable()
        {
            throw new NotSupportedException();
        }

        public IAcfCollection<IAcfVariable> Variables
        {
            get
            {
                return this._variables ?? this.InitializeVariableCollection();
            }
        }

        public virtual VariableCollectionBase InitializeVariableCollection()
        {
            // Each call replaces the stored collection. Only filtered symbols that are
            // IAcfVariable are wrapped, in filtered order, and PostInitializeChild runs once all
            // items have been added.
            this._variables = Utilities.FactoryUtilities.GetViewpointCollectionFromFactory<Customization.Collections.VariableCollectionGroups>(this, AcfViewpoint.DictionaryEditor);

            foreach (IAcfVariable item in this.FilteredSymbols.OfType<IAcfVariable>())
            {
                this._variables.Add(Utilities.FactoryUtilities.GetViewpointElementFromFactory<Customization.Variables.VariableFieldGroupItem>(this, item));
            }
            this.PostInitializeChild(this._variables);

            return this._variables;
        }
    }
}

/*
 * Presents a wrapped IIsa5Pou under the DictionaryEditor viewpoint as an IAcfPou. Most members
 * forward to the pou, including name, comment, category, kind, groups and the language container
 * methods and events. Elements it creates are returned as their DictionaryEditor viewpoints.
 * Variables is built on first read from the pou's variables and kept in step by a
 * ViewpointCollectionSync; GetHiddenVariables reads it. The constructor links this object to the
 * DictionaryEditor viewpoint of the pou's parent when there is one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities;

using ZalveLia.Acf.ComponentModel;
using ZalveLia.Workbench.Aam.Dictionary;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary {
    
    public class Pou : ServiceProviderElement, IAcfPou, IWbGridOptionsProvider, IAcfTypeValueProvider {
        protected readonly IIsa5Pou _pou;
        /// <summary>
        /// Null until Variables is first read; InitializeVariables assigns it.
        /// </summary>
        private VariableCollectionBase _variables;
        private readonly Isa5CollectionSync _variablesSync;

        protected override IEnumerable<string> GetHiddenVariables() {
            // Reading Variables here builds the collection if needed. Null entries are skipped,
            // and only variables whose Status includes the Hidden flag contribute their Name.
            return
                from variable in Variables
                where (variable != null && (variable.Status & AcfElementStatus.Hidden) == AcfElementStatus.Hidden)
                select variable.Name;
        }

        protected override Dictionary<IWbGridFilterTree, WbGridType> GridFilters {
            get {
                // Runs on every read, before the base dictionary is returned.
                SetCommonVariableGridFilters();
                return base.GridFilters;
            }
        }

        public Pou(IIsa5Pou pou) {
            _variablesSync = new ViewpointCollectionSync(AcfViewpoint.DictionaryEditor);

            _pou = pou;
            AlternateServiceProvider = _pou;

            // Parent is set only when the pou has a parent offering the DictionaryEditor
            // viewpoint, and the as conversion gives null if that viewpoint is not an IAcfElement.
            if (_pou.Parent != null && ((IAcfViewpointProvider)_pou.Parent).HasViewpoint(AcfViewpoint.DictionaryEditor)) {
                Parent = ((IAcfViewpointProvider)_pou.Parent).GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfElement;
            }
        }

        private VariableCollectionBase InitializeVariables() {
            // Same order as in Library: factory collection, subscription to the pou's variables,
            // copy of each DictionaryEditor viewpoint, post-initialization, then the sync Source
            // and Target.
            _variables = FactoryUtilities.GetViewpointCollectionFromFactory<VariableCollectionBase>(this, AcfViewpoint.DictionaryEditor);
            _variables.SubscribeToHomologousCollection(_pou.Variables);

            foreach (var variable in _pou.Variables) {
                _variables.Add((IAcfVariable)variable.GetViewpoint(AcfViewpoint.DictionaryEditor));
            }

            PostInitializeChild(_variables);

            // Synchronisation des données aam => dictionnaire
            _variablesSync.Source = new ViewpointCollectionSync(_pou.Variables, _variablesSync, AcfViewpoint.Aam, true);
            _variablesSync.Target = _variables;

            return _variables;
        }

        protected override bool HasViewpointCore(Guid viewpoint) {
            return viewpoint == AcfViewpoint.DictionaryEditor || viewpoint == AcfViewpoint.Aam;
        }

        protected override object GetViewpointCore(Guid viewpoint) {
            if (viewpoint == AcfViewpoint.Aam) {
                return _pou;
            }
            return base.GetViewpointCore(viewpoint);
        }

        public AcfPouCategory Category {
            get {
                return _pou.Category;
            }
        }

        public AcfPouKind Kind {
            get {
                return _pou.Kind;
            }
        }

        public IAcfCollection<IAcfVariable> Variables {
            get {
                return _variables ?? InitializeVariables();
            }
        }

        public IAcfVariable CreateVariable() {
            // A direct cast, so a viewpoint that is not an IAcfVariable throws
            // InvalidCastException instead of giving null as the as conversions elsewhere do.
            return (IAcfVariable)_pou.CreateVariable().GetViewpoint(AcfViewpoint.DictionaryEditor);
        }

        public IAcfAccessPath CreateAccessPath() {
            // Always throws NotSupportedException.
            throw new NotSupportedException();
        }

        public IAcfCollection<IAcfLanguageContainer> LangageContainers {
            get {
                // A new empty collection on each read; it is not stored.
                return new AcfLanguageContainerCollection();
            }
        }

        public IAcfLanguageContainer CreateLanguageContainer() {
            return _pou.CreateLanguageContainer().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfLanguageContainer;
        }

        public IAcfTextLanguageContainer CreateTextLanguageContainer() {
            return _pou.CreateTextLanguageContainer().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfTextLanguageContainer;
        }

        public IAcfLanguageContainer CreatePart(AcfLanguageContainerKind param) {
            // The created part is cast to IAcfLanguageContainer before its viewpoint is requested,
            // and that cast throws if the part is not one.
            return ((IAcfLanguageContainer)_pou.CreatePart(param)).GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfLanguageContainer;
        }

        // The language containers are the unit's own: their state and events are the unit's.
        public event EventHandler LanguageContainersInitialized {
            // Handlers are attached to and removed from the wrapped pou's event, so they run
            // whenever the pou raises it.
            add { _pou.LanguageContainersInitialized += value; }
            remove { _pou.LanguageContainersInitialized -= value; }
        }

        public event EventHandler LanguageContainersReset {
            add { _pou.LanguageContainersReset += value; }
            remove { _pou.LanguageContainersReset -= value; }
        }

        public void ResetLanguageContainers() {
            _pou.ResetLanguageContainers();
        }

        public bool IsLanguageContainersInitialized() {
            return _pou.IsLanguageContainersInitialized();
        }

        public IAcfCollection<IAcfGroup> Groups {
            // Returned exactly as the pou exposes it, with no mapping of entries to the
            // DictionaryEditor viewpoint.
            get { return _pou.Groups; }
        }

        protected override string GetCommentCore() {
            return ((IAcfCommentedPart)_pou).Comment;
        }

        protected override void SetCommentCore(string comment) {
            // Null becomes the empty string, so this method never passes null to the pou.
            if (comment == null) {
                comment = string.Empty;
            }
            ((IAcfCommentedPart)_pou).Comment = comment;
        }


        public string Name {
            get {
                return ((IAcfNamedPart)_pou).Name;
            }
            set {
                ((IAcfNamedPart)_pou).Name = value;
            }
        }

        public string FullName {
            get {
                return ((IAcfNamedPart)_pou).FullName;
            }
        }

        string IAcfDocumentedPart.Documentation {
            // Always empty; setting it throws NotSupportedException.
            get {
                return string.Empty;
            }
            set {
                throw new NotSupportedException();
            }
        }

        bool IAcfDocumentedPart.IsRtfAccepted {
            get {
                return false;
            }
        }

        public IEnumerable GetTypeValues(Type type) {
            // The AcfVariableKind test comes first, so that type gets the pou-specific list from
            // VariableKindProvider. Any other enum, such as AcfPouKind, yields all its declared
            // values, and a non-enum type such as string yields an empty sequence. A null type
            // fails the first test and then throws NullReferenceException on type.IsEnum.
            if (type == typeof(AcfVariableKind)) {
                return VariableKindProvider.GetAcfVariableKindValuesForPou(this);
            }
            if (type.IsEnum) {
                return Enum.GetValues(type);
            }
            return Enumerable.Empty<object>();
        }
        
    }
}

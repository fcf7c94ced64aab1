/*
 * Presents a wrapped IIsa5Library under the DictionaryEditor viewpoint as an IAcf61131Library. On
 * first read, DataTypes or DefinedWords builds its viewpoint collection, fills it from the library
 * and wires a ViewpointCollectionSync from the library's collection to it. Later reads return the
 * stored collection. Each Create method makes the element in the library and returns that
 * element's DictionaryEditor viewpoint. Dispose detaches both syncs before disposing the
 * collections, and asking for the Aam viewpoint returns the wrapped library itself.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities;
using ZalveLia.Workbench.Aam.Dictionary;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary {
    public class Library : ServiceProviderElement, IWbGridOptionsProvider, IAcf61131Library {
        /// <summary>
        /// The wrapped model: every created element and every collection entry comes from it, and
        /// the Aam viewpoint returns it.
        /// </summary>
        protected readonly IIsa5Library _library;
        /// <summary>
        /// Null until DataTypes is first read; InitializeDataTypes assigns it and Dispose sets it
        /// back to null.
        /// </summary>
        private DataTypeCollectionBase _datatypes;
        /// <summary>
        /// Created in the constructor with no Source or Target; only InitializeDataTypes sets them.
        /// </summary>
        private readonly Isa5CollectionSync _dataTypesSync;
        private DefinedWordCollectionBase _definedWords;
        private readonly Isa5CollectionSync _definedWordsSync;

        /// <summary>
        /// Adds nothing to the base filters.
        /// </summary>
        protected override Dictionary<IWbGridFilterTree, WbGridType> GridFilters {
            get {
                return base.GridFilters;
            }
        }

        public Library(IIsa5Library library) {
            // Both syncs are assigned here and are readonly, so the null checks on them in Dispose
            // always pass, whether or not the collections were ever built.
            _dataTypesSync = new ViewpointCollectionSync(AcfViewpoint.DictionaryEditor);
            _definedWordsSync = new ViewpointCollectionSync(AcfViewpoint.DictionaryEditor);

            _library = library;
            // Service requests can also be answered through the wrapped library.
            AlternateServiceProvider = _library;
        }

        protected override bool HasViewpointCore(Guid viewpoint) {
            // Only DictionaryEditor and Aam are reported; any other Guid gives false.
            return viewpoint == AcfViewpoint.DictionaryEditor || viewpoint == AcfViewpoint.Aam;
        }

        protected override object GetViewpointCore(Guid viewpoint) {
            // Aam maps back to the wrapped library; every other viewpoint is left to the base
            // implementation.
            if (viewpoint == AcfViewpoint.Aam) {
                return _library;
            }
            return base.GetViewpointCore(viewpoint);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Each sync has its Source and Target cleared before its collection is disposed,
                // so the sync no longer points at a disposed collection.
                if (_dataTypesSync != null) {
                    _dataTypesSync.Source = null;
                    _dataTypesSync.Target = null;
                }
                if (_datatypes != null) {
                    _datatypes.Dispose();
                    _datatypes = null;
                }
                if (_definedWordsSync != null) {
                    _definedWordsSync.Source = null;
                    _definedWordsSync.Target = null;
                }
                if (_definedWords != null) {
                    _definedWords.Dispose();
                    _definedWords = null;
                }
            }
            base.Dispose(disposing);
        }

        public IAcfCollection<IAcfDataType> DataTypes {
            get {
                // On the first read _datatypes is null, so InitializeDataTypes builds and stores
                // the collection; every later read returns the stored instance.
                return _datatypes ?? InitializeDataTypes();
            }
        }

        /// <summary>
        /// The cast to IAcfDataTypeCollectionProvider throws if the library does not implement it,
        /// while the as conversion gives null for a viewpoint of another type. The other Create
        /// methods follow the same pattern with their own provider interfaces.
        /// </summary>
        public IAcfElementaryType CreateElementaryType() {
            return ((IAcfDataTypeCollectionProvider)_library).CreateElementaryType().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfElementaryType;
        }

        public IAcfArrayType CreateArrayType() {
            return ((IAcfDataTypeCollectionProvider)_library).CreateArrayType().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfArrayType;
        }

        public IAcfStringType CreateStringType() {
            return ((IAcfDataTypeCollectionProvider)_library).CreateStringType().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfStringType;
        }

        public IAcfStructureType CreateStructureType() {
            return ((IAcfDataTypeCollectionProvider)_library).CreateStructureType().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfStructureType;
        }

        public IAcfEnumType CreateEnumType() {
            return ((IAcfDataTypeCollectionProvider)_library).CreateEnumType().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfEnumType;
        }

        public IAcfPouInstanceType CreatePouInstanceType() {
            return ((IAcfDataTypeCollectionProvider)_library).CreatePouInstanceType().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfPouInstanceType;
        }

        private DataTypeCollectionBase InitializeDataTypes() {
            // The collection comes from a factory keyed on this element and the DictionaryEditor
            // viewpoint, and is then subscribed to the library's own DataTypes.
            _datatypes = FactoryUtilities.GetViewpointCollectionFromFactory<DataTypeCollectionBase>(this, AcfViewpoint.DictionaryEditor);
            _datatypes.SubscribeToHomologousCollection(_library.DataTypes);

            // Copies the current entries as their DictionaryEditor viewpoints; the direct cast
            // throws if one is not an IAcfDataType, and an empty library gives an empty
            // collection.
            foreach (IIsa5DataType dataType in _library.DataTypes) {
                _datatypes.Add((IAcfDataType)dataType.GetViewpoint(AcfViewpoint.DictionaryEditor));
            }

            // Runs after the copy, so the child is post-initialized with its entries already
            // present.
            PostInitializeChild(_datatypes);

            // Synchronisation des données aam => dictionnaire
            _dataTypesSync.Source = new ViewpointCollectionSync(_library.DataTypes, _dataTypesSync, AcfViewpoint.Aam, true);
            // The Source is set before the Target, and both only after the initial copy.
            _dataTypesSync.Target = _datatypes;

            return _datatypes;
        }

        private DefinedWordCollectionBase InitializeDefinedWords() {
            // Same sequence as InitializeDataTypes, applied to the library's DefinedWords and the
            // defined-words sync.
            _definedWords = FactoryUtilities.GetViewpointCollectionFromFactory<DefinedWordCollectionBase>(this, AcfViewpoint.DictionaryEditor);
            _definedWords.SubscribeToHomologousCollection(_library.DefinedWords);

            foreach (IIsa5DefinedWord dataType in _library.DefinedWords) {
                _definedWords.Add((IAcfDefinedWord)dataType.GetViewpoint(AcfViewpoint.DictionaryEditor));
            }

            PostInitializeChild(_definedWords);

            // Synchronisation des données aam => dictionnaire
            _definedWordsSync.Source = new ViewpointCollectionSync(_library.DefinedWords, _definedWordsSync, AcfViewpoint.Aam, true);
            _definedWordsSync.Target = _definedWords;

            return _definedWords;
        }

        public string Name {
            get {
                // Always empty; values assigned through the setter are ignored.
                return string.Empty;
            }
            set {
            }
        }

        public string FullName {
            get {
                return string.Empty;
            }
        }

        public IAcfCollection<IAcfPou> Pous {
            get {
                // Each read builds a new, empty collection that is not stored, so two reads never
                // return the same instance.
                return new AcfCollection<IAcfPou>();
            }
        }

        public IAcfCollection<IAcfPou> NotSupportedPous {
            get {
                return new AcfCollection<IAcfPou>();
            }
        }

        public IAcfProgram CreateProgram() {
            // Programs, functions and function blocks are created through
            // IAcfPouCollectionProvider on the library.
            return ((IAcfPouCollectionProvider)_library).CreateProgram().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfProgram;
        }

        public IAcfFunction CreateFunction() {
            return ((IAcfPouCollectionProvider)_library).CreateFunction().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfFunction;
        }

        public IAcfFunctionBlock CreateFunctionBlock() {
            return ((IAcfPouCollectionProvider)_library).CreateFunctionBlock().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfFunctionBlock;
        }

        public IAcfCollection<IAcfConfiguration> Configurations {
            get {
                return new AcfCollection<IAcfConfiguration>();
            }
        }

        public IAcfConfiguration CreateConfiguration() {
            return ((IAcfConfigurationCollectionProvider)_library).CreateConfiguration().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfConfiguration;
        }

        public IAcfCollection<IAcfDefinedWord> DefinedWords {
            get {
                // Built lazily like DataTypes, through InitializeDefinedWords.
                return _definedWords ?? InitializeDefinedWords();
            }
        }

        public IAcfDefinedWord CreateDefinedWord() {
            return ((IAcfDefinedWordCollectionProvider)_library).CreateDefinedWord().GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfDefinedWord;
        }
    }
}

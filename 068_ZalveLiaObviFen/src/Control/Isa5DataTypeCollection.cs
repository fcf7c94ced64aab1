using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.FeatureMatrix;
namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Represents a container of <see cref="IAcfDataType"/>s.
    /// </summary>
    public class Isa5DataTypeCollection : Isa5NamedPartCollection<IAcfDataType>, IIsa5StandardDataTypeFinder
    {
        #region Fields

        /// <summary>
        /// A shared instance of empty <see cref="Isa5DataTypeCollection"/> type.
        /// </summary>
        public static readonly Isa5DataTypeCollection Empty = new Isa5DataTypeCollection();

        private readonly Hashtable _dataTypeSymbols = new Hashtable();
        private readonly Hashtable _dataTypeStandards = new Hashtable();
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of <see cref="Isa5DataTypeCollection"/> class.
        /// </summary>
        public Isa5DataTypeCollection()
            : base(Isa5ControlFeatures.AddDataType, Isa5ControlFeatures.RemoveDataType)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Isa5DataTypeCollection"/> class as a wrapper of.
        /// the specified <see cref="IAcfDataType"/>s.
        /// </summary>
        /// <param name="datatypes">
        /// The <see cref="IAcfDataType"/>s to be wrapped. It can be null or empty.
        /// </param>
        public Isa5DataTypeCollection(IEnumerable<IAcfDataType> datatypes)
            : base(Isa5ControlFeatures.AddDataType, Isa5ControlFeatures.RemoveDataType, datatypes)
        {
        }

        #endregion

        #region Implement IIsa5StandardDataTypeFinder

        /// <summary>
        /// Finds the <see cref="IAcfDataType"/> which is the symbol of the specified.
        /// data type name.
        /// </summary>
        /// <param name="dataTypeName">name of the <see cref="IAcfDataType"/> to be found</param>
        /// <returns>
        /// the <see cref="IAcfDataType"/> which is the symbol of the specified.
        /// data type name.
        /// <b>Null</b> returns if the such data type cannot be found.
        /// </returns>
        public IAcfDataType FindSymbol(string dataTypeName)
        {
            // Caching applies only when the aggregator provides a data type collection. Otherwise
            // every call does a linear scan by name.
            IAcfDataTypeCollectionProvider aggregatorElement = GetAggregator() as IAcfDataTypeCollectionProvider;
            if (aggregatorElement != null)
            {
                // caches data type symbols to find them quicker.

                if (_dataTypeSymbols.ContainsKey(dataTypeName))
                {
                    // Returns the instance cached on the first hit, even if the collection has
                    // changed since.
                    return (IAcfDataType)_dataTypeSymbols[dataTypeName];
                }

                // find the data type symbol and add into cache.
                IAcfDataType dataType = this.FirstOrDefault(sym => sym.Name == dataTypeName);
                if (dataType == null)
                {
                    return null;
                }

                // Entries are only added after a successful lookup, so misses are never cached and
                // are searched again each call. Nothing here evicts entries when types are removed
                // or renamed.
                _dataTypeSymbols.Add(dataTypeName, dataType);
                return dataType;
            }

            // gets if availabe
            return this.FirstOrDefault(sym => sym.Name == dataTypeName);
        }

        /// <summary>
        /// Finds the standard <see cref="IAcfDataType"/> of the specified.
        /// <see cref="AcfStandardDataType"/>.
        /// </summary>
        /// <param name="standardDataType">data type of the <see cref="IAcfDataType"/> to be found</param>
        /// <returns>
        /// the standard <see cref="IAcfDataType"/> of the specified <see cref="AcfStandardDataType"/>.
        /// <b>Null</b> as has not been found anyhow.
        /// </returns>
        public IAcfDataType FindStandardDataType(AcfStandardDataType standardDataType)
        {
            // Same caching rule as FindSymbol, keyed by the standard kind instead of the name.
            IAcfDataTypeCollectionProvider aggregatorElement = GetAggregator() as IAcfDataTypeCollectionProvider;
            if (aggregatorElement != null)
            {
                // caches data type symbols to find them quicker.

                if (_dataTypeStandards.ContainsKey(standardDataType))
                {
                    return (IAcfDataType)_dataTypeStandards[standardDataType];
                }

                // find the data type symbol and add into cache.
                IAcfDataType dataType = this.FirstOrDefault(dt => dt.StandardDataType == standardDataType);
                if (dataType == null)
                {
                    return null;
                }

                // The first type with this standard kind wins. If several share it, later ones are
                // never returned while this entry is cached.
                _dataTypeStandards.Add(standardDataType, dataType);
                return dataType;
            }

            // gets the first standard data type if availabe
            return this.FirstOrDefault(dt => dt.StandardDataType == standardDataType);
        }

        #endregion

        #region Overrides

        protected override Type GetItemsTypeCore()
        {
            return typeof (AcfSymbolicElement);
        }

        protected override void InsertItemCore(int index, IAcfDataType item)
        {
            // Skipping an owned item already present keeps re-insertion from duplicating it and
            // from firing the reference update.
            if (IsOwnedItem(item) && Contains(item))
                return;

            base.InsertItemCore(index, item);

            // Only foreign (not owned) types trigger the update. Elements holding a null type or
            // an Isa5UndefinedDataType get a chance to bind to the newly available type.
            if (!IsOwnedItem(item))
            {
                UpdateAddedDataTypeReferencesIfRequired(
                    dt => dt == null || dt is Isa5UndefinedDataType);
            }
        }

        protected override void RemoveItemCore(int index)
        {
            // Dependent bindings are cleared while the item is still in the collection and still
            // parented, so IsAggregatorOwnsItem can still recognise it.
            RemoveDependencies(this[index]);
            // NOTE: we cache the data type just in removing because if it has been cleared by removing dependencies.
            IAcfDataType removingDataType = this[index];

            base.RemoveItemCore(index);

            // Matches by reference and, as a fallback, any type flagged Deleting or already
            // disposed. RemoveDependencies may have disposed or marked other types, and those must
            // also be swept from referencing elements. An element with no type is not matched.
            UpdateRemovedDataTypeReferencesIfRequired(
                dt =>
                    ReferenceEquals(dt, removingDataType)
                    || (dt != null && (dt.Status & AcfElementStatus.Deleted) == AcfElementStatus.Deleted)
                    || (dt is AcfDisposableObject && ((AcfDisposableObject) dt).IsDisposed));
        }

        protected override void ClearItemsCore()
        {
            // first we need to update "for all elements"

            foreach (IAcfDataType item in this)
            {
                // Every item's dependencies are cleared before anything is removed. A later item
                // may still reference an earlier one, so the order is all first, then clear.
                RemoveDependencies(item);
            }

            // Snapshot taken before the base clear empties the collection. Without it, there would
            // be nothing left to update references against.
            var removedDataTypes = new Stack<IAcfDataType>(this);

            base.ClearItemsCore();

            // References are updated one removed type at a time, and each pass matches by
            // reference only. With an empty collection the stack is empty and no provider is
            // visited.
            UpdateRemovedDataTypeReferencesIfRequired(removedDataTypes);
        }

        /// <summary>
        /// Called when <see cref="RemoveItemCore"/> method or  <see cref="ClearItemsCore"/> is called to.
        /// remove dependencies.
        /// </summary>
        /// <param name="element"></param>
        protected void RemoveDependencies(IAcfDataType element)
        {
            if (IsAggregatorOwnsItem(element))
            {
                // Covering Tickets982 PE-Scrutinizer issue to Clear a List, if "removingDataType" is a Structure.
                foreach (var elementDependent in element.GetCollections())
                {
                    elementDependent.BindingList.Clear();
                }
            }
        }

        /// <summary>
        /// Updates references in the dependent ZalveLia elements when a datatype is added.
        /// </summary>
        /// <param name="predicate">a predicate as if is required to update</param>
        private void UpdateAddedDataTypeReferencesIfRequired(Predicate<IAcfDataType> predicate)
        {
            IIsa5TypedElementCollectionProvider aggregatorElement = Aggregator as IIsa5TypedElementCollectionProvider;
            if (aggregatorElement == null)
                return;

            // Despite the method name, this is the shared helper. The predicate alone decides
            // which references get updated.
            UpdateRemovedDataTypeReferences(aggregatorElement, predicate);
        }

        /// <summary>
        /// Updates references in the dependent ZalveLia elements when a datatype is removed individually ().
        /// </summary>
        /// <param name="removedDataTypes">removed data types as a cache until it should be updated</param>
        private void UpdateRemovedDataTypeReferencesIfRequired(Stack<IAcfDataType> removedDataTypes)
        {
            // Providers are gathered once and reused for every popped type. Each provider is
            // therefore visited once per removed type.
            List<IIsa5TypedElementCollectionProvider> typedProviders = GetTypedElementCollectionProviders();

            while (removedDataTypes.Any())
            {
                IAcfDataType removedDataType = removedDataTypes.Pop();

                typedProviders.ForEach(
                    typedElementCollectionProvider =>
                        UpdateRemovedDataTypeReferences(
                            typedElementCollectionProvider, dt => ReferenceEquals(dt, removedDataType)));
            }
        }

        /// <summary>
        /// Updates references in the dependent ZalveLia elements when a datatype is removed individually ().
        /// </summary>
        /// <param name="predicate">a predicate as if is required to update</param>
        private void UpdateRemovedDataTypeReferencesIfRequired(Predicate<IAcfDataType> predicate)
        {
            List<IIsa5TypedElementCollectionProvider> typedProviders = GetTypedElementCollectionProviders();
            typedProviders.ForEach(
                typedElementCollectionProvider =>
                    UpdateRemovedDataTypeReferences(
                        typedElementCollectionProvider, predicate));
        }

        /// <summary>
        /// Retrieves the <see cref="IIsa5TypedElementCollectionProvider"/>s.
        /// </summary>
        /// <returns>a <see cref="List{T}"/> of <see cref="IIsa5TypedElementCollectionProvider"/>s</returns>
        private List<IIsa5TypedElementCollectionProvider> GetTypedElementCollectionProviders()
        {
            List<IIsa5TypedElementCollectionProvider> typedProviders =
                new List<IIsa5TypedElementCollectionProvider>();

            // The aggregator itself, if it holds typed elements, is always updated first.
            if (Aggregator is IIsa5TypedElementCollectionProvider)
                typedProviders.Add(Aggregator as IIsa5TypedElementCollectionProvider);

            // NOTE:: we need to get also the pous and resource when the library is a dependency.
            if (Aggregator is IAcfElement)
            {
                IAcfElement acfAggregator = (IAcfElement) Aggregator;
                IAcfLibraryReferenceInfoProvider aggregatorLibInfo =
                    acfAggregator.GetThreadElements<Isa5Library>().OfType<IAcfLibraryReferenceInfoProvider>().
                        FirstOrDefault();
                // Only a dependency library reaches into the resources and POUs of the libraries
                // that own it. Those can hold typed elements that use these data types.
                if (aggregatorLibInfo != null && aggregatorLibInfo.IsDependencyLibrary)
                {
                    // Check each configuration's collection of Resources for Typed Element's.
                    IAcfCollection<IAcfLibrary> libCollection = aggregatorLibInfo.LibraryOwners;
                    foreach (IAcfLibrary acfLibraryItem in libCollection)
                    {
                        // Owners that don't provide configurations contribute nothing and are
                        // skipped.
                        var tmpConfiguration = acfLibraryItem as IAcfConfigurationCollectionProvider;
                        if (tmpConfiguration == null)
                            continue;

                        // Get the Resources contained within the configuration
                        IEnumerable<IAcfResourceCollectionProvider> tmpResourceCollection =
                            tmpConfiguration.Configurations.OfType<IAcfResourceCollectionProvider>();
                        IEnumerable<IAcfResource> tmpResource =
                            tmpResourceCollection.SelectMany(
                                item => item.Resources);

                        var typedElementProviders =
                            tmpResource.OfType<IIsa5TypedElementCollectionProvider>();
                        if (typedElementProviders.Any())
                            typedProviders.AddRange(typedElementProviders);

                        var pouCollectionProviders = tmpResource.OfType<IAcfPouCollectionProvider>();
                        if (pouCollectionProviders.Any())
                        {
                            var pouTypedElementCollectionProviders =
                                pouCollectionProviders.SelectMany(
                                    pouProvider => pouProvider.Pous.OfType<IIsa5TypedElementCollectionProvider>());
                            if (pouTypedElementCollectionProviders.Any())
                                typedProviders.AddRange(pouTypedElementCollectionProviders);
                        }
                    }
                }
            }

            return typedProviders;
        }

        /// <summary>
        /// Updates references in the dependent ZalveLia elements when a datatype is removed from this collection.
        /// </summary>
        /// <param name="typedElementCollectionProvider">dependent <see cref="IIsa5TypedElementCollectionProvider"/></param>
        /// <param name="predicate">
        /// a predicate as if is required to update.
        /// the reference to the element using of which the data type is removed should be updated.
        /// </param>
        private static void UpdateRemovedDataTypeReferences(
            IIsa5TypedElementCollectionProvider typedElementCollectionProvider, Predicate<IAcfDataType> predicate)
        {
            typedElementCollectionProvider.UpdateDataTypeReferences(
                (dt) =>
                    {
                        return predicate(dt);
                    });
        }

        /// <summary>
        /// Check whether the <paramref name="item"/> is owned by this collection.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected bool IsOwnedItem(IAcfElement item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // Ownership means the item's parent is this collection's aggregator. A null item
            // throws ArgumentNullException.
            return ReferenceEquals(item.Parent, GetAggregator());
        }

        protected override void SetDefaultItemNameIfRequired(IAcfDataType item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                // NOTE:: we create a name for the new data type because all of a data type should have a name.
                string emptyDataTypeKeyworkd = item.StandardDataType == AcfStandardDataType.Structure
                                                   ? ObviFen.Globalization.Control.NewStructureIdentifier
                                                   : ObviFen.Globalization.Control.NewArrayIdentifier;
                // The named group captures the trailing digits after the keyword, so
                // MakeUniqueName can pick an unused number, for example a keyword followed by 3.
                const string digitRegularExpressionFormat = "(?<number>\\d+)";
                string pattern = string.Concat(emptyDataTypeKeyworkd, digitRegularExpressionFormat);
                item.Name = Isa5SymbolicElement.MakeUniqueName(this, emptyDataTypeKeyworkd, pattern);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // NOTE: we need to update references only lying library is in deleting. (see Tickets7818 and PE).
                bool isLibraryDeleting = Aggregator is IAcfElement && ((IAcfElement)Aggregator).Root is Isa5Library
                                             ? ((Isa5Library)((IAcfElement)Aggregator).Root).IsDeleting
                                             : false;

                if (isLibraryDeleting)
                {
                    // See "Test:: Should remove <data-type>", when this container is disposed. 
                    UpdateRemovedDataTypeReferencesIfRequired(new Stack<IAcfDataType>(this));
                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}

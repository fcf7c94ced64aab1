using ZalveLia.ObviFen.Control.Iec61131;
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using System.Collections;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen
{
    /// <summary>
    /// Represents the ObviFen/61499 symbolic element table.
    /// </summary>
    public class Isa5ApplicationSymbolicElementTable : AcfSymbolicElementTable
    {
        #region constructors
        /// <summary>
        /// Initialized a new instance of an <see cref="Isa5ApplicationSymbolicElementTable"/>
        /// </summary>
        /// <param name="scope">The scope of this symbolic elements table.</param>
        public Isa5ApplicationSymbolicElementTable(IAcfElement scope)
            : base(scope)
        {
        }
        #endregion

        /// <summary>
        /// Builds the name lookup from global variables and the program units of every resource and
        /// target; dependency symbols are not included here, unlike the source collections.
        /// </summary>
        protected override ILookup<string, IAcfSymbolicElement> GetSymbolicElements()
        {
            if (this.Scope == null)
            {
                throw new ArgumentException("Scope must cannot be null");
            }

            // The scope itself need not be the library; the first library found among its thread
            // elements is used.
            Isa5Library scope = this.Scope.GetThreadElements<Isa5Library>().FirstOrDefault();

            if (scope == null)
            {
                throw new ArgumentException("cope must be of type Isa5Library for 61499 applications");
            }

            IEnumerable<IAcfCollection> threadSymbolicElementsCollections = GetThreadSymbolicElementsCollections(scope);

            // Only collection items that are symbolic elements are kept; other items in the same
            // collection are dropped silently.
            IEnumerable<IAcfSymbolicElement> symbolicElements = threadSymbolicElementsCollections.SelectMany(
                collection => collection.BindingList.OfType<IAcfSymbolicElement>());

            IEnumerable<IAcfCollection<IAcfPou>> allPousCollections = GetAllTargetsAndResourcesPouCollectionsInLibrary(scope);

            IEnumerable<IAcfPou> pousVariables = allPousCollections.SelectMany(
                collection => ((IAcfCollection)collection).BindingList.OfType<IAcfPou>());

            // Variables come first and program units follow, so within one name group their
            // relative order follows this sequence.
            symbolicElements = symbolicElements.Concat(pousVariables);

            // Distinct removes an element reached through more than one collection, so a name maps
            // to it once. Names differing only in case, such as "Motor" and "MOTOR", fall into the
            // same group, and null names are grouped under the empty string rather than failing.
            ILookup<string, IAcfSymbolicElement> symbolicElementsTable = symbolicElements.Distinct().ToLookup(
                symbolicElement => symbolicElement.Name ?? string.Empty, 
                StringComparer.InvariantCultureIgnoreCase);

            return symbolicElementsTable;
        }

        protected override IEnumerable<IAcfCollection> GetSymbolicElementSourceCollections()
        {
            if (this.Scope == null)
            {
                throw new ArgumentException("Scope must cannot be null");
            }

            Isa5Library scope = this.Scope.GetThreadElements<Isa5Library>().FirstOrDefault();

            if (scope == null)
            {
                throw new ArgumentException("Scope must be of type Isa5Library for 61499 applications");
            }

            // Get global variables.
            IEnumerable<IAcfCollection> collections = GetThreadSymbolicElementsCollections(scope);

            // Get all the targets and resource POUs.
            IEnumerable<IAcfCollection<IAcfPou>> pousCollections = GetAllTargetsAndResourcesPouCollectionsInLibrary(scope);

            // Get all the Dependencies symbol.
            IEnumerable<IAcfCollection> dependenciesCollections = GetAllDependenciesSymbolSollectionsInLibrary(scope);

            // Unlike the lookup above, this also includes dependency symbol collections, so
            // sources can hold collections whose names are not in the table.
            return collections.Concat(pousCollections).Concat(dependenciesCollections);
        }

        /// <summary>
        /// Gets the list of the unsupported symbols.
        /// </summary>
        /// <returns>Returns the list of the unsupported symbols</returns>
        protected override IEnumerable<IAcfSymbolicElement> GetListOfUnsupportedSymbols()
        {
            List<IAcfSymbolicElement> lstUnsupportedElements = new List<IAcfSymbolicElement>();

            // When the scope is a function block, the block itself is reported as unsupported; any
            // other scope yields an empty list, never null.
            IIsa5FunctionBlock functionBlock = this.Scope as IIsa5FunctionBlock;
            if (functionBlock != null)
            {
                lstUnsupportedElements.Add((IAcfSymbolicElement)functionBlock);
            }

            return lstUnsupportedElements;
        }

        /// <summary>
        /// Gets a collection of every <see cref="IAcfElement"/>s in the <paramref name="scope"/> that contain 
        /// collections of <see cref="IAcfSymbolicElement"/>s.
        /// </summary>
        /// <param name="scope">The thread <see cref="IAcfElement"/> in which the elements will be searched.</param>
        /// <returns>A collection of every <see cref="IAcfElement"/>s in the <paramref name="scope"/> that contain 
        /// collections of <see cref="IAcfSymbolicElement"/>s.</returns>
        private static IEnumerable<IAcfCollection> GetThreadSymbolicElementsCollections(IAcfElement scope)
        {
            // Every element in the thread contributes all of its collections, not only those of
            // variable containers.
            IEnumerable<IAcfElement> threadElements = scope.GetThreadElements<IAcfElement>();
            IEnumerable<IAcfCollection> collections = threadElements.SelectMany(element => element.GetCollections());

            return collections;
        }

        /// <summary>
        /// Gets all the <see cref="IAcfCollection<Pou>"/>s for all the Resources in the 
        /// <paramref name="library"/>.
        /// </summary>
        /// <param name="library">The <see cref="Isa5Library"/> in which the targets will be
        /// searched.</param>
        /// <returns>All the <see cref="IAcfCollection<Pou>"/>s for all the Resources in the 
        /// <paramref name="library"/></returns>
        private static IEnumerable<IAcfCollection<IAcfPou>> GetAllResourcesPouCollectionsInLibrary(Isa5Library library)
        {
            // Resources that do not provide program units are skipped by the type filter instead
            // of raising an error.
            IEnumerable<IAcfCollection<IAcfPou>> pousCollections = library.Configurations.SelectMany(
                    configuration => configuration.Resources).
                    OfType<IAcfPouCollectionProvider>().
                    Select(pouCollectionProvider => pouCollectionProvider.Pous);

            return pousCollections;
        }

        /// <summary>
        /// Gets all the <see cref="IAcfCollection<Pou>"/>s for all the Targets in the <paramref name="library"/>.
        /// </summary>
        /// <param name="library">The <see cref="Isa5Library"/> in which the targets will be
        /// searched.</param>
        /// <returns>All the <see cref="IAcfCollection<Pou>"/>s for all the Targets in the <paramref name="library"/></returns>
        private static IEnumerable<IAcfCollection<IAcfPou>> GetAllTargetsPousCollectionsInLibrary(Isa5Library library)
        {
            // The target's program units are reached through the device node's Info object, so a
            // configuration whose Info provides no units adds nothing. A configuration that is not
            // a device node fails the cast.
            IEnumerable<IAcfCollection<IAcfPou>> pousCollections = library.Configurations.
                OfType<IIsa5Configuration>().
                Select(isa5Configuration => ((IAcfDeviceNode)isa5Configuration).Info).
                OfType<IAcfPouCollectionProvider>().
                Select(pouCollectionProvider => pouCollectionProvider.Pous);

            return pousCollections;
        }

        /// <summary>
        /// Gets the <see cref="IAcfCollection<Pou>"/>s for all the resources and targets in the 
        /// <paramref name="library"/>.
        /// </summary>
        /// <param name="library">The <see cref="Isa5Library"/> in which the targets will be
        /// searched.</param>
        /// <returns>The <see cref="IAcfCollection<Pou>"/>s for all the Targets in the <paramref name="library"/></returns>
        private static IEnumerable<IAcfCollection<IAcfPou>> GetAllTargetsAndResourcesPouCollectionsInLibrary(Isa5Library library)
        {
            // Resource collections come before target collections in the result.
            IEnumerable<IAcfCollection<IAcfPou>> pousCollections = GetAllResourcesPouCollectionsInLibrary(library);
            IEnumerable<IAcfCollection<IAcfPou>> targetResourcesPousCollections = GetAllTargetsPousCollectionsInLibrary(library);

            pousCollections = pousCollections.Concat(targetResourcesPousCollections);

            return pousCollections;
        }

        /// <summary>
        /// Gets the <see cref="IAcfCollection"/>s for all the Dependencies in the <paramref name="library"/>.
        /// </summary>
        /// <param name="library">
        /// The <see cref="Isa5Library"/> in which the targets will be
        /// searched.
        /// </param>
        /// <returns>
        /// The <see cref="IAcfCollection"/>s for all the Targets in the <paramref name="library"/>
        /// </returns>
        private static IEnumerable<IAcfCollection> GetAllDependenciesSymbolSollectionsInLibrary(Isa5Library library)
        {
            // Only thread elements that expose dependency symbol collections contribute, and each
            // may supply several collections.
            IEnumerable<IAcfCollection> dependenciesCollections = ((AcfElement)library)
                .GetThreadElements<IAcfElement>()
                .OfType<IDependenciesSymbolicElementCollectionsProvider>()
                .SelectMany(element => element.GetDependenciesSymbolicElementCollections());

            return dependenciesCollections;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Aam.Util
{
    /// <summary>
    /// Query helpers over a library; results are lazy LINQ sequences unless a method builds a list,
    /// so re-enumerating re-walks the library.
    /// </summary>
    public static class Selectors
    {
        /// <summary>
        /// Returns a collection of all resources in the library. Resources are any targets not in the library root.
        /// </summary>
        /// <param name="library">A library that implements the configurations function.</param>
        /// <returns>A collection of every resource in the library.</returns>
        public static IEnumerable<IAcfResource> SelectAllResourcesInLibrary(IAcf61131Library library)
        {
            return library.Configurations.SelectMany(configuration => configuration.Resources);
        }

        /// <summary>
        /// Returns a recursive list of POUs. POU implementing IAcfPouCollectionProvider interface can contain nested POUs. The returned
        /// list is a flat list of all top level POUs and any nested POUs.
        /// </summary>
        /// <param name="provider">An IAcfPouCollectionProvider that implements the pous function.</param>
        public static IEnumerable<IAcfPou> SelectPous(this IAcfPouCollectionProvider provider)
        {
            // Each POU comes before its own nested POUs (depth-first, pre-order); recursion depth
            // follows the nesting depth.
            return provider.Pous.SelectMany(
                pou => Enumerable.Repeat(pou, 1).Concat(pou is IAcfPouCollectionProvider ? SelectPous((IAcfPouCollectionProvider)pou) : Enumerable.Empty<IAcfPou>()));
        }

        /// <summary>
        /// Returns a recursive list of all POUs in all resources of the library.
        /// </summary>
        /// <param name="library">The source library.</param>
        /// <returns>A flat list of all POUs in the resources.</returns>
        public static IEnumerable<IAcfPou> SelectAllResourcesPousInLibrary(IAcf61131Library library)
        {
            // Every resource is cast to IAcfPouCollectionProvider, so a resource that does not
            // implement it throws InvalidCastException when enumerated.
            return from resource in SelectAllResourcesInLibrary(library)
                   from pou in SelectPous((IAcfPouCollectionProvider)resource)
                   select pou;
        }

        /// <summary>
        /// Returns the POU list of the current target.
        /// </summary>
        /// <param name="source">The source element.</param>
        /// <returns>A POU list of the current target.</returns>
        public static IEnumerable<IAcfPou> SelectCurrentTargetPous(this IAcfElement source)
        {
            // Only the first IIsa5Configuration thread element is used; none found yields an empty
            // sequence rather than null.
            IIsa5Configuration thread = source.GetThreadElements<IIsa5Configuration>().FirstOrDefault();
            if (thread == null)
                return Enumerable.Empty<IAcfPou>();
            // Only the direct POUs of the target are returned, not nested ones.
            IAcfPouCollectionProvider provider = thread.Info as IAcfPouCollectionProvider;
            if (provider == null)
                return Enumerable.Empty<IAcfPou>();
            return provider.Pous;
        }

        /// <summary>
        /// Configurations are cast to IIsa5Configuration and Info to IAcfPouCollectionProvider;
        /// either cast throws on enumeration if it does not hold. Only top-level POUs are included.
        /// </summary>
        public static IEnumerable<IAcfPou> SelectAllTargetsPousInLibrary(IAcf61131Library library)
        {
            return from configuration in library.Configurations.Cast<IIsa5Configuration>()
                   from pou in ((IAcfPouCollectionProvider)configuration.Info).Pous
                   select pou;
        }

        /// <summary>
        /// Target POUs come first, then resource POUs; nothing is deduplicated.
        /// </summary>
        public static IEnumerable<IAcfPou> SelectAllTargetsAndResourcesPousInProject(this IAcf61131Library library)
        {
            return SelectAllTargetsPousInLibrary(library).Concat(SelectAllResourcesPousInLibrary(library));
        }

        /// <summary>
        /// Resource variables come first, then program variables in POU order. The list is built
        /// eagerly, so the resource is walked once per call.
        /// </summary>
        public static IEnumerable<IAcfTaggedPart> SelectAllTaggedPartsUnderResource(IIsa5Resource resource)
        {
            List<IAcfTaggedPart> items = new List<IAcfTaggedPart>();
            items.AddRange(Converters.GetTaggedParts(resource.Variables));

            IEnumerable<IAcfProgram> itemRefs = SelectPous(resource).OfType<IAcfProgram>();
            items.AddRange(from program in itemRefs
                           from taggedPart in Converters.GetTaggedParts(program.Variables)
                           select taggedPart);
            return items;
        }

        public static IEnumerable<IAcfTaggedPart> SelectTaggedPartsUnderResourceFiltered(IIsa5Resource resource, IAcfTag filter)
        {
            // Matching uses the tag references' Contains, so equality is whatever that collection
            // defines; a filter absent from all parts yields an empty result.
            return from taggedPart in SelectAllTaggedPartsUnderResource(resource)
                   where taggedPart.TagReferences.Contains(filter)
                   select taggedPart;
        }
    }
}

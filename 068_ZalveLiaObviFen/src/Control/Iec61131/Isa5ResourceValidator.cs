/*
 * Checks that a resource's name is not already used by another live resource under the same
 * parent. It uses the same scheme as the configuration check: ignore case, skip deleted entries,
 * exclude the source by reference. It adds at most one "Name" result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public class Isa5ResourceValidator : Isa5SymbolicElementValidator
    {
        protected override void ValidateDuplicatedName(
            string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            // A context without a resource collection gives no siblings to compare, so the check
            // adds nothing.
            var resourceCollectionProvider = context as IAcfResourceCollectionProvider;
            if (resourceCollectionProvider == null)
                return;

            // Deleted resources are skipped, so a resource that is marked Deleted never blocks
            // reuse of its name.
            bool duplicateNameFound = resourceCollectionProvider.Resources
                .Where(resource =>
                    (resource.Status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted &&
                    resource.Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase) &&
                    !ReferenceEquals(resource, source)).Any();
            if (!duplicateNameFound)
                return;

            var result = new Isa5ValidationResult(source, Validation.ResourceNameUnique, false, "Name");
            results.Add(result);
        }

        /// <summary>
        /// Returns every resource other than the source whose name matches ignoring case, cast to
        /// IAcfSymbolicElement. Unlike the check above, it does not skip deleted resources.
        /// </summary>
        private static IEnumerable<IAcfSymbolicElement> GetDuplicateResources(
            string sourceName, IAcfNotifyChange source, IEnumerable<IAcfResource> collection)
        {
            return collection
                .Where(symbol => !ReferenceEquals(symbol, source) && symbol.Name.Equals(sourceName, StringComparison.OrdinalIgnoreCase))
                .Select(symbol => (IAcfSymbolicElement)symbol);
        }
    }
}

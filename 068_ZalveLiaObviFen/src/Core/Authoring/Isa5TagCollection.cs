/*
 * Holds the tags of an element and gates additions and removals with the add-tag and remove-tag
 * features. Each inserted item is validated, and a tag without a name is rejected. Removing a tag
 * first strips references to it from tagged parts under the owning resource, then removes the
 * entry. When the remove-tag feature is demanded for this collection, the query-edit dependent
 * parts of the affected tags are gathered and deduplicated. A password check and a query edit on
 * the aggregator element then run over those parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Aam;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Core.Authoring
{
    /// <summary>
    /// This class defines a ObviFen Tag collection.
    /// </summary>
    public class Isa5TagCollection : AcfCollection<IAcfTag>
    {

        public Isa5TagCollection(IEnumerable<IAcfTag> enumeration)
            : base(AcfAuthoringFeatures.AddTag, AcfAuthoringFeatures.RemoveTag, enumeration)
        {
            // Turns on item validation in the base collection, which this class extends in
            // ValidateItemInsertionCore.
            base.PerformItemValidation = true;
        }

        protected override void RemoveItemCore(int index)
        {
            // The item is read before the base removal, while the index still points to it.
            var item = this[index];
            if (item != null)
            {
                // A null entry skips dependency cleanup but is still removed.
                this.RemoveDependencies(item);
            }

            base.RemoveItemCore(index);
        }

        private void RemoveDependencies(IAcfTag item)
        {
            // References are cleaned only when the aggregator is a resource; for any other
            // aggregator the tag is removed without touching tagged parts.
            var resource = Aggregator as IIsa5Resource;
            if (resource != null)
            {
                var taggedParts = ZalveLia.ObviFen.Aam.Util.Selectors.SelectTaggedPartsUnderResourceFiltered(resource, item);
                foreach (var taggedPart in taggedParts)
                {
                    taggedPart.TagReferences.Remove(item);
                }
            }
        }

        protected override ICollection<IAcfValidationResult> ValidateItemInsertionCore(int index, IAcfTag item)
        {
            var result = new AcfValidationResultCollection();

            // Never allow adding a Tag without name.
            if (item.Name == null)
            {
                // Only a null name is rejected here; an empty string passes this check.
                var vr = new Isa5ValidationResult(item, Validation.NullNameIsNotAllowedInCollection,
                                                  false, "Name");
                result.Add(vr);
            }


            // Base validation results are appended after the name check, so a null-name result
            // comes first.
            result.AddRange(base.ValidateItemInsertionCore(index, item));

            return result;
        }

        protected override void DemandFeature(string callerMethodName, Guid feature, IAcfFeatureArgs args)
        {
            var element = Aggregator as IAcfElement;
            if (element != null && feature == AcfAuthoringFeatures.RemoveTag)
            {
                // The feature arguments must name this very collection; arguments for any other
                // collection raise ArgumentException.
                var carg = args as IAcfCollectionFeatureArgs;
                if (carg != null && ReferenceEquals(carg.Collection, this))
                {
                    var elemArg = args as IAcfElementListFeatureArg;
                    var elements = elemArg.Elements.OfType<IAcfTag>().ToList();
                    // An empty element list means the whole collection. For example, no tags given
                    // with three stored tags gathers the dependencies of all three.
                    if (!elements.Any()) elements.AddRange(Items);

                    var dependencyList = new List<IAcfQueryEditPart>();
                    foreach (var item in elements.Where(tag => tag != null))
                    {
                        dependencyList.AddRange(item.GetQueryEditDependentParts());
                    }

                    // Ensure removing unique part
                    var actualDepList = dependencyList.Distinct().ToList();
                    // After deduplication, a part shared by several tags is checked and edited
                    // only once. When there are no dependencies, both steps are skipped.
                    if (actualDepList.Any())
                    {
                        // The password check runs first; if it throws, the query edit is not
                        // performed.
                        Isa5Element.ValidatePasswordForModification(actualDepList);
                        Isa5Element.PerformQueryEdit(element, actualDepList);
                    }
                }
                else
                {
                    throw new ArgumentException("Invalid RemoveTag DemandFeature arguments.");
                }
            }
            else
            {
                // Other features, and any feature on an aggregator that is not an element, go to
                // the base demand.
                base.DemandFeature(callerMethodName, feature, args);
            }
        }

    }
}

/*
 * Extends variable-name validation for structure fields: after the inherited checks, the field's
 * name is compared with the other fields of the nearest field-collection scope, and a match adds a
 * FieldNameNotUnique error on Name.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5StructureFieldValidator : Isa5VariableValidator
    {
        protected override void ValidateDuplicatedName(string sourceName, Acf.IAcfSymbolicElement source, Acf.IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            base.ValidateDuplicatedName(sourceName, source, context, results);

            // The scope is the context itself when it provides fields, otherwise the first such
            // provider among its thread elements; with neither, only the base checks apply.
            IAcfFieldCollectionProvider scope = context as IAcfFieldCollectionProvider ?? context.GetThreadElements<IAcfFieldCollectionProvider>().FirstOrDefault();
            if (scope == null) return;

            // Deleted fields, fields with a null name and the source itself are skipped, and the
            // comparison ignores case, so "Speed" clashes with a live "SPEED".
            bool hasDuplicate = scope.Fields.Where(field => (field.Status & Acf.AcfElementStatus.Deleted) != Acf.AcfElementStatus.Deleted
                                                            && field.Name != null && field.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase)
                                                            && !ReferenceEquals(field, source))
                                            .Any();
            if (!hasDuplicate) return;

            var error = new Isa5ValidationResult(source, Validation.FieldNameNotUnique, false, "Name");
            results.Add(error);
        }
    }
}

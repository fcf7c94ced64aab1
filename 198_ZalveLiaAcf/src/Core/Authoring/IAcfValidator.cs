/*
 * Validates an element in three ways: returning results, returning results with a context element,
 * or adding them to a collection the caller supplies.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfValidator : System.ICloneable
    {
        ICollection<IAcfValidationResult> Validate(IAcfElement source);
        ICollection<IAcfValidationResult> Validate(IAcfElement source, IAcfElement context);

        void Validate(IAcfElement source, ICollection<IAcfValidationResult> validationResults);
    }
}

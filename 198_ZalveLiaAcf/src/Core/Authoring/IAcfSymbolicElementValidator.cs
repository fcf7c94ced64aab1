/*
 * Validates symbolic elements under a source name in three forms: returning results, returning
 * results for a context element, or appending them to a collection the caller supplies.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfSymbolicElementValidator : IAcfValidator, System.ICloneable
    {
        ICollection<IAcfValidationResult> Validate(string sourceName, IAcfSymbolicElement source);
        ICollection<IAcfValidationResult> Validate(string sourceName, IAcfSymbolicElement source, IAcfElement context);

        void Validate(string sourceName, IAcfSymbolicElement source, ICollection<IAcfValidationResult> validationResults);
    }
}

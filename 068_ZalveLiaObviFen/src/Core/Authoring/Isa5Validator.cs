/*
 * Adds to the platform validator a helper that turns the first invalid result, in enumeration
 * order, into an InvalidOperationException carrying that result's message; all-valid results throw
 * nothing.
 */
namespace ZalveLia.ObviFen.Core.Authoring
{

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ZalveLia.Acf.Core.Authoring;

    public abstract class Isa5Validator : AcfValidator
    {
        public static void ThrowInvalidOperationExceptionOnFirstInvalidResult(IEnumerable<IAcfValidationResult> results)
        {
            IAcfValidationResult validationResult = results.FirstOrDefault(result => !result.IsValid);
            if (validationResult != null)
            {
                throw new System.InvalidOperationException(validationResult.Message);
            }
        }
    }
}

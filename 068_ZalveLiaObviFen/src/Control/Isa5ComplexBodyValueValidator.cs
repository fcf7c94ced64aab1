namespace ZalveLia.ObviFen.Control
{
    using System.Collections.Generic;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.Core.Authoring;

    /// <summary>
    /// Represents the validator for Isa5 complex number body value
    /// </summary>
    public class Isa5ComplexBodyValueValidator : Isa5SimpleBodyValueValidator
    {
        /// <summary>
        /// Validates the given source
        /// </summary>
        /// 
        /// <param name="source">Isa5 element which is going to be validated</param>
        /// <param name="results">Validation results after execution</param>
        protected override void ValidateSourceCore(
            IAcfElement source,
            ICollection<IAcfValidationResult> results)
        {
            // The base call validates the element itself first; sub-values are then validated by
            // their own validators.
            base.ValidateSourceCore(source, results);

            Isa5ComplexBodyValue complexValue = source as Isa5ComplexBodyValue;
            if (complexValue == null)
            {
                return;
            }

            Isa5ComplexBodyValueValidator.ValidateSubValues(complexValue, results);
            // The first invalid result, which may come from base validation or from any sub-value,
            // is raised as an exception.
            ThrowInvalidOperationExceptionOnFirstInvalidResult(results);
        }

        /// <summary>
        /// Validates the sub values of the given complex value
        /// </summary>
        /// 
        /// <param name="complexValue">Complex value whose sub values has to be validated</param>
        /// <param name="results">Validation results after execution</param>
        private static void ValidateSubValues(
            IAcfValueCollectionProvider complexValue,
            ICollection<IAcfValidationResult> results)
        {
            foreach (IAcfValue value in complexValue.Values)
            {
                // Each sub-value uses its own validator, so nested complex values are validated
                // recursively.
                value.Validator.Validate(value, results);
            }
        }
    }
}

/*
 * Validates a variable field by running the validator of the variable it declares, so the field
 * reports that variable's results. A source that is not a VariableFieldModel, or that has no
 * declared variable, adds nothing.
 */
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using System.Collections.Generic;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    internal class VariableFieldValidator : AcfValidator
    {
        /// <summary>
        /// The variable's validator writes straight into the caller's results.
        /// </summary>
        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            var aggregate = source as VariableFieldModel;
            if (aggregate != null)
            {
                IAcfVariable declaredVariable = aggregate.GetDeclaredVariable();
                if (declaredVariable != null)
                {
                    ((IAcfVerifiablePart)declaredVariable).Validator.Validate(declaredVariable, results);
                }
            }
        }

        protected override void ValidateSourceCore(IAcfElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            var aggregate = source as VariableFieldModel;
            if (aggregate != null)
            {
                IAcfVariable declaredVariable = aggregate.GetDeclaredVariable();
                if (declaredVariable != null)
                {
                    // With a context, the validator returns its own collection, which may be null.
                    // Its entries are copied into the caller's results in order.
                    ICollection<IAcfValidationResult> innerResults = ((IAcfVerifiablePart)declaredVariable).Validator.Validate(declaredVariable, context);
                    if (innerResults != null)
                    {
                        foreach (var result in innerResults)
                        {
                            results.Add(result);
                        }
                    }
                }
            }
        }
    }
}

/*
 * Validates function POUs. Argument elements go to the shared argument validator and skip every
 * other check. All other elements get the inherited POU checks, then a rule that a function
 * declares exactly one output variable.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public class Isa5FunctionValidator : Isa5PouValidator
    {
        /// <summary>
        /// Arguments are handled on their own and return early. Any other source is assumed to be
        /// an Isa5Function, because of the cast after the base checks.
        /// </summary>
        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            var argument = source as IAcfArgument;
            if (argument != null)
            {
                ArgumentValidator.Validate(source, results);

                return;
            }

            base.ValidateSourceCore(source, results);

            var function = (Isa5Function)source;

            // This runs after the base name checks, so a function can report both a duplicate name
            // and an output-count error in one pass.
            ValidateOutputParameter(function, results);
        }

        public void ValidateOutputParameter(Isa5Function function, ICollection<IAcfValidationResult> results)
        {
            // A function whose variables are not yet initialized is skipped, so no output-count
            // error is reported before its variables exist.
            if (!function.IsVariablesInitialized())
            {
                return;
            }

            var errorMessage = Validation.OutputParameterIsMissing;
            var outputsCount = function.Variables.Count(parameter => parameter.Kind == AcfVariableKind.Output);

            // With two or more outputs, the "one output allowed" message is reported instead of
            // the "missing" one. Both messages are attached to the "Variables" property.
            if (outputsCount == 1)
            {
                return;
            }

            if (outputsCount == 0)
            {
                results.Add(new Isa5ValidationResult(function, errorMessage, false, "Variables"));
                return;
            }

            results.Add(new Isa5ValidationResult(function, Validation.OneOutputParameterAllowed, false, "Variables"));
        }
    }
}

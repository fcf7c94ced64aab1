/*
 * Reports a "Variable is missing" error when an exported binding variable no longer resolves to a
 * real variable through GetRealVariable.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using System.Collections.Generic;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5ExportedBindingVariableValidator : Isa5Validator
    {
        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            var variable = source as Isa5ExportedBindingVariable;
            ValidateVarible(variable, results);
        }

        private void ValidateVarible(Isa5ExportedBindingVariable bindingVariable,
                                     ICollection<IAcfValidationResult> results)
        {
            // Only the resolution is checked. The variable's name and its group are not looked at
            // here.
            if (bindingVariable.GetRealVariable() == null)
            {
                results.Add(new Isa5ValidationResult(bindingVariable, VariableMissing, false));
            }
        }

        private static string VariableMissing
        {
            get { return "Variable is missing"; }
        }

        private static string ImportedGroupMissing
        {
            get { return "Imported group is missing"; }
        }
    }
}

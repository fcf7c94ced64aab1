/*
 * Validates an imported binding variable in two independent steps, in this order. First, the
 * variable itself must resolve to a real variable. Second, its parent imported group must point to
 * an exported group, and that group must contain an exported variable with a matching symbol. Each
 * failed step adds its own fixed-text error.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using System.Collections.Generic;

namespace ZalveLia.ObviFen.Control
{
    internal class Isa5ImportedBindingVariableValidator : Isa5Validator
    {
        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            var variable = source as Isa5ImportedBindingVariable;
            ValidateVarible(variable, results);
            // Runs even when the first check failed, so one variable can collect both a "Variable
            // is missing" error and an exported-binding error.
            ValidateExportedBinding(variable, results);
        }

        private void ValidateExportedBinding(Isa5ImportedBindingVariable bindingVariable,
                                             ICollection<IAcfValidationResult> results)
        {
            // The exported group is reached through the variable's parent, so this expects the
            // variable to sit inside an Isa5ImportedBindingGroup.
            var parentGroup = bindingVariable.Parent as Isa5ImportedBindingGroup;
            var exportedGroup = parentGroup.ExportedGroup;
            if (exportedGroup == null)
            {
                results.Add(new Isa5ValidationResult(bindingVariable, ExportedGroupMissing, false));
                // With no exported group there is nothing to match against, so the per-variable
                // lookup is skipped.
                return;
            }

            var exists = false;
            foreach (Isa5ExportedBindingVariable exportedVariable in exportedGroup.BindingVariables)
            {
                // The match ignores case. For example, a SourceSymbol of "Level1" matches an
                // exported SymbolScopeName of "LEVEL1". The loop stops at the first hit.
                if (string.Compare(bindingVariable.SourceSymbol, exportedVariable.SymbolScopeName, System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    exists = true;
                    break;
                }
            }

            if (!exists)
            {
                results.Add(new Isa5ValidationResult(bindingVariable, ExportedVariableMissing, false));
            }
        }

        private void ValidateVarible(Isa5ImportedBindingVariable bindingVariable,
                                     ICollection<IAcfValidationResult> results)
        {
            if (bindingVariable.GetRealVariable() == null)
            {
                results.Add(new Isa5ValidationResult(bindingVariable, VariableMissing, false));
            }
        }

        private static string VariableMissing
        {
            get { return "Variable is missing"; }
        }

        private static string ExportedGroupMissing
        {
            get { return "Exported group is missing"; }
        }

        private static string ExportedVariableMissing
        {
            get { return "Exported variable is missing"; }
        }
    }
}

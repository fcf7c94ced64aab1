/*
 * Validates variable names. The uniqueness pass finds the nearest variable-collection scope and
 * then checks the name, in order, against the owning POU and the POUs visible from it, against the
 * POUs of a POU collection, and against the scope's other variables. When the source has a
 * non-empty alias, that alias is also checked against variable names and aliases. The
 * symbolic-source pass adds a length limit taken from the target's MaxVariableNameLength custom
 * field, with 128 as the default. Every problem is appended to the shared results collection as an
 * Isa5ValidationResult on Name or Alias.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5VariableValidator : Isa5SymbolicElementValidator
    {
        /// <summary>
        /// Name of the target custom field whose unsigned-integer value overrides
        /// defaultMaxNameLength.
        /// </summary>
        private const string customFieldMaxNameLength = "MaxVariableNameLength";
        private const uint defaultMaxNameLength = 128;

        protected override void ValidateDuplicatedName(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            IAcfVariableCollectionProvider scope = context as IAcfVariableCollectionProvider ?? context.GetThreadElements<IAcfVariableCollectionProvider>().FirstOrDefault();
            // Without a scope no uniqueness check runs at all, and this includes the alias check.
            if (scope == null) return;

            // The cast requires every source validated here to implement IAcfVariable.
            IAcfVariable variable = (IAcfVariable)source;

            // The two casts choose different overloads: an IAcfPouDefinition scope gets the
            // owner-name check, and an IAcfPouCollectionProvider scope gets the collection-wide
            // check; a cast that yields null makes that overload return at once.
            ValidatePouDuplicatedName(scope as IAcfPouDefinition, sourceName, variable, results);
            ValidatePouDuplicatedName(scope as IAcfPouCollectionProvider, sourceName, variable, results);
            ValidateVariableDuplicatedName(scope, sourceName, source, results);

            IAcfAlias sourceAlias = source as IAcfAlias;
            // if the source has an alias and it is not empty, we also need to verify
            // that there is no other variable with the same alias 
            if (sourceAlias != null && !String.IsNullOrEmpty(sourceAlias.Alias))
                ValidateVariableDuplicatedAlias(scope, sourceAlias.Alias, source, results);
        }

        protected override void ValidateSymbolicSource(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            base.ValidateSymbolicSource(sourceName, source, context, results);

            this.ValidateNameLength(sourceName, source, context, results);
        }

        private void ValidateNameLength(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            // Without a context, or without a target among its thread elements, no length check
            // happens.
            IIsa5Target target = context == null ? null : context.GetThreadElements<IIsa5Target>().FirstOrDefault();
            if (target != null)
            {
                uint maxLength = defaultMaxNameLength;
                IIsa5TargetCustomField customField = target.CustomFields.FirstOrDefault(field => field.Name == customFieldMaxNameLength);
                // TryParse leaves maxLength at 0 when it fails, so the default is restored; for
                // example, a value "32" flags a 33-character name, while "abc", "-5" or a missing
                // field keep the limit at 128.
                if (customField != null && !uint.TryParse(customField.Value, out maxLength))
                    maxLength = defaultMaxNameLength;

                if (sourceName.Length > maxLength)
                {
                    Isa5ValidationResult error = new Isa5ValidationResult(source, String.Format(Validation.NameTooLong, maxLength.ToString()), false, "Name");
                    results.Add(error);
                }
            }
        }

        private static void ValidatePouDuplicatedName(IAcfPouCollectionProvider acfPouCollectionProvider, string sourceName, IAcfVariable source, ICollection<IAcfValidationResult> results)
        {
            if (acfPouCollectionProvider == null) return;

            // All POUs in the provider's symbol table are compared first, ignoring case; a match
            // adds DuplicatedPouName and ends the check.
            IAcfSymbolicElementTable symbolTable = acfPouCollectionProvider.CreateSymbolicElementTable();
            var pous = symbolTable.FindAll<IAcfPou>(null).ToList();
            if (pous.Any(p => p.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase)))
            {
                results.Add(new Isa5ValidationResult(source, Validation.DuplicatedPouName, false, "Name"));
                return;
            }
            // Otherwise each POU is cast to IAcfPouDefinition and checked as an owner; the loop
            // stops once results holds any invalid entry, including entries that were there before
            // this call.
            foreach (IAcfPou pou in acfPouCollectionProvider.Pous)
            {
                ValidatePouDuplicatedName((IAcfPouDefinition)pou, sourceName, source, results);
                if (results.Any(r => r.IsValid == false)) break;
            }
        }

        private static void ValidatePouDuplicatedName(IAcfPouDefinition ownerPouDefinition, string sourceName, IAcfVariable source, ICollection<IAcfValidationResult> results)
        {
            if (ownerPouDefinition == null) return;
            // A function-output variable of a function is exempt from both the owner-name check
            // and the nested-POU check.
            if (IsFunctionOutput(ownerPouDefinition, source)) return;

            // A match with the owner's own name is reported as DuplicatedOwnerPouName, separate
            // from a clash with a POU found in the owner's symbol table.
            if (ownerPouDefinition.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase))
            {
                results.Add(new Isa5ValidationResult(source, Validation.DuplicatedOwnerPouName, false, "Name"));
                return;
            }

            IAcfSymbolicElementTable symbolTable = ownerPouDefinition.CreateSymbolicElementTable();
            var pous = symbolTable.FindAll<IAcfPou>(null).ToList();

            if (pous.Any(p => p.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase)) == false)
            {
                // Name not used in the hierarchical tree of pou
                return;
            }

            results.Add(new Isa5ValidationResult(source, Validation.DuplicatedPouName, false, "Name"));
        }

        public static bool IsFunctionOutput(IAcfPouDefinition ownerPouDefinition, IAcfVariable source)
        {
            return ownerPouDefinition.Kind == AcfPouKind.Function && source.Kind == AcfVariableKind.FunctionOutput;
        }

        private static void ValidateVariableDuplicatedName(IAcfVariableCollectionProvider scope, string sourceName, IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            // For example, "Count" clashes with "COUNT"; however many variables match, only one
            // DuplicatedVariableName error is added.
            bool hasDuplicate = scope.Variables.Any(variable => variable.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase) // an existing variable
                                                             && !ReferenceEquals(variable, source)                                             // that is not the one being validated
                                                             && !IsTransformed(variable)                                                       // and is not a transformed variable
                                                             && (variable.Status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted);     // and is not deleted

            // if any variable or parameter was found with the same name, generate a validation result
            if (hasDuplicate)
            {
                var error = new Isa5ValidationResult(source, Validation.DuplicatedVariableName, false, "Name");
                results.Add(error);
            }
        }

        private static void ValidateVariableDuplicatedAlias(IAcfVariableCollectionProvider scope, string sourceName, IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            // Each scope variable reached here is cast to IAcfAlias, so all of them must implement
            // it; a hit adds one result on Alias with a fixed English message rather than a
            // localized one.
            bool hasDuplicate = scope.Variables.Any(variable => (variable.Name.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase)        // an existing variable
                                                                                            || ((IAcfAlias)variable).Alias.Equals(sourceName, System.StringComparison.OrdinalIgnoreCase)   // or another variable with the same alias
                                                                                            && !ReferenceEquals(variable, source))                                        // that is not the one being validated
                                                                                            && !IsTransformed(variable)                                                   // and is not a transformed variable
                                                                                            && (variable.Status & AcfElementStatus.Deleted) != AcfElementStatus.Deleted); // and is not deleted

            // if any variable or parameter was found with the same alias, generate a validation result
            if (hasDuplicate)
            { 
                Isa5ValidationResult error = new Isa5ValidationResult(source, "The alias is already used by a variable, alias or a parameter. Specify another alias.", true,
                                                                           "Alias");
                results.Add(error);
            }
        }

        private static bool IsTransformed(IAcfVariable variable)
        {
            // A variable counts as transformed when it is an Isa5VariableProxy wrapping an
            // Isa5VolatileVariable, and such variables never cause a name or alias clash.
            return variable is Isa5VariableProxy && ((Isa5VariableProxy)variable).GetVariable() is Isa5VolatileVariable;
        }
    }
}

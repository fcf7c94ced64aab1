/*
 * Checks SFC actions by adding failures to a results collection rather than throwing, except for
 * the public qualifier check, which throws ArgumentException. ValidateSourceCore first runs the
 * base element checks, then sorts the action into one of three kinds: a Boolean action, an SFC
 * action whose first language container is SFC, or any other action. The kind picks the allowed
 * qualifiers and the extra checks, which cover the linked Boolean variable, a matching child POU,
 * a duration for timed qualifiers, and the container language. Duplicate-name checks are skipped
 * for actions with an indicator or any SFC container, and otherwise compare only against sibling
 * actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using Validation = ZalveLia.ObviFen.Globalization.Validation;
namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    /// <summary>
    /// Validates the action.
    /// </summary>
    public class Isa5SfcActionValidator : Isa5SfcSymbolicElementValidator
    {
        /// <summary>
        /// Shared instance that callers can use instead of creating their own validator.
        /// </summary>
        public static Isa5SfcActionValidator Singleton = new Isa5SfcActionValidator();

        /// <summary>
        /// Validates the action qualifier.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="qualifier">The qualifier.</param>
        /// <exception cref="System.ArgumentException"></exception>
        public static void ValidateActionQualifier(Isa5SfcAction action, AcfActionQualifier qualifier)
        {
            AcfActionQualifier[] validQualifiers;
            // Uses the same kind-based lists as the collecting overload, so both report the same
            // allowed qualifiers, for example "N, P, L" for an SFC action.
            if (!IsValidActionQualifier(action, qualifier, out validQualifiers))
                throw new ArgumentException(string.Format(Validation.InvalidSfcActionQualifier, action.Name, MakeQualifierListNames(validQualifiers)), "actionQualifier");
        }

        /// <summary>
        /// Validates the source core.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="results">The results.</param>
        protected override void ValidateSourceCore(IAcfElement source, ICollection<IAcfValidationResult> results)
        {
            // Base checks run first and the action checks are added after them, so one pass can
            // report several failures.
            base.ValidateSourceCore(source, results);

            // Sources that are not Isa5SfcAction get only the base checks.
            var action = source as Isa5SfcAction;

            if (null == action)
                return;

            // Every action gets the qualifier, duration and container checks, while the Boolean
            // and SFC checks depend on the action's kind.
            ValidateActionQualifier(action, results);

            if (IsBooleanAction(action))
                ValidateBooleanActionAssociation(action, results);

            if (IsSfcAction(action))
                ValidateSfcActionChildPou(action, results);

            ValidateActionDuration(action, results);
            ValidateActionLanguageContainer(action, results);
        }

        private static bool IsBooleanAction(Isa5SfcAction action)
        {
            return action.DetermineActionKind() == Isa5SfcAction.SfcActionKind.Boo;
        }

        private static bool IsSfcAction(Isa5SfcAction action)
        {
            // A Boolean action never counts as an SFC action, even if its first container is SFC,
            // so the two kinds do not overlap.
            return !IsBooleanAction(action) && action.LangageContainers.Any() && (action.LangageContainers.First().Kind == AcfLanguageContainerKind.Sfc);
        }

        private static void ValidateActionLanguageContainer(IAcfAction action, ICollection<IAcfValidationResult> results)
        {
            // Actions with no language container have nothing to check and add no result.
            if (!action.LangageContainers.Any())
                return;

            if (!IsValidActionLanguageContainer(action))
            {
                results.Add(new Isa5ValidationResult(action, string.Format(Validation.InvalidSfcActionLangageContainer, action.Name), false));
            }
        }

        private static bool IsValidActionLanguageContainer(IAcfLanguageContainerCollectionProvider action)
        {
            // Only the first container's kind decides the result; IL, LD, ST and SFC pass.
            switch (action.LangageContainers.First().Kind)
            {
                case AcfLanguageContainerKind.IL: 
                case AcfLanguageContainerKind.LD:
                case AcfLanguageContainerKind.ST:
                case AcfLanguageContainerKind.Sfc: 
                    return true;
                default:
                    return false;
            }
        }

        private static void ValidateActionDuration(IAcfAction action, ICollection<IAcfValidationResult> results)
        {
            // An error is added only when the qualifier is timed and no duration is set; untimed
            // qualifiers pass whether or not a duration is set.
            if (!Isa5SfcLanguageContainer.IsTimedQualified(action.Control.Qualifier) || action.Control.Duration != null)
                return;

            results.Add(new Isa5ValidationResult(action, string.Format(Validation.InvalidSfcActionDuration, action.Name), false));
        }

        private static void ValidateSfcActionChildPou(IAcfAction action, ICollection<IAcfValidationResult> results)
        {
            // Takes the first POU provider returned by GetThreadElements; if there is none, the
            // check is skipped.
            var pouProvider = action.GetThreadElements<IAcfPouCollectionProvider>().FirstOrDefault();

            if (null == pouProvider)
                return;

            // The match uses string.Equals, which is case-sensitive: an action "Fill" needs a POU
            // named "Fill", and "fill" does not match.
            if (pouProvider.Pous.Any(pou => pou.Name.Equals(action.Name)))
                return;

            results.Add(new Isa5ValidationResult(action, string.Format(Validation.SfcChildPouNotFound, action.Name), false));
        }

        private static void ValidateActionQualifier(Isa5SfcAction action, ICollection<IAcfValidationResult> results)
        {
            AcfActionQualifier[] validQualifiers;
            if (!IsValidActionQualifier(action, action.Control.Qualifier, out validQualifiers))
            {
                results.Add(new Isa5ValidationResult(action, string.Format(Validation.InvalidSfcActionQualifier, action.Name, MakeQualifierListNames(validQualifiers)), false));
            }
               
        }

        private static bool IsValidActionQualifier(Isa5SfcAction action, AcfActionQualifier qualifier, out AcfActionQualifier[] validQualifiers)
        {
            // SFC and Boolean actions allow N, P and L, and any other action also allows S and R,
            // so an S-qualified SFC action fails.
            validQualifiers = IsSfcAction(action) ? GetSfcActionValidQualifiers() :
                              IsBooleanAction(action) ? GetBooleanActionValidQualifiers() :
                                                        GetOtherActionValidQualifiers();

            return validQualifiers.Contains(qualifier);
        }

        private static void ValidateBooleanActionAssociation(IAcfAction action, ICollection<IAcfValidationResult> results)
        {
            // Passes only when a variable is bound and its standard type is Boolean; the message
            // names the indicator's reference text.
            if ((null != action.Control.Indicator.Variable) && (action.Control.Indicator.Variable.DataType.StandardDataType == AcfStandardDataType.Boolean))
                return;

            results.Add(new Isa5ValidationResult(action, string.Format(Validation.AssociatedBooleanVariableNotFound, action.Control.Indicator.Reference), false));
        }

        private static string MakeQualifierListNames(IEnumerable<AcfActionQualifier> qualifiers)
        {
            // Joins names with ", " and no trailing separator, for example {N, P, L} gives "N, P,
            // L", while an empty list gives an empty string.
            var result = string.Empty;
            foreach (var qualifier in qualifiers)
            {
                if (result != string.Empty)
                    result += ", ";

                result += qualifier.ToString();
            }

            return result;
        }

        private static AcfActionQualifier[] GetSfcActionValidQualifiers()
        {
            return new[] { AcfActionQualifier.N, AcfActionQualifier.P, AcfActionQualifier.L };
        }

        private static AcfActionQualifier[] GetBooleanActionValidQualifiers()
        {
            //SFC步中布尔动作修饰符的有效选择是:， None, P, L
            return new[] { AcfActionQualifier.N, AcfActionQualifier.P, AcfActionQualifier.L };
        }

        private static AcfActionQualifier[] GetOtherActionValidQualifiers()
        {
            //SFC步中其他动作对动作修饰符的有效选择是：None，P，L，S，R
            return new[] { AcfActionQualifier.N, AcfActionQualifier.P, AcfActionQualifier.L, AcfActionQualifier.S, AcfActionQualifier.R };
        }

        /// <summary>
        /// Validates the duplicated name.
        /// </summary>
        /// <param name="sourceName">Name of the source.</param>
        /// <param name="source">The source.</param>
        /// <param name="context">The context.</param>
        /// <param name="results">The results.</param>
        protected override void ValidateDuplicatedName(string sourceName, IAcfSymbolicElement source, IAcfElement context, ICollection<IAcfValidationResult> results)
        {
            var action = source as IAcfAction;

            if (null == action)
                return;

            // Actions with an indicator, or with any SFC container, skip the duplicate check.
            if (null != action.Control.Indicator)
                return;

            if (action.LangageContainers.Any(container => container.Kind == AcfLanguageContainerKind.Sfc))
                return;

            // The base check returns early when the parent is not an SFC statement provider or
            // validation is suspended, and otherwise reports each name clash found by
            // GetDuplicateSymbolicElements.
            base.ValidateDuplicatedName(sourceName, source, context, results);
        }

        /// <summary>
        /// Gets the duplicate symbolic elements.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="source">The source.</param>
        /// <param name="sourceName">Name of the source.</param>
        /// <returns></returns>
        protected override IEnumerable<IAcfSfcElement> GetDuplicateSymbolicElements(IAcfSfcStatementCollectionProvider provider, IAcfSymbolicElement source, string sourceName)
        {
            // Finds sibling actions other than the source itself whose names match, ignoring case,
            // so "Fill" and "FILL" clash, while steps and transitions never clash with an action.
            return provider.SfcStatements.Where(statement => (statement is IAcfAction) && !ReferenceEquals(statement, source) && sourceName.Equals(statement.Name, StringComparison.OrdinalIgnoreCase));
        }
    }
}

/*
 * Query helpers over a sequence of validation rules. Each one matches rules by exact property name
 * and then by rule type. Validate-on rules come back as a lazily filtered sequence. A bounds limit
 * is read from the first matching bounds rule, and an exception is thrown when none matches. The
 * filtered-input helpers return the first matching rule or its regex, or null when there is none.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Utilities.WPF
{
    public static class GetRulesExtensions
    {
        public static IEnumerable<IsValidOnRule<T>> GetIsValidOnRules<T>(
            this IEnumerable<IValidationRule> source, string propertyName, IsValidOn type)
        {
            Guard.ArgumentNotNull(source, "source");
            Guard.ArgumentNotNull(propertyName, "propertyName");

            // Evaluation is deferred, so matching happens only when the result is enumerated. The
            // type test in Where is what keeps the cast in Select from failing. The generic type
            // must match exactly: with T as long, an IsValidOnRule<int> is skipped.
            return source.Where(rule =>
                    rule.PropertyName == propertyName &&
                    rule is IsValidOnRule<T>).
                    Select(rule =>
                        (IsValidOnRule<T>)rule).
                            Where(rule => rule.Type == type);
        }

        public static T GetBoundsRuleLimit<T>(this IEnumerable<IValidationRule> source,
            string propertyName, Bounds type)
        {
            Guard.ArgumentNotNull(source, "source");
            Guard.ArgumentNotNull(propertyName, "propertyName");

            var minMaxRule = source.
                FirstOrDefault(rule => rule.PropertyName == propertyName &&
                                       rule is BoundsRule<T> &&
                                       (rule as BoundsRule<T>).Type == type) as BoundsRule<T>;
            if (minMaxRule == null)
            {
                throw new Exception("The " + propertyName + " property requires a minimum and a maximum value.");
            }

            return minMaxRule.Limit;
        }

        public static FilteredInputRule GetFilteredInputRule(
            this IEnumerable<IValidationRule> source, string propertyName)
        {
            Guard.ArgumentNotNull(source, "source");
            Guard.ArgumentNotNull(propertyName, "propertyName");

            return source.FirstOrDefault(y => y.PropertyName == propertyName &&
                y is FilteredInputRule) as FilteredInputRule;
        }

        public static string GetFilteredInputRegex(this IEnumerable<IValidationRule> source,
            string propertyName)
        {
            var regex = source.GetFilteredInputRule(propertyName);
            if (regex != null)
            {
                return regex.Regex;
            }

            return null;
        }
    }
}

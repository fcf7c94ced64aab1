using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.MSP.Validation.Base;

namespace SELDALOR.MSP.Validation
{
    public static class PackageValidator
    {
        /// <summary>
        /// Runs every rule of the set in order and reports the percentage done after each one.
        /// The result holds only the rules that found issues, keyed by rule GUID.
        /// </summary>
        public static IDictionary<Guid, IEnumerable<ValidationIssue>> Validate(IRuleSet ruleSet, Action<int> progress)
        {
            var result = new Dictionary<Guid, IEnumerable<ValidationIssue>>();
            var rules = ruleSet.Rules.ToList();
            for (int i = 0; i < rules.Count; i++)
            {
                var issues = (rules[i].Validate() ?? Enumerable.Empty<ValidationIssue>()).ToList();
                if (issues.Count != 0)
                {
                    result[rules[i].RuleId] = issues;
                }

                if (progress != null)
                {
                    progress((i + 1) * 100 / rules.Count);
                }
            }

            return result;
        }
    }
}

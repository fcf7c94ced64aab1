/*
 * Builds an upgrade path as a list of (from, to) rule pairs by working backwards from the target
 * revision.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORLELIX.ProjectConverter
{
    public class UpgradePathCalculator : IUpgradePathCalculator
    {
        /// <summary>
        /// Takes the rule into targetRev with the lowest start not below sourceRev, then
        /// recursively prepends the path to that start. With rules (1,3) and (3,5), source 1 and
        /// target 5: (3,5) matches, the call for 1 to 3 matches (1,3), and the call for 1 to 1
        /// returns empty, giving [(1,3),(3,5)]. When no rule ends at the target, the path to the
        /// highest rule end below it is returned instead, so target 6 gives the same list.
        /// </summary>
        public IList<KeyValuePair<int, int>> CalculatePath(IList<KeyValuePair<int, int>> upgradeRulesList, int sourceRev, int targetRev)
        {
            if (upgradeRulesList == null)
            {
                throw new ArgumentNullException("upgradeRulesList");
            }

            var upgradePath = new List<KeyValuePair<int, int>>();

            // A source at or above the target yields an empty path and ends the recursion.
            if (sourceRev >= targetRev)
            {
                return upgradePath;
            }

            List<KeyValuePair<int, int>> matchedRules = upgradeRulesList.Where(rule => rule.Value == targetRev && rule.Key >= sourceRev).ToList();

            if (matchedRules.Count > 0)
            {
                // Sorts by start revision ascending, so the first rule is the one with the lowest
                // start.
                matchedRules.Sort((rule1, rule2) => rule1.Key - rule2.Key);
                int minSrcRev = matchedRules.First().Key;
                IList<KeyValuePair<int, int>> rules4MinSrcRev = CalculatePath(upgradeRulesList, sourceRev, minSrcRev);
                upgradePath.AddRange(rules4MinSrcRev);
                upgradePath.Add(new KeyValuePair<int, int>(minSrcRev, targetRev));
            }
            else
            {
                var ruleTo = upgradeRulesList.Where(pair => pair.Value < targetRev).Max(pair => (int?)pair.Value);

                if (ruleTo != null)
                {
                    IList<KeyValuePair<int, int>> upgradeRules = CalculatePath(upgradeRulesList, sourceRev, ruleTo.Value);
                    upgradePath.AddRange(upgradeRules);
                }
            }

            return upgradePath;
        }
    }
}

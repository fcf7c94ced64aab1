/*
 * Computes an ordered chain of (from, to) revision steps from a list of upgrade rules.
 */
using System.Collections.Generic;

namespace TORLELIX.ProjectConverter
{
    public interface IUpgradePathCalculator
    {
        IList<KeyValuePair<int, int>> CalculatePath(IList<KeyValuePair<int, int>> upgradeRulesList, int sourceRev, int targetRev);
    }
}

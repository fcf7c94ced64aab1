/*
 * Supplies the upgrade operators to apply between a source and a target revision.
 */
using System.Collections.Generic;

namespace TORLELIX.ProjectConverter
{
    public interface IUpgradeOperatorsRepository<T>
    {
        IEnumerable<UpgradeOperator<T>> GetUpgradeOperators(int sourceRev, int targetRev);
    }
}

using System.Collections.Generic;
using System.Linq;

namespace TORLELIX.ProjectConverter
{
    public abstract class UpgradeOperatorsRepository<T> : IUpgradeOperatorsRepository<T>
    {
        #region Constructors

        protected UpgradeOperatorsRepository()
        {
            UpgradeOperatorsDict = new Dictionary<KeyValuePair<int, int>, UpgradeOperator<T>>();
        }
        #endregion

        #region Protected Properties

        protected Dictionary<KeyValuePair<int, int>, UpgradeOperator<T>> UpgradeOperatorsDict { get; set; }
        #endregion

        #region Protected Methods

        protected virtual IUpgradePathCalculator GetUpgradePathCalculator()
        {
            return new UpgradePathCalculator();
        }

        #endregion

        #region IUpgradeOperatorsRepository Members

        public IEnumerable<UpgradeOperator<T>> GetUpgradeOperators(int sourceRev, int targetRev)
        {
            var upgradePathCalculator = GetUpgradePathCalculator();

            var upgradePath = upgradePathCalculator.CalculatePath(UpgradeOperatorsDict.Keys.ToList(),
                                                                  sourceRev, targetRev);

            return upgradePath.Select(pair => UpgradeOperatorsDict[pair]);
        }

        #endregion
    }
}

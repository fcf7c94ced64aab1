using TORLELIX.ModelInterface;

namespace TORLELIX.ProjectConverter
{
    using GSR830UpgradeOperators;

    public class Gsr830UpgradeOperatorsRepository: UpgradeOperatorsRepository<IDeviceConfiguration>
    {
        #region Constructors

        public Gsr830UpgradeOperatorsRepository()
        {
            Initialize();
        }
        #endregion

        #region Private Methods

        private void Initialize()
        {
            var op6To7 = new UpgradeOperatorFrom6To7();

            var reVersionNunmber = new System.Collections.Generic.KeyValuePair<int, int>(op6To7.SourceRevision, op6To7.TargetRevision);

            UpgradeOperatorsDict.Add(reVersionNunmber,op6To7);

            var op9To10 = new UpgradeOperatorFrom9To10();
            var reVersionNunmber2 = new System.Collections.Generic.KeyValuePair<int, int>(op9To10.SourceRevision, op9To10.TargetRevision);
            UpgradeOperatorsDict.Add(reVersionNunmber2, op9To10);
            
        }
        #endregion
    }
}

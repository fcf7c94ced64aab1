using System.Reflection;
using SELDALOR.Logger;
using SELDALOR.TransactionManager;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// The Micro800 transaction being executed.
    /// </summary>
    public sealed class IdleSimulationTransaction : SimulationTransactionBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IdleSimulationTransaction(SimulationManager mgr)
            : base(mgr)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public IdleSimulationTransaction(SimulationTransactionBase old)
            : base(old)
        {
        }

        #region IESEFTransaction Members

        /// <summary>
        /// Checks whether the preconditions for this transaction have been met or not.
        /// </summary>
        /// <returns></returns>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");

            return true;
        }

        /// <summary>
        /// The actual execution of the transaction.
        /// If it fails to Execute, then there is nothing to undo.
        /// </summary>
        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: reset the state machine.");

            // Clears the yield flags and the stored transaction only when the state is not already
            // Idle. The state itself moves in ChangeState below.
            Manager.CauseJumpToIdle();

            // With Skip, Underway moves first to ZalveLiaOperationComplete, whose follow-on is
            // another idle transaction that reaches Idle. An unchanged state reports failure.
            this.Succeeded = Manager.ChangeState();
        }

        /// <summary>
        /// Checks whether the postconditions for this transaction have been met or not.
        /// </summary>
        /// <returns></returns>
        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");

            return Succeeded;
        }

        #endregion

        #region Private Fields
        // logger instantiation
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        #endregion
    }
}

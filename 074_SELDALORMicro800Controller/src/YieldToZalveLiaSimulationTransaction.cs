using System.Reflection;
using SELDALOR.Logger;
using SELDALOR.TransactionManager;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// The Micro800 transaction being executed.
    /// </summary>
    public sealed class YieldToZalveLiaSimulationTransaction : SimulationTransactionBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public YieldToZalveLiaSimulationTransaction(SimulationManager mgr)
            : base(mgr)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public YieldToZalveLiaSimulationTransaction(SimulationTransactionBase old)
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
        /// No corrective actions are taken by this transaction.
        /// </summary>
        public override void TakeCorrectiveAction()
        {
        }


        /// <summary>
        /// The actual execution of the transaction.
        /// If it fails to Execute, then there is nothing to undo.
        /// </summary>
        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: yield to ZalveLia.");
            // The first run sets the flag and stores this instance, so
            // FinishOrTerminateOperationAfterYielding can rerun it. On that rerun the flag is
            // already set and nothing is pushed again.
            if (!Manager.YieldToZalveLia)
            {
                Manager.SetYieldToZalveLia();
                Manager.PushTransaction(this);
            }
            // With Go this moves Idle to ZalveLiaOperationUnderway; on the rerun after Stop it
            // moves Underway back to Idle. An unchanged state reports failure.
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

        /// <summary>
        /// Logs that failure states are being handled.
        /// </summary>
        public override void HandleFailureStates()
        {
            // Overrides the base method so failure handling only logs instead of throwing
            // NotSupportedException.
            logger_.DebugFormat("HandleFailureStates");
        }

        #endregion

        #region Private Fields
        // logger instantiation
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        #endregion
    }
}

using SELDALOR.Logger;
using System.Reflection;
using SELDALOR.TransactionManager;
using SELDALOR.Micro800.Globalization;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// Implement the transaction in the Idle state.
    /// </summary>
    public sealed class IdleTransaction : DownloadUploadTransactionBase
    {
        /// <summary>
        /// Last step, which resets the workflow. It has no preconditions and no failure handling.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors
        public IdleTransaction(DownloadUploadManager mgr) : base(mgr) { }
        #endregion

        /// <summary>
        /// Check the preconditions for Idle.
        /// </summary>
        /// <returns>always true, because Idle has no preconditions.</returns>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");
            return true;
        }
        /// <summary>
        /// No corrective action for Idle.
        /// </summary>
        public override void TakeCorrectiveAction()
        {
        }
        /// <summary>
        /// Cause the post-Idle state to be unset.
        /// </summary>
        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: reset the state machine.");
            // The jump is requested before ChangeState so that the transition it performs goes to
            // Idle.
            Manager.CauseJumpToIdle();

            // This is so the master Manager class can move on to the IdleState
            Succeeded = Manager.ChangeState();
        }
        /// <summary>
        /// Check the postconditions.
        /// </summary>
        /// <returns>true - if the state change succeeded</returns>
        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");
            return Succeeded;
        }
        /// <summary>
        /// No failure actions for Idle.
        /// </summary>
        public override void HandleFailureStates()
        {
        }
    }
}

using System.Reflection;
using SELDALOR.Logger;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// The transaction to reset the state machine.
    /// </summary>
    public sealed class IdleTransaction : TransactionBase
    {
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mgr">The state manager of the state machine.</param>
        public IdleTransaction(IStateMgr mgr) : base(mgr) { }
        
        /// <summary>
        /// Execute step of the run mode download.
        /// The state moves on to the next in the pipe.
        /// </summary>
        public override void Execute()
        {
            // Reset must come before ChangeState so that the next state starts from a clean
            // manager.
            logger_.DebugFormat("Execute the action: reset the state machine.");
            Manager.Reset();
            Succeeded = Manager.ChangeState();
        }        
    }
}

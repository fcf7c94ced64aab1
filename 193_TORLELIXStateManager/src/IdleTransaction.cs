using System.Reflection;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Returns the state machine to idle, used for cancel and failure paths.
    /// </summary>
    public sealed class IdleTransaction : TransactionBase
    {
        // Static logger object
        static GSRLogger logger_;

        /// <summary>
        /// Static logger object
        /// </summary>
        GSRLogger Logger
        {
            get
            {
                if ( logger_ == null )
                {
                    logger_ = GSRLogger.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
                }
                return logger_;
            }
        }

        public IdleTransaction( GSRStateManager mgr )
            : base( mgr )
        {
        }

        public IdleTransaction(TransactionBase old):
            base (old)
        {
        }

        /// <summary>
        /// Check if the precondition is true before execute the action
        /// </summary>
        /// <returns>True means the precondition is true</returns>
        public override bool CheckPreconditions()
        {
            Logger.DebugFormat("Check Preconditions");

            // Always passes, so the machine can return to idle while offline.
            return true;
        }

        /// <summary>
        /// Once the precondition have failed, it is important to take corrective action
        /// instead of just letting the transition execution step happen.
        /// </summary>
        public override void TakeCorrectiveAction()
        {
        }

        /// <summary>
        /// Once preconditions are met, we can do the action.
        /// </summary>       
        public override void Execute()
        {
            Logger.DebugFormat("Execute the action: reset the state machine.");

            // The idle jump is requested before ChangeState so that the transition goes to idle.
            Manager.CauseJumpToIdle();
            Succeeded = Manager.ChangeState();
        }

        /// <summary>
        /// Sometimes, we need to check if the action was successfully done in order
        /// to know where we need to go.
        /// </summary>
        /// <returns>True means action completed other-wise fail.</returns>
        public override bool CheckPostconditions ()
        {
            Logger.DebugFormat("Check Postconditions");

            return Succeeded;
        }

        /// <summary>
        /// Nothing to handle when returning to idle fails.
        /// </summary>
        public override void HandleFailureStates()
        {
        }
    }
}

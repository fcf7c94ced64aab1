using System.Reflection;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// A step that performs no action of its own and only advances the state machine.
    /// </summary>
    public sealed class VerficationCheckTransaction : TransactionBase
    {
        /// <summary>
        /// Static logger object
        /// </summary>
        static GSRLogger logger_;
    
        /// <summary>
        /// Static logger object
        /// </summary>
        GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mgr">State Machine controller interface</param>
        public VerficationCheckTransaction( GSRStateManager mgr )
            : base( mgr )
        {
        }

        public VerficationCheckTransaction(TransactionBase old):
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

            // Always passes, so this step runs even while offline.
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
            Logger.DebugFormat("Execute the action: set controller mode to program.");

            Succeeded = Manager.ChangeState();
        }

        /// <summary>
        /// Sometimes, we need to check if the action was successfully done in order
        /// to know where we need to go.
        /// </summary>
        /// <returns>True means action completed other-wise fail.</returns>
        public override bool CheckPostconditions()
        {
            Logger.DebugFormat("Check Postconditions");

            return Succeeded;
        }

        /// <summary>
        /// Stop transaction if online, and say there is a failure;
        /// or just give message of offline failure.
        /// </summary>
        public override void HandleFailureStates()
        {
            Logger.DebugFormat("HandleFailureStates");

            // Only the offline message is given; the transaction is not stopped.
            HandleOfflineFailure(Manager.Session.IsOnline);
        }
   }
}

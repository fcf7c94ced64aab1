using System.Reflection;
using SELDALOR.TransactionManager;
using SELDALOR.Logger;

namespace SELDALOR.Micro800Controller.ChangePassword
{
    /// <summary>
    /// Last transaction of the change password workflow 
    /// </summary>
    public sealed class ChangePasswordAcknowledgement : ChangePasswordTransactionBase
    {
        // Method calls are logged using this logger
        private static readonly CCWLogger Logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manager">Manager that owns/executes this transaction</param>
        public ChangePasswordAcknowledgement(ChangePasswordWorkflowManager manager)
            : base(manager)
        {
            CorrectiveActionTaken = false;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public ChangePasswordAcknowledgement(ChangePasswordAcknowledgement old)
            : base(old)
        {
            CorrectiveActionTaken = false;
        }

        /// <summary>
        /// Stays false until TakeCorrectiveAction runs once, so the first precondition check always
        /// fails and routes through TakeCorrectiveAction.
        /// </summary>
        public bool CorrectiveActionTaken { get; private set; }

        /// <summary>
        /// Interface/required implementation
        /// </summary>
        /// See ChangePasswordTransactionBase for details
        public override bool CheckPreconditions()
        {
            // This is true only after the acknowledgement has been recorded on the manager.
            return CorrectiveActionTaken;
        }

        /// <summary>
        /// Interface/required implementation
        /// </summary>
        /// See ChangePasswordTransactionBase for details
        public override void TakeCorrectiveAction()
        {
            Logger.DebugFormat("TakeCorrectiveAction");
            // The guard makes repeated calls set Acknowledged only once.
            if (!CorrectiveActionTaken)
            {
                Manager.Acknowledged = true;
                CorrectiveActionTaken = true;
            }
        }

        /// <summary>
        /// Transaction override
        /// </summary>
        public override void Execute()
        {
            Logger.DebugFormat("Execute the action: inform the user that the operation completed.");
            // Stop or restart the workflow to where it expects to continue depending on the inputs provided.
            Succeeded = Manager.ChangeState();
        }


        /// <summary>
        /// Interface/required implementation
        /// </summary>
        /// See ChangePasswordTransactionBase for details
        public override bool CheckPostconditions()
        {
            Logger.DebugFormat("Check Postconditions");
            return Succeeded;
        }

        /// <summary>
        /// Transaction override - stop the workflow
        /// </summary>
        public override void HandleFailureStates()
        {
            Logger.DebugFormat("HandleFailureStates");
            // Any failure at this last step ends the workflow instead of retrying.
            Manager.ChangeOperation(ChangePasswordWorkflowManager.eVerbs.Stop);
            Manager.ChangeState();
        }
    }
}

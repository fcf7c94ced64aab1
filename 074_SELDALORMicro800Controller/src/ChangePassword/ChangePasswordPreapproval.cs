using System.Reflection;
using SELDALOR.TransactionManager;
using SELDALOR.Logger;

namespace SELDALOR.Micro800Controller.ChangePassword
{
    /// <summary>
    /// First transaction of the change password workflow 
    /// </summary>
    public sealed class ChangePasswordPreapproval : ChangePasswordTransactionBase
    {
        // Method calls are logged using this logger
        private static readonly CCWLogger Logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manager">Manager that owns/executes this transaction</param>
        public ChangePasswordPreapproval(ChangePasswordWorkflowManager manager)
            : base(manager)
        {
            // Starts false so that the first precondition check fails and TakeCorrectiveAction
            // records the preapproval.
            CorrectiveActionTaken = false;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public ChangePasswordPreapproval(ChangePasswordPreapproval old)
            : base(old)
        {
            CorrectiveActionTaken = false;
        }

        public bool CorrectiveActionTaken { get; private set; }

        /// <summary>
        /// Interface/required implementation
        /// </summary>
        /// See ChangePasswordTransactionBase for details
        public override bool CheckPreconditions()
        {
            return CorrectiveActionTaken;
        }


        /// <summary>
        /// Interface/required implementation
        /// </summary>
        /// See ChangePasswordTransactionBase for details
        public override void TakeCorrectiveAction()
        {
            Logger.DebugFormat("TakeCorrectiveAction");
            // The guard makes repeated calls set Preapproved only once.
            if (!CorrectiveActionTaken)
            {
                Manager.Preapproved = true;
                CorrectiveActionTaken = true;
            }
        }


        /// <summary>
        /// Transaction override
        /// </summary>
        public override void Execute()
        {
            Logger.DebugFormat("Execute the action: get the identity object from the controller.");
            // Success depends only on the manager accepting the state change.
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
            // Any failure at this first step ends the workflow instead of retrying.
            Manager.ChangeOperation(ChangePasswordWorkflowManager.eVerbs.Stop);
            Manager.ChangeState();
        }
    }
}

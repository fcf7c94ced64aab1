using System.Reflection;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// This implements the download port configuration action.
    /// </summary>
    public sealed class SetPortConfigTransaction : TransactionBase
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
        public SetPortConfigTransaction( GSRStateManager mgr )
            : base( mgr )
        {
        }

        public SetPortConfigTransaction(TransactionBase old)
            : base(old)
        {
        }

        /// <summary>
        /// Check if the precondition is true before execute the action
        /// </summary>
        /// <returns>True means the precondition is true</returns>
        public override bool CheckPreconditions()
        {
            Logger.DebugFormat("Check Preconditions");

            // Are we on-line and in normal operation mode?
            return (Manager.Session.IsOnline);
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
            // Uses the static field directly; it is set only once the Logger property has been
            // read, as CheckPreconditions does.
            logger_.DebugFormat("Execute the action: download port configuration");

            bool isReset = false;

            bool isVerify = (Manager.CurrentUserAction == UserAction.Verify);
            bool downloadSucceeded = Manager.Session.DownloadPortSettings(isVerify, out isReset);

            if (downloadSucceeded)
            {
                // When the device reports a reset the session goes offline and the verb is set to
                // Failed before ChangeState, so the machine heads to its failure path.
                if ( isReset)
                {
                    logger_.DebugFormat("Download successfully, disconnect now.");
                    Manager.Session.GoOffline();
                    Manager.ChangeOperation( StateMachineVerbs.Fail );
                }
            }

            bool stateChanged = Manager.ChangeState();
            // A failed download always reports failure, even when the state change itself worked.
            Succeeded = (downloadSucceeded) ? stateChanged : false;
        }

        /// <summary>
        /// Sometimes, we need to check if the action was successfully done in order
        /// to know where we need to go.
        /// </summary>
        /// <returns>True means action completed other-wise fail.</returns>
        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");

            return Succeeded;
        }

        /// <summary>
        /// Stop transaction if online, and say there is a failure;
        /// or just give message of offline failure.
        /// </summary>
        public override void HandleFailureStates()
        {
            Logger.DebugFormat("HandleFailureStates");

            HandleOfflineFailure(Manager.Session.IsOnline);

            if (Manager.Session.IsOnline)
            {
                StopTransaction();
            }
        }
    }
}

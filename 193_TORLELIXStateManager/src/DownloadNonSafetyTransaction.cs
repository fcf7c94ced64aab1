using System.Reflection;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Downloads the non-safety part of the active device configuration and then advances the state
    /// machine.
    /// </summary>
    public sealed class DownloadNonSafetyTransaction : TransactionBase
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
        public DownloadNonSafetyTransaction( GSRStateManager mgr )
            : base( mgr )
        {
        }

        public DownloadNonSafetyTransaction (TransactionBase old):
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

            // Are we on-line and in normal operation mode?
            return (Manager.Session.IsOnline);
        }

        /// <summary>
        /// Once the preconditions have failed, it is important to take corrective action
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
            Logger.DebugFormat("Execute the action: download non-safety configuration.");

            // On a false return no state change is attempted, and Succeeded stays as it was.
            if (Manager.DataMgr.ActiveDeviceConfiguration.DownloadNonSafetyConfig())
            {
                Succeeded = Manager.ChangeState();
            }            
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
        /// Stop transaction if online, and say there is a failure;
        /// or just give message of offline failure.
        /// </summary>
        public override void HandleFailureStates()
        {
            Logger.DebugFormat("HandleFailureStates");

            HandleOfflineFailure(Manager.Session.IsOnline);

            // The running transaction is stopped only while online; offline there is no device
            // session to stop.
            if (Manager.Session.IsOnline)
            {
                StopTransaction();
            }
        }
    }
}

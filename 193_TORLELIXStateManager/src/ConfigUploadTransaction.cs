using System;
using System.Reflection;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Uploads the in-memory device configuration to the session and raises the
    /// configuration-changed event on success.
    /// </summary>
    public sealed class ConfigUploadTransaction : TransactionBase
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
                if (logger_ == null)
                {
                    // The logger is created lazily and shared by all instances through the static
                    // field.
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mgr">State Machine controller interface</param>
        public ConfigUploadTransaction(GSRStateManager mgr)
            : base(mgr)
        {
        }

        public ConfigUploadTransaction(TransactionBase old)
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

            // The change event and the state change happen only when the upload reports success;
            // on false, Succeeded keeps its earlier value and the postcondition check reports it.
            if (Manager.Session.UploadConfiguration(Manager.CurrentDeviceConfig.DeviceConfig))
            {
                Manager.CurrentDeviceConfig.OnConfigurationChanged(this, new EventArgs());
                // Succeeded follows the state change, so an upload that worked but a refused
                // transition still counts as a failure.
                Succeeded = Manager.ChangeState();
            }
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

            // Called before the online check so that an offline session still gets its failure
            // message.
            HandleOfflineFailure(Manager.Session.IsOnline);

            if (Manager.Session.IsOnline)
            {
                StopTransaction();
            }
        }
    }
}

using System.Reflection;
using System.Windows;
using TORLELIX.CommonDialog;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Vsx.Globalization;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Asks the user whether to put the device into run mode after the safety comparison succeeded,
    /// then advances.
    /// </summary>
    public sealed class RunModeTransaction : TransactionBase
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
                if ( logger_ == null )
                {
                    logger_ = GSRLogger.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
                }
                return logger_;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mgr">State Machine controller interface</param>
        public RunModeTransaction( GSRStateManager mgr )
            : base( mgr )
        {
        }

        public RunModeTransaction(TransactionBase old):base (old)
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
            Logger.DebugFormat("Execute: set device mode to run.");

            ChangeToRunMode();

            // The state changes whether the user answered Yes or No, and whatever the mode change
            // returned.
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

        /// <summary>
        /// Ask the user whether to change the device to run mode
        /// </summary>
        private void ChangeToRunMode()
        {
            // Shows the safety CRC that the verify step saved on the manager, so this step has to
            // run after VerifySafetyTransaction.
            string msg = string.Format( CommsRes.SafetyComparisionSuccess, 
                                        UserActionName,
                                        Manager.CurrentSafetyConfigCrc,
                                        CommsRes.GoToRunMode);

            MessageBoxResult result = CommonMessageBox.Show( msg, MessageBoxButton.YesNo, MessageBoxImage.Warning );

            if ( result == System.Windows.MessageBoxResult.Yes )
            {
                // The return value of the mode change is ignored.
                Manager.Session.ChangeDeviceMode(SystemStatusValueConsts.DeviceModes.Run);       
            }
        }
    }
}

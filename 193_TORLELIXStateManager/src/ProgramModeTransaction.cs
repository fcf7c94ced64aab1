using System.Reflection;
using System.Threading;
using System.Windows;
using TORLELIX.CommonDialog;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Vsx.Globalization;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Puts the device into program mode, after warning the user about the current mode and
    /// verified state when needed.
    /// </summary>
    public sealed class ProgramModeTransaction : TransactionBase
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

        public bool UserCancelled
        {
            get;
            private set;
        }

        public bool IsProgramMode
        {
            get;
            private set;
        }

        public bool IsDeviceVerified
        {
            get;
            private set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mgr">State Machine controller interface</param>
        public ProgramModeTransaction( GSRStateManager mgr )
            : base( mgr )
        {
            UserCancelled = false;
            IsProgramMode = false;
            IsDeviceVerified = false;
        }

        /// <summary>
        /// Chains to the manager constructor so the three flags start false again, instead of
        /// copying anything from the old transaction.
        /// </summary>
        public ProgramModeTransaction ( TransactionBase old)
            : this(old.Manager)
        {           
        }

        private void CheckModeAndVerifiedStatus()
        {
            // A null status read leaves IsProgramMode false with no prompt, so the later mode
            // change is still tried.
            IConfigObject obj = Manager.Session.UploadCIPObject( CIPDefConsts.CIP_SystemStatusFile );

            if (obj == null)
            {
                return;
            }

            OnlineDeviceState status = new OnlineDeviceState( obj );

            IsProgramMode = (status.CurrentMode == SystemStatusValueConsts.DeviceModes.Program);
            IsDeviceVerified = (status.CurrentVerifiedState == SystemStatusValueConsts.VerfiedStates.verified);

            // Do not disturb the user if the device is already in program mode and non-verified state
            if (IsProgramMode && !IsDeviceVerified)
            {
                // Program mode without a verified state is what the download needs, so no prompt
                // is shown.
                return;
            }

            // Pop-up warning message to advice the user about the states.
            string message = string.Empty;
            // Exactly one of the three remaining combinations matches, so the message is never
            // left empty.
            if ( IsProgramMode && IsDeviceVerified)
            {
                message = CommsRes.DownloadOverVerifiedState;
            }
            else if ( ! IsProgramMode && ! IsDeviceVerified)
            {
                message = CommsRes.DownloadOverProgramMode;
            }
            else if ( ! IsProgramMode && IsDeviceVerified)
            {
                message = CommsRes.DownloadOverBothStates;
            }

            MessageBoxResult result = CommonMessageBox.Show(message, MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if ( result == MessageBoxResult.No)
            {
                // Any answer other than No, including a closed dialog that returns something else,
                // counts as going ahead.
                UserCancelled = true;
            }
        }

        /// <summary>
        /// For verify action, we only need to check program mode
        /// </summary>
        private void CheckProgramModeOnly()
        {
            IConfigObject obj = Manager.Session.UploadCIPObject( CIPDefConsts.CIP_SystemStatusFile );

            if (obj == null)
            {
                return;
            }

            OnlineDeviceState status = new OnlineDeviceState( obj );

            // Verify does not care about the verified state, so only the mode is read here.
            IsProgramMode = (status.CurrentMode == SystemStatusValueConsts.DeviceModes.Program);

            if (IsProgramMode)
            {
                return;
            }
        
            string message = CommsRes.VerifyOverProgramMode;

            MessageBoxResult result = CommonMessageBox.Show(message, MessageBoxButton.YesNo, MessageBoxImage.Warning);
            
            if ( result == MessageBoxResult.No)
            {
                UserCancelled = true;
            }
        }


        /// <summary>
        /// Change controller mode to program
        /// </summary>
        private void ChangeProgramMode()
        {
            // We need to check if we are already in program mode
            // and the devcie is already in verified state. 
            // We should notify user that such property will change 
            // when the download is completed. 
            if ( Manager.CurrentUserAction == UserAction.Verify)
            {
                // Verify checks only the mode; download also warns about the verified state that
                // the download will change.
                CheckProgramModeOnly();
            }
            else
            {
                CheckModeAndVerifiedStatus();
            }

            // Change the mode and read the state again
            if ( UserCancelled == false && IsProgramMode == false)
            {
                bool result = Manager.Session.ChangeDeviceMode( SystemStatusValueConsts.DeviceModes.Program );
            
                if (result)
                {
                    // Gives the device one second to switch before the mode is read back; the
                    // read-back result, not the command result, decides IsProgramMode.
                    Thread.Sleep(1000);
                    IsProgramMode = Manager.Session.IsDeviceInMode(SystemStatusValueConsts.DeviceModes.Program);
                }
            }
        }

        /// <summary>
        /// Check if the precondition is true before execute the action
        /// </summary>
        /// <returns>True means the precondition is true</returns>
        public override bool CheckPreconditions()
        {
            Logger.DebugFormat("Check Preconditions");

            // Are we on-line and in normal operation mode?
            return ( Manager.Session.IsOnline);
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
            Logger.DebugFormat("Execute the action: set controller mode to program.");

            ChangeProgramMode();

            // The state changes only when the device has been confirmed in program mode and the
            // user did not cancel.
            if (! UserCancelled && IsProgramMode)
            {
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

            HandleOfflineFailure(Manager.Session.IsOnline);

            if (Manager.Session.IsOnline)
            {
                StopTransaction();
            }
        }
    }
}

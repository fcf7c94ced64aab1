using System.Reflection;
using System.Windows;
using TORLELIX.CommonDialog;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Vsx.Globalization;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Asks the user to confirm overwriting the current device contents before the action goes on.
    /// </summary>
    public sealed class OkayTransaction : TransactionBase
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
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mgr">State Machine controller interface</param>
        public OkayTransaction( GSRStateManager mgr )
            : base( mgr )
        {
            // Only this constructor clears the flag; the copy constructor leaves the bool at its
            // default of false, so either way the first precondition check fails and the prompt is
            // shown.
            isOverWritten_ = false;
        }

        public OkayTransaction(TransactionBase old):
            base (old)
        {
        }
        
        bool isOverWritten_;

        /// <summary>
        /// Check if the precondition is true before execute the action
        /// </summary>
        /// <returns>True means the precondition is true</returns>
        public override bool CheckPreconditions()
        {
            Logger.DebugFormat("Check Preconditions");

            // Starts false, so the first check always fails and TakeCorrectiveAction asks the
            // user.
            return isOverWritten_;
        }

        /// <summary>
        /// Once the preconditions have failed, it is important to take corrective action
        /// instead of just letting the transition execution step happen.
        /// </summary>
        public override void TakeCorrectiveAction()
        {
            // Warn the user about the over-write of the existing safety configuration file
            string msg = string.Format( CommsRes.OkayTransactionReplaceCurrContentsMessage,  UserActionName);
            MessageBoxButton btn = MessageBoxButton.YesNo;

            MessageBoxResult result = CommonMessageBox.Show( msg, btn, MessageBoxImage.Warning );

            if ( result == System.Windows.MessageBoxResult.Yes )
            {
                Logger.DebugFormat( "Yes: just continue" );
                // Only Yes sets the flag that lets the precondition pass on the next check.
                isOverWritten_ = true;
            }
            else
            {
                Logger.DebugFormat( "No: cancel the {0}",  UserActionNameToLog);
                // The operation verb has to change to Cancel before ChangeState, so that the next
                // state picked is the cancel path.
                Manager.ChangeOperation( StateMachineVerbs.Cancel );
                Manager.ChangeState();
            }
        }

        /// <summary>
        /// Once preconditions are met, we can do the action.
        /// </summary>       
        public override void Execute()
        {
            Logger.DebugFormat("Execute the action: Change state.");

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

            // No StopTransaction here, unlike the download steps; only the offline message is
            // given.
            HandleOfflineFailure(Manager.Session.IsOnline);
        }
    }
}

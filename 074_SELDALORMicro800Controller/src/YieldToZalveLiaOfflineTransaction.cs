#region Using directives...

using System.Windows.Forms;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.Micro800.Globalization;

#endregion Using directives...

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// Download/Upload/Yield to ZalveLia transaction executed when in offline mode. 
  /// </summary>
  
  sealed public class YieldToZalveLiaOfflineTransaction : DownloadUploadTransactionBase
  {

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="mgr">DownloadUploadManager instance</param>
    public YieldToZalveLiaOfflineTransaction(DownloadUploadManager mgr)
      : base(mgr)
    {
    }

    /// <summary>
    /// Check preconditions that are required to execute. If not, take corrective action.
    /// </summary>
    /// <returns> Succeeded or not? </returns>
    public override bool CheckPreconditions()
    {
      logger_.DebugFormat("Check Preconditions");

      return true;
    }

    /// <summary>
    /// When preconditions, take some actions, then check preconditions again.
    /// </summary>
    public override void TakeCorrectiveAction()
    {
    }

    /// <summary>
    /// Execute the action
    /// </summary>
    public override void Execute()
    {
      logger_.DebugFormat("Execute the action: yield to ZalveLia (offline).");

      // The flag is set only on the first pass, so a later run of this transaction, after it has
      // been popped back off the stack, skips the push and only advances the state.
      if (!Manager.YieldToZalveLia)        // only perform the following the very first time
      {
        Manager.SetYieldToZalveLia();      // turn on the YieldToZalveLia flag
        // Pushing this transaction after setting the flag lets the manager return here to finish
        // up once the runtime engine has done its work.
        Manager.PushTransaction(this);    // pushed transaction so it can come back to finish up
      }

      // Succeeded holds whatever ChangeState reports, and CheckPostconditions returns it
      // unchanged.
      Succeeded = Manager.ChangeState();  // Change the manager's state
    }

    /// <summary>
    /// check postconditions
    /// </summary>
    /// <returns> Succeeded or not? </returns>
    public override bool CheckPostconditions()
    {
      logger_.DebugFormat("Check Postconditions");

      return Succeeded;
    }

    /// <summary>
    /// When execution failed and the controller is still online, offer the user options to go offline, retry or stop.
    /// </summary>
    public override void HandleFailureStates()
    {
      logger_.DebugFormat("HandleFailureStates");

      // A prompt appears only when the device info exchange did not complete. Otherwise a failure
      // here falls through with no dialog and no change of operation.
      if (!Manager.DeviceInfoXchgCompleted)
      {
        string yieldToZalveLiaOfflineTranCaption = ControllerStatusRes.DownloadUploadBuildingCaption;
        string errormsg = ControllerStatusRes.YieldToZalveLiaTransactionDataExchangeFailedMessage;
        // If the yield operation has already completed, the user gets Retry or Cancel. Otherwise
        // only OK is offered, which goes to the stop branch below.
        MessageBoxButtons defaultButtons = Manager.YieldOperationCompleted ? MessageBoxButtons.RetryCancel : MessageBoxButtons.OK;
        DialogResult result = ShowMessage(errormsg, yieldToZalveLiaOfflineTranCaption, defaultButtons, MessageBoxIcon.Exclamation);

        switch (result)
        {
          case DialogResult.Retry:
            logger_.DebugFormat("Retry: restart {0}", UserActionNameToLog);

            // Going back online comes before Restart, so the restarted operation runs against a
            // connected controller.
            Manager.Controller.GoOnline(Manager.CurrentUserAction);               // go back online

            Manager.ChangeOperation(DownloadUploadManager.eVerbs.Restart);        // redo the operation (don't change the download/upload direction)
            Manager.ChangeState();                                                // Change the Manager's state
            break;

          // This branch covers Cancel and OK, and also None, which ShowMessage returns on the
          // command line. In each of these cases the operation stops.
          default:
            logger_.DebugFormat("{0}: stop the {1}", result.ToString(), UserActionNameToLog);

            Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);           // Cancel the operation
            Manager.ChangeState();                                                // Change the Manager's state
            break;
        }
      }
    }
    
    #region Data members...

    /// <summary>  create logger </summary>
    private static CCWLogger logger_ = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Data members...
  }
}

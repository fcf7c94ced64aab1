#region Using directives...

using System.Windows.Forms;
using SELDALOR.Logger;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

#endregion Using directives...

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// Download/Upload/Yield to ZalveLia transaction executed when in Online mode. 
  /// </summary>

  sealed public class YieldToZalveLiaTransaction : DownloadUploadTransactionBase
  {
    
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="mgr">DownloadUploadManager instance</param>
    public YieldToZalveLiaTransaction(DownloadUploadManager mgr)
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

      // The online transaction runs only while the controller is online. Otherwise the workflow
      // takes corrective action first.
      return Manager.Controller.IsOnline;
    }

    /// <summary>
    /// When preconditions, take some actions, then check preconditions again.
    /// </summary>
    public override void TakeCorrectiveAction()
    {
      // Nothing is changed unless a yield is already in progress. Then Download, Upload and
      // OnlineChange mark the transaction as not succeeded, so the workflow goes back and yields
      // again.
      if (Manager.YieldToZalveLia)  // if already yielding to ZalveLia
      {
        if (((Manager.CurrentUserAction == UserAction.Download) ||       // Download needs to go back and do yielding
             (Manager.CurrentUserAction == UserAction.Upload) ||         // Upload needs to go back and do yielding
             (Manager.CurrentUserAction == UserAction.OnlineChange)))    // Online change needs to go back and do yielding
        {
          Succeeded = false;                                             // FALSE means go back and do yielding again
        }
      }
    }

    /// <summary>
    /// Execute the action
    /// </summary>
    public override void Execute()
    {
      logger_.DebugFormat("Execute the action: yield to ZalveLia.");

      // The flag is set only on the first pass, so a later run of this transaction, after it has
      // been popped back off the stack, skips the push and only advances the state.
      if (!Manager.YieldToZalveLia)        // only perform the following the very first time
      {
        Manager.SetYieldToZalveLia();      // turn on the YieldToZalveLia flag
        // Pushing this transaction after setting the flag lets the manager return here to finish
        // up once the runtime engine has done its work.
        Manager.PushTransaction(this);    // pushed transaction so it can come back to finish up
      }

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

      // The process can have several sub-processes and two possible direction (either way)
      // Defines all the possible captions based on user action if there is a failure
      string yieldToIsgrfCaption = "Connected Components Workbench"; // default value

      // The caption depends on the current user action. Any action not listed falls back to the
      // product name.
      switch (Manager.CurrentUserAction)
      {
        case UserAction.Build:
          yieldToIsgrfCaption = ControllerStatusRes.DownloadUploadBuildingCaption;
          break;
        case UserAction.Download:
          yieldToIsgrfCaption = ControllerStatusRes.DownloadUploadDownloadingCaption;
          break;
        case UserAction.Idle:
          yieldToIsgrfCaption = ControllerStatusRes.YieldToZalveLiaTransactionIdlingCaption;
          break;
        case UserAction.OnlineChange:
          yieldToIsgrfCaption = ControllerStatusRes.DownloadUploadOnlineChangingCaption;
          break;
        case UserAction.Upload:
          yieldToIsgrfCaption = ControllerStatusRes.DownloadUploadUploadingCaption;
          break;
        default:
          yieldToIsgrfCaption = "Connected Components Workbench";
          break;
      }

      string errorMessage = string.Empty;
      string yieldToisgrfFailedMsgbodyFormat = string.Empty;

      // A lost connection is checked first, so it takes priority over a failed data exchange. If
      // the controller is online and the exchange completed, no message is shown.
      if (!Manager.Controller.IsOnline)   // failed due to lost connection
      {
        errorMessage = ControllerStatusRes.YieldToZalveLiaTransactionLostConnectionMessage;

        yieldToisgrfFailedMsgbodyFormat = string.Format(ControllerStatusRes.OperationUnableContinueMessage, UserActionName, errorMessage);
        // The button choice here is the reverse of the data-exchange branch below. A completed
        // yield offers only OK, and an unfinished one offers Retry or Cancel.
        MessageBoxButtons defaultButtons = Manager.YieldOperationCompleted ? MessageBoxButtons.OK : MessageBoxButtons.RetryCancel;

        DialogResult result = ShowMessage(yieldToisgrfFailedMsgbodyFormat, yieldToIsgrfCaption, defaultButtons, MessageBoxIcon.Hand);

        // The error also goes to the output pane, so it stays on record after the dialog is
        // closed.
        OutputWindowUtility.WriteToGeneralOutputPane(string.Format(Micro800.Globalization.PresentationAndUIRes.ErrorOutputMessageFormat, errorMessage), false);

        switch (result)
        {
          case DialogResult.Retry:
            logger_.DebugFormat("Retry: go online and then restart {0}", UserActionNameToLog);

            // Retry has to reconnect first, because this branch is only reached after the
            // controller went offline.
            Manager.Controller.GoOnline(Manager.CurrentUserAction); // go online from offline - might take a few secs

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
      else if (!Manager.DeviceInfoXchgCompleted)
      {
        errorMessage = ControllerStatusRes.YieldToZalveLiaTransactionDataExchangeFailedMessage;
        // failed and still online, offer the user to retry or cancel

        yieldToisgrfFailedMsgbodyFormat = string.Format(ControllerStatusRes.OperationUnableContinueMessage, UserActionName, errorMessage);
        // A completed yield offers Retry or Cancel. Otherwise only OK is offered, which leads to
        // the stop branch.
        MessageBoxButtons defaultButtons = Manager.YieldOperationCompleted ? MessageBoxButtons.RetryCancel : MessageBoxButtons.OK;

        DialogResult result = ShowMessage(yieldToisgrfFailedMsgbodyFormat, yieldToIsgrfCaption, defaultButtons, MessageBoxIcon.Hand);

        // This call passes one more argument than the lost-connection branch does.
        OutputWindowUtility.WriteToGeneralOutputPane(string.Format(Micro800.Globalization.PresentationAndUIRes.ErrorOutputMessageFormat, errorMessage), false, false);

        switch (result)
        {
          case DialogResult.Retry:
            logger_.DebugFormat("Retry: restart {0}", UserActionNameToLog);

            Manager.Controller.GoOnline(Manager.CurrentUserAction);               // go back online

            Manager.ChangeOperation(DownloadUploadManager.eVerbs.Restart);        // redo the operation (don't change the download/upload direction)
            Manager.ChangeState();                                                // Change the Manager's state
            break;

          // This branch covers Cancel and OK, and also None on the command line. In each of these
          // cases the operation stops.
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

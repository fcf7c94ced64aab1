#region Using directives...

using System.Windows.Forms;
using SELDALOR.Logger;

#endregion Using directives...

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// A transaction that handles disconnect requests
  /// </summary>
  sealed public class OfflineTransaction : ConnectedControllerBaseTransaction
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="OfflineTransaction"/> class.
    /// </summary>
    public OfflineTransaction(ConnectedController controller) : base(controller)
    {
    }

    /// <summary>
    /// Check preconditions that are required to execute. If not, take corrective action.
    /// </summary>
    /// <returns> Succeeded or not? </returns>
    public override bool CheckPreconditions()
    {
      // check if controller is in debug mode
      return !ConnectedController.Instance.Debugging;
    }

    /// <summary>
    /// When preconditions, take some actions, then reevaluate preconditions.
    /// </summary>
    public override void TakeCorrectiveAction()
    {
      logger_.InfoFormat("Going offline... Stopping Debug Session");

      // stop debugging if debugging
      if (ConnectedController.Instance.StopDebugging != null)
      {
        ConnectedController.Instance.StopDebugging();
      }
    }

    /// <summary>
    /// Execute the action
    /// </summary>
    public override void Execute()
    {
      logger_.DebugFormat("Execute the action: go offline.");

      // The transition to offline happens before ChangeState, so the new state sees the controller
      // offline.
      Controller.CauseTransitionToOfflineState();

      Succeeded = Controller.ChangeState();  // Change the manager's state
    }

    /// <summary>
    /// check postconditions
    /// </summary>
    /// <returns> Succeeded or not? </returns>
    public override bool CheckPostconditions()
    {
      logger_.DebugFormat("Check Postconditions");

      // Success means only that debugging has ended. The result of ChangeState is not checked
      // here.
      return !ConnectedController.Instance.Debugging;
    }

    /// <summary>
    /// When execution failed and the controller is still online, offer the user options to go offline, retry or stop.
    /// </summary>
    public override void HandleFailureStates()
    {
      // in case failed to stop debugging
      if (ConnectedController.Instance.Debugging)
      {
        logger_.DebugFormat("Execute the action: go offline even failed to stop debugging.");

        Controller.CauseTransitionToOfflineState();

        Controller.ChangeState();                                       // Change the Manager's state
      }
    }

    #region Data members...

    /// <summary>  create logger </summary>
    private static CCWLogger logger_ = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Data members...
  }
}

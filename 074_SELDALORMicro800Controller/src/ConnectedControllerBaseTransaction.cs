#region Using directives...


using SELDALOR.TransactionManager;
using System.Windows.Forms;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Microsoft.VisualStudio.Shell;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Logger;

#endregion Using directives...

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// A base class of transactions that require a DownloadUploadController passed to them
  /// </summary>
  public abstract class ConnectedControllerBaseTransaction : ITransaction
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectedControllerBaseTransaction"/> class.
    /// </summary>
    /// <param name="controller">The controller.</param>
    protected ConnectedControllerBaseTransaction(ConnectedController controller)
    {
      // The controller is stored without a null check. Subclasses that need it must check it
      // themselves, as AccessAuthenticationTransaction does.
      this.Controller = controller;
      // Every transaction starts as not succeeded until its Execute sets the value.
      Succeeded = false;
    }

    /// <summary>
    /// Gets the connected controller.
    /// </summary>
    /// <value>
    /// The controller.
    /// </value>
    public ConnectedController Controller { get; private set; }

    /// <summary>
    /// Gets a value indicating whether this instance succeeded.
    /// </summary>
    public bool Succeeded { get; protected set; }

    #region ITransaction interface implementation

    /// <summary>
    /// Check preconditions that are required to execute. If not, take corrective action.
    /// </summary>
    /// <returns> Succeeded or not? </returns>
    public abstract bool CheckPreconditions();

    /// <summary>
    /// When preconditions, take some actions, then check preconditions again.
    /// </summary>
    public abstract void TakeCorrectiveAction();

    /// <summary>
    /// Execute the action
    /// </summary>
    public abstract void Execute();

    /// <summary>
    /// check postconditions
    /// </summary>
    /// <returns> Succeeded or not? </returns>
    public abstract bool CheckPostconditions();

    /// <summary>
    /// When execution failed and the controller is still online, offer the user options to go offline, retry or stop.
    /// </summary>
    public abstract void HandleFailureStates();

    /// <summary>
    /// Shows the message.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="caption">The caption.</param>
    /// <param name="button">The button.</param>
    /// <param name="icon">The icon.</param>
    /// <param name="defaultButton"></param>
    /// <returns></returns>
    protected DialogResult ShowMessage(string message, string caption, MessageBoxButtons button,
      MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
    {
      // On the command line the result stays None. Callers must treat None as a cancel or stop,
      // because no user choice was made.
      DialogResult yesNoRtn = DialogResult.None;
      if (!IsCommandExecutedFromCommandLine)
      {
        yesNoRtn = CCWMessageBox.Show(message, caption, button, icon, defaultButton);
      }
      else
      {
        // Otherwise the error will not appear in the error window when command line build/ download failed
        ErrorListWindowUtility.AddError(CCWBridgeManager.Instance.ErrorListProvider, TaskErrorCategory.Error, TaskCategory.Misc, message);
      }
      return yesNoRtn;
    }

    /// <summary>
    /// Nexts the transaction if any.
    /// </summary>
    /// <returns></returns>
    public ITransaction Next()
    {
      // The controller, not the transaction, decides what comes next in the workflow.
      return Controller.NextTransaction();
    }
    /// <summary>
    /// Gets the flag for determine if build command executed from Command line
    /// </summary>
    private bool IsCommandExecutedFromCommandLine
    {
      get
      {
        return DteCommandLineFlags.IsCommandExecutedFromCommandLine;
      }
    }
    #endregion
  }
}

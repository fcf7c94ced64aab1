using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SELDALOR.Micro800.Globalization;
using SELDALOR.TransactionManager;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using InfoModell = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System.Windows.Forms;
using SELDALOR.UI.Framework;
using Microsoft.VisualStudio.Shell;

using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// Shared base for every download or upload step. The manager calls CheckPreconditions,
    /// TakeCorrectiveAction, Execute, CheckPostconditions and HandleFailureStates, then Next to get
    /// the following step.
    /// </summary>
    public abstract class DownloadUploadTransactionBase : ITransaction
    {
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// True - the Cancel option is selected by the corrective action
        /// </summary>
        public bool UserCancelled { get; protected set; }
        /// <summary>
        /// Access to the manager of the DownloadUploadProject
        /// </summary>
        public DownloadUploadManager Manager { get; private set; }

        public string UserActionName { get; private set; }
        public string UserActionNameToLog { get; private set; }

        /// <summary>
        /// Starts false, and each subclass sets it from Manager.ChangeState in Execute. Code that
        /// reads it before Execute runs sees a failure.
        /// </summary>
        public bool Succeeded { get; protected set; }

        /// See if the command is executed from command line + the dte commands for command line is enabled
        private bool IsCommandExecutedFromCommandLine
        {
            get
            {
                return DteCommandLineFlags.IsCommandExecutedFromCommandLine;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mgr">the manager</param>
        public DownloadUploadTransactionBase(DownloadUploadManager mgr)
        {
            Manager = mgr;

            // The action is read once, during construction, so a change to
            // Manager.CurrentUserAction afterwards is not reflected in the names used by this
            // instance.
            TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UserAction action = Manager.CurrentUserAction;
            // UserActionName is localized text for the user, while UserActionNameToLog is the enum
            // name and stays the same across languages.
            this.UserActionName = GetUserActionName(action);
            this.UserActionNameToLog = action.ToString();

            Succeeded = false;
            UserCancelled = false;
        }

        /// <summary>
        /// Corrective Action Failure Helper
        /// </summary>
        /// <param name="caption">caption (title) for the action failed page</param>
        /// <param name="message">message for the failure</param>
        /// <param name="correctiveActionNameForLogging">the corrective action</param>
        protected void CorrectiveActionFailureHelper(string caption, string message, string correctiveActionNameForLogging)
        {
            /* If command executed from command line, notify the user in the error list, not as a message box. Also, if command executed from command line,
             * just log the error and cancel the operation, no taking any corrective action, e.g. allowing the user to retry or break into program mode.
             */
            if (!UserCancelled && !IsCommandExecutedFromCommandLine)
            {
                if (CCWMessageBox.Show(message, caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Retry)
                {
                    logger_.DebugFormat("Retry: user needs to {0} manually.", correctiveActionNameForLogging);
                    // On Retry the manager state is left unchanged, so the workflow repeats the
                    // same step after the user has fixed the condition by hand.
                    return;
                }
            }
            {
                logger_.DebugFormat("Cancel: stop the {0}", UserActionNameToLog);
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                Manager.ChangeState();
            }
        }

        /// <summary>
        /// Get the glob string for the action name. This is used in the messages to user.
        /// </summary>
        /// <param name="action">user action</param>
        /// <returns>action name to use</returns>
        private string GetUserActionName(InfoModell.UserAction action)
        {
            // Actions that no case handles produce an empty string, so format strings that use the
            // name then show nothing in that position.
            string name = string.Empty;
            switch (action)
            {
                case InfoModell.UserAction.Idle:
                    name = ControllerStatusRes.ControllerUserActionNameIdleCaption;
                    break;
                case InfoModell.UserAction.Build:
                    name = ControllerStatusRes.ControllerUserActionNameBuildCaption;
                    break;
                case InfoModell.UserAction.Debug:
                    name = ControllerStatusRes.ControllerUserActionNameDebugCaption;
                    break;
                case InfoModell.UserAction.Download:
                    name = ControllerStatusRes.ControllerUserActionNameDownloadCaption;
                    break;
                case InfoModell.UserAction.OnlineChange:
                    name = ControllerStatusRes.ControllerUserActionNameOnlineChangeCaption;
                    break;
                case InfoModell.UserAction.Upload:
                    name = ControllerStatusRes.ControllerUserActionNameUploadCaption;
                    break;
            }
            return name;
        }

        /// <summary>
        /// Check the preconditions for taking the corresponding actions
        /// </summary>
        /// <returns>true - if the preconditions are met</returns>
        public abstract bool CheckPreconditions();
        /// <summary>
        /// Take corrective actions if the preconditions are not met
        /// </summary>
        public abstract void TakeCorrectiveAction();
        /// <summary>
        /// Take actions for the corresponding operations.
        /// </summary>
        public abstract void Execute();
        /// <summary>
        /// Check the postcondition and determine if the corresponding action succeeded.
        /// </summary>
        /// <returns>true - if the postcondition is met</returns>
        public abstract bool CheckPostconditions();
        /// <summary>
        /// Handle the failure states
        /// </summary>
        public abstract void HandleFailureStates();

        /// <summary>
        /// Show the message which allows the command to interact with the user interactively and via message box,
        /// and to prompt for any further actions.
        /// If the command is executed from command line, the message will be added to the Error List
        /// instead of being shown in a message box.
        /// If the command is executed from the user interaction, the same message will be showed only as a message box, 
        /// and the error list won't be touched at all.
        /// </summary>
        /// <param name="message">the message to be showed to the user</param>
        /// <param name="caption">the tile of the message</param>
        /// <param name="button">what button to be in the message</param>
        /// <param name="icon">the icon showed for the message box</param>
        /// <param name="defaultButton">the default button to use, default to 1</param>
        protected DialogResult ShowMessage(string message, string caption, MessageBoxButtons button, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // DialogResult.None is what callers get on the command line path. They must treat it
            // as a negative answer, since no button matches it.
            DialogResult dlgResult = DialogResult.None;

            if (!IsCommandExecutedFromCommandLine)
            {
                dlgResult = CCWMessageBox.Show(message, caption, button, icon, defaultButton);
            }
            else
            {
                // In command line mode the message goes only to the Error List, so nothing blocks
                // waiting for user input.
                ErrorListWindowUtility.AddError(CCWBridgeManager.Instance.ErrorListProvider, TaskErrorCategory.Error, TaskCategory.Misc, message);
            }

            return dlgResult;
        }

        /// <summary>
        /// Advances the Manager through its workflow.
        /// </summary>
        /// <returns>the next transaction chosen by the manager.</returns>
        public ITransaction Next()
        {
            return Manager.NextTransaction();
        }
    }
}

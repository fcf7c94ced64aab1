/*
 * Quit-RMC transaction for uncommitted changes. It builds a three-choice dialog when the connected
 * controller holds uncommitted changes and detection is on, then acts on the chosen RmcAction.
 * Commit runs AcceptLogic and cancel runs RevertLogic, each on a new RmcStateMgr; both of these,
 * like Cancel, switch the operation to Stop.
 */
using System.Collections.Generic;
using SELDALOR.CustomControls;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    class QuitRmcUncommittedTrans : UncommittedTrans
    {
        public QuitRmcUncommittedTrans(IStateMgr stateMgr)
            : base(stateMgr)
        {
        }

        /// <summary>
        /// Creates, displays and returns user's action to selection of the command link option 
        /// - [Commit Changes] or [Cancel Changes] or [Quit without Commit or Cancel]. 
        /// Returns null in case of there is no unsaved changes.
        /// </summary>
        protected override CommandLinkDialog ShowRmcOptionWindow()
        {
            // No uncommitted changes, or detection turned off, gives null, meaning no dialog.
            if (!RmcStateManager.HaveUncommittedChanges(ConnectedController) || !RmcStateManager.DetectUncommittedChange)
            {
                return null;
            }

            var optionWindow = new CommandLinkDialog()
            {
                Title = PresentationAndUIRes.RmcActionNameQuitRmc,
                Message = PresentationAndUIRes.RmcUncommittedChangesMessage,
                ExtendedMessage = PresentationAndUIRes.RmcUncommittedChangesTransMessage
            };

            // Each link's id is its RmcAction cast to int, in the order commit, cancel, plain
            // quit.
            var commandLinkItems = new List<CommandLinkItem>()
            {
                new CommandLinkItem((int)RmcAction.CommitChangesAndQuitRmc, PresentationAndUIRes.RmcQuitRmcCommitChangesMessage),
                new CommandLinkItem((int)RmcAction.CancelChangesAndQuitRmc, PresentationAndUIRes.RmcQuitRmcCancelChangesMessage),
                new CommandLinkItem((int)RmcAction.JustQuitRmc, PresentationAndUIRes.RmcQuitRmcWithoutCommitMessage)
            };

            optionWindow.ShowDialogWindow(MainWindowWrapper.GetMainWindow(), commandLinkItems);
            return optionWindow;
        }

        protected override void ExecuteRmcAction(RmcAction result)
        {
            // JustQuitRmc has no case, so it leaves the operation unchanged and the quit carries
            // on with the current verb.
            switch (result)
            {
                case RmcAction.Cancel:
                    // Stop makes every state on the EnterRmc and QuitRmc paths choose IdleState
                    // next.
                    Manager.ChangeOperation(EVerbs.Stop);
                    break;
                case RmcAction.CommitChangesAndQuitRmc:
                    var accepLogic = new RmcStateMgr();
                    accepLogic.AcceptLogic();
                    Manager.ChangeOperation(EVerbs.Stop);
                    break;
                case RmcAction.CancelChangesAndQuitRmc:
                    var revertLogic = new RmcStateMgr();
                    revertLogic.RevertLogic();
                    Manager.ChangeOperation(EVerbs.Stop);
                    break;
            }
        }


    }
}

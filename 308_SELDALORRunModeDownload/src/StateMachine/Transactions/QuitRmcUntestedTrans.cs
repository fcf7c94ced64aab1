/*
 * Quit-RMC transaction for untested changes: when UntestedTrans finds such changes with detection
 * on, a Yes/No warning asks whether to quit. Yes sets the manager's GoOffline and StopDebugging
 * flags, and No switches the operation to Stop.
 */
using SELDALOR.Micro800.Globalization;
using SELDALOR.UI.Framework;
using System.Windows.Forms;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    class QuitRmcUntestedTrans : UntestedTrans
    {
        public QuitRmcUntestedTrans(IStateMgr stateMgr)
            : base(stateMgr)
        {
        }

        protected override DialogResult PromptAndGetAction()
        {
            return CCWMessageBox.Show(PresentationAndUIRes.RmcQuitUntestedChangesMessage,
                                        PresentationAndUIRes.RmcActionNameQuitRmc,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        protected override void ExecuteRmcAction(DialogResult result)
        {
            // Any result other than Yes, not just No, takes the Stop branch.
            if (result == DialogResult.Yes)
            {
                RmcStateManager.GoOffline = true;
                RmcStateManager.StopDebugging = true;
            }
            else
            {
                Manager.ChangeOperation(EVerbs.Stop);
            }
        }
    }
}

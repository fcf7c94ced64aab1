using System.Windows.Forms;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// Base for transactions that prompt about untested changes before the state machine moves on.
    /// </summary>
    abstract class UntestedTrans : TransactionBase
    {
        public UntestedTrans(IStateMgr stateMgr) : base(stateMgr)
        {
        }

        public override void Execute()
        {
            // The prompt appears only when detection is on and the previous, compiled and running
            // images show untested changes.
            if (RmcStateManager.DetectUncommittedChange && RmcStateManager.HaveUntestedChanges(this.PreviousImageInfo, this.CompiledImageInfo, this.RunningImageInfo))
            {
                DialogResult result = PromptAndGetAction();
                ExecuteRmcAction(result);
            }

            // The state change always runs, whether or not a prompt appeared; a Stop set by
            // ExecuteRmcAction is what steers it.
            Succeeded = Manager.ChangeState();
        }

        /// <summary>
        /// Popup dialog to prompt to get user's action
        /// </summary>
        protected abstract DialogResult PromptAndGetAction();

        /// <summary>
        /// Execute RMC action depending to user selection
        /// </summary>
        protected abstract void ExecuteRmcAction(DialogResult result);
    }
}

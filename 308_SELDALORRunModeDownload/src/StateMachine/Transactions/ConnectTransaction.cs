using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.Micro800Controller;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// Base transaction to "connect" to the controller.
    /// </summary>
    class ConnectTransaction : TransactionBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stateMgr"></param>
        public ConnectTransaction(IStateMgr stateMgr) : base(stateMgr) { }

        /// <summary>
        /// Connect to the controller.
        /// </summary>
        protected virtual void ConnectToController()
        {
            // Only one connection attempt is made; going online again while already online is
            // skipped.
            if (!IsOnline)
            {
                ConnectedController.Instance.GoOnline(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UserAction.OnlineChange);
            }
        }

        /// <summary>
        /// Executing the connect request;
        /// Suspend the transaction, waiting in the background to see if the connection is successful or failed;
        /// Then, move the transaction to new state;
        /// </summary>
        public override void Execute()
        {
            ConnectToController();
            // Blocks here until the state manager resumes this transaction after the connection
            // attempt finishes.
            Manager.SuspendTransaction(this);            
            Succeeded = Manager.ChangeState();            
        }

        /// <summary>
        /// Check if it succeeds to connect to the controller.
        /// </summary>
        /// <returns>True if the connection request is sent and the connection succeeds; False otherwise.</returns>
        public override bool CheckPostconditions()
        {
            // A state change that succeeded is not enough; the controller must also still be
            // online.
            return Succeeded && IsOnline;
        }

        /// <summary>
        /// Stop; No controller nothing else can be done.
        /// </summary>
        public override void HandleFailureStates()
        {
            // No connection means no later step can run, so the whole operation is stopped.
            Manager.ChangeOperation(EVerbs.Stop);
            Manager.ChangeState();
        }
    }
}

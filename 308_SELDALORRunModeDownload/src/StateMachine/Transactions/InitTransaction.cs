namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// Base transaction to "init" what is needed for an RMD session.
    /// </summary>
    class InitTransaction : TransactionBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stateMgr"></param>
        public InitTransaction(IStateMgr stateMgr) : base(stateMgr) { }
    }
}

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// The transaction to handl the operations inside "test logic change" state:
    /// 1: Apply test
    /// 2: Revet
    /// 3: Quit 
    /// </summary>
    class TestLogicModeTrans : TransactionBase
    {
        public TestLogicModeTrans(IStateMgr stateMgr) : base(stateMgr) { }
    }
}

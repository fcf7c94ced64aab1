/*
 * First transaction of a connect flow. It asks the session to select an online path and then
 * always calls ChangeState, switching the operation to Cancel first if selection fails. Its
 * outcome is whatever ChangeState returns, and failures are only logged.
 */
using System.Reflection;

using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// SelectPath transcation
    /// </summary>
    public sealed class SelectPathTransaction : TransactionBase
    {
        #region Logger
        /// <summary>
        /// Logger instance for this class
        /// </summary>
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null) logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                return logger_;
            }
        }
        private static GSRLogger logger_;
        #endregion

        public SelectPathTransaction(GSRStateManager mgr) : base(mgr)
        {
        }

        public SelectPathTransaction(TransactionBase old) : base(old)
        {
        }
        #region Overriden

        public override bool CheckPreconditions()
        {
            Logger.DebugFormat("Check Preconditions");
            // Always true; unlike the other transactions here, it does not require a session
            // connection.
            return true;
        }

        public override void TakeCorrectiveAction()
        {
            // no corrective action available
        }

        public override void Execute()
        {
            Logger.DebugFormat("Execute: select path here.");
            // On failure the operation is set to Cancel before ChangeState; on success the current
            // operation is left unchanged.
            if (!Manager.Session.SelectOnlinePath())            
                Manager.ChangeOperation(StateMachineVerbs.Cancel);           
            // ChangeState runs on both paths, so Succeeded reflects the state change, not the path
            // selection.
            Succeeded = Manager.ChangeState();
        }

        public override bool CheckPostconditions()
        {
            Logger.DebugFormat("Check Postconditions");
            return Succeeded;
        }

        public override void HandleFailureStates()
        {
            Logger.DebugFormat("HandleFailureStates");           
        }

        #endregion
    }
}

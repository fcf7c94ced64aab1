/*
 * Transaction paired with CRCCheckState. It requires an open connection and does no work of its
 * own beyond calling ChangeState, whose result it reports as its outcome. Failures are only
 * logged.
 */
using System.Reflection;

using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;
using TORLELIX.ServicesProvider;
using TORLELIX.Vsx.Globalization;
using TORLELIX.CommonDialog;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// CheckCRC transaction
    /// </summary>
    public sealed class CheckCRCTransaction : TransactionBase
    {
        #region Logger
        /// <summary>
        /// Logger instance for this class
        /// </summary>
        private static GSRLogger Logger
        {
            get
            {
                // Created lazily and named after this class.
                if (logger_ == null) logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                return logger_;
            }
        }
        private static GSRLogger logger_;
        #endregion

        public CheckCRCTransaction(GSRStateManager mgr) : base(mgr)
        {
        }

        public CheckCRCTransaction(TransactionBase old) : base(old)
        {
        }

        #region Overriden

        public override bool CheckPreconditions()
        {
            Logger.DebugFormat("Check Preconditions");
            // A closed session fails the precondition, and no corrective action is offered.
            return Manager.Session.IsConnected;
        }

        public override void TakeCorrectiveAction()
        {
            // no corrective action available
        }

        public override void Execute()
        {
            // The log text mentions program mode, but the only work done is ChangeState, whose
            // result becomes Succeeded.
            Logger.DebugFormat("Execute the action: set controller mode to program.");
            Succeeded = Manager.ChangeState();
        }

        public override bool CheckPostconditions()
        {
            Logger.DebugFormat("Check Postconditions");
            // False unless Execute ran and ChangeState returned true.
            return Succeeded;
        }

        public override void HandleFailureStates()
        {
            // Only logs; the operation is not switched to Cancel or Fail here.
            Logger.DebugFormat("HandleFailureStates");           
        }

        #endregion
    }
}

using System;
using SELDALOR.TransactionManager;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

using SELDALOR.Micro800.Globalization;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// The Micro800 Base Transaction to be executed.
    /// </summary>
    public abstract class SimulationTransactionBase : ITransaction
    {
        #region Class definition
        /// <summary>
        /// The SimulationManager that is associated with this transaction
        /// </summary>
        public SimulationManager Manager { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public SimulationTransactionBase(SimulationManager mgr)
        {
            this.Manager = mgr;
            // The names are fixed from the manager's user action at construction and do not follow
            // later changes.
            UserAction action = this.Manager.CurrentUserAction;
            this.UserActionName = GetUserActionName(action);
            this.UserActionNameToLog = action.ToString();
            this.Succeeded = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SimulationTransactionBase(SimulationTransactionBase old)
        {
            this.Manager = old.Manager;
            // Only the manager is taken from old. The names come from the manager's current user
            // action, and Succeeded starts false again.
            UserAction action = Manager.CurrentUserAction;
            this.UserActionName = GetUserActionName(action);
            this.UserActionNameToLog = action.ToString();
            this.Succeeded = false;
        }

        private string GetUserActionName(UserAction action)
        {
            // Any user action outside the switch gets an empty name.
            string result = string.Empty;

            switch (action)
            {
                case UserAction.Idle:
                    result = ControllerStatusRes.ControllerUserActionNameIdleCaption;
                    break;
                case UserAction.Build:
                    result = ControllerStatusRes.ControllerUserActionNameBuildCaption;
                    break;
                case UserAction.Debug:
                    result = ControllerStatusRes.ControllerUserActionNameDebugCaption;
                    break;
                case UserAction.Download:
                    result = ControllerStatusRes.ControllerUserActionNameDownloadCaption;
                    break;
                case UserAction.Upload:
                    result = ControllerStatusRes.ControllerUserActionNameUploadCaption;
                    break;
                case UserAction.OnlineChange:
                    result = ControllerStatusRes.ControllerUserActionNameOnlineChangeCaption;
                    break;
           }

            return result;
        }

        /// <summary>
        /// Informative name of the user action
        /// </summary>
        public string UserActionName { get; private set; }

        /// <summary>
        /// Informative name of the user action for the logs.
        /// </summary>
        public string UserActionNameToLog { get; private set; }


        /// <summary>
        /// Determines if we were successful during the attempted execution of this action.
        /// </summary>
        public bool Succeeded { get; protected set; }
        #endregion


        #region Abstract Interface
        /// <summary>
        /// Checks whether the preconditions for this transaction have been met or not.
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckPreconditions()
        {
            // Each base method throws NotSupportedException, so a derived transaction has to
            // override every method the transaction manager calls on it.
            throw new NotSupportedException();
        }

        /// <summary>
        /// If the preconditions to run the operation are not met, take a corrective action.
        /// </summary>
        public virtual void TakeCorrectiveAction()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The actual execution of the transaction.
        /// If it fails to Execute, then there is nothing to undo.
        /// </summary>
        public virtual void Execute()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks whether the postconditions for this transaction have been met or not.
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckPostconditions()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Handles the failure of the Micro800 transaction.
        /// </summary>
        public virtual void HandleFailureStates()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Any follow on work to be executed after this transaction.
        /// </summary>
        /// <returns></returns>
        public ITransaction Next()
        {
            // Execute has already advanced the state, so the follow-on comes from the new state.
            // For example, once the yield transaction has moved to ZalveLiaOperationUnderway with
            // Go, this returns null.
            return this.Manager.NextTransaction();
        }

        #endregion
    }
}

using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.Micro800Controller;
using SELDALOR.Micro800.Globalization;
using SELDALOR.TransactionManager;
using SELDALOR.CCWShellUtilities;
using ZalveLia.ObviFen.Internal.Control;
using System;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// Base class of transactions to work in RMD.
    /// </summary>
    public class TransactionBase : ITransaction
    {
        protected object _syncroObj;

        protected TransactionBase(IStateMgr stateMgr)
        {
            if (stateMgr == null)
            {
                // Every transaction reads Manager without a null check, so a null manager is
                // rejected here.
                throw new ArgumentNullException();
            }

            Manager = stateMgr;
            _syncroObj = new object();
        }

        /// <summary>
        /// Get the state manager with more information and it's not limited to RM Download purpose only.
        /// The Activate RMC command uses it.
        /// </summary>
        protected RmcStateMgr RmcStateManager
        {
            // Null when the manager is not an RmcStateMgr; IsOnline and the uncommitted-change
            // checks then throw.
            get { return Manager as RmcStateMgr; }
        }

        #region IsOnline, IsRmcAvailable
        /// <summary>
        /// Check the RMD state machine and see if the controller is already online.
        /// </summary>
        protected virtual bool IsOnline
        {
            get
            {
                return RmcStateManager.IsOnline;
            }
        }

        protected virtual bool IsRmcAvailable
        {
            get
            {
                return RmdUtilities.IsRmcAvailable();
            }
        }

        #region CCW Utilities
        protected virtual ConnectedController ConnectedController
        {
            get
            {
                return ConnectedController.Instance;
            }
        }

        protected virtual IIsa5ResourceImageInfo PreviousImageInfo
        {
            get
            {
                return Micro800Utility.GetPreviousCompiledImageInfo();
            }
        }

        protected virtual IIsa5ResourceImageInfo CompiledImageInfo
        {
            get
            {
                return Micro800Utility.GetCompiledImageInfo();
            }
        }

        protected virtual IIsa5ResourceImageInfo RunningImageInfo
        {
            get { return ConnectedController.Instance.RunningImageInfo; }
        }        
        #endregion CCW Utilities

        #endregion

        public bool UserCancelled { get; protected set; }
        
        #region IStateMachineTransaction Members

        public IStateMgr Manager { get; private set; }

        public string UserActionName
        {
            get
            {
                switch (Manager.CurrentUserAction)
                {
                    case UserAction.EnterRmc:
                        return PresentationAndUIRes.RmcActionNameEnterRmc;

                    case UserAction.QuitRmc:
                        return PresentationAndUIRes.RmcActionNameQuitRmc;

                    case UserAction.EnterTestLogic:
                        return PresentationAndUIRes.RmcActionNameTestLogicChanges;

                    case UserAction.QuitTestLogic:
                        return PresentationAndUIRes.RmcActionNameQuitTest;

                    case UserAction.RevertLogic:
                        return PresentationAndUIRes.RmcActionNameRevertChanges;

                    default:
                        // Actions with no mapped name give an empty string.
                        return String.Empty;
                }
            }
        }

        public bool Succeeded { get; protected set; }

        public virtual bool CheckPreconditions()
        {
            return true;
        }

        public virtual void TakeCorrectiveAction()
        {
            // Everyone has nothing to take.
        }

        public virtual void Execute()
        {
            Succeeded = Manager.ChangeState();
        }

        public virtual bool CheckPostconditions()
        {
            return Succeeded;
        }

        public virtual void HandleFailureStates()
        {
        }

        public virtual ITransaction Next()
        {
            return Manager.NextTransaction();
        }

        #endregion
    }

    /// <summary>
    /// Utility class for uncommitted changes transactions.
    /// </summary>
    abstract class UncommittedTrans : TransactionBase
    {
        protected System.Threading.SynchronizationContext syncContext;

        protected UncommittedTrans(IStateMgr stateMgr) : base(stateMgr) 
        {
            // Captured on the constructing thread for the blocking dialog in PromptAndGetChoice.
            syncContext = System.Threading.SynchronizationContext.Current;
        }

        /// <summary>
        /// Show the RMC options window to the user.
        /// </summary>
        /// <returns>User's choice.</returns>
        protected virtual RmcAction PromptAndGetChoice()
        {
            CustomControls.CommandLinkItem selectedOption = null;
            syncContext.Send(new System.Threading.SendOrPostCallback(
                              (o) =>
                              {
                                  CustomControls.CommandLinkDialog rmcOptionWindow = ShowRmcOptionWindow();
                                  selectedOption = rmcOptionWindow.SelectedItem;
                              }), null);
            // A closed window with no selection counts as Cancel.
            return (selectedOption != null) ? (RmcAction)selectedOption.CommandID : RmcAction.Cancel;
        }

        /// <summary>
        /// Show the RMC options window to the user.
        /// To be overriden by derived classes.
        /// </summary>
        /// <returns>Handle to show the window.</returns>
        protected abstract SELDALOR.CustomControls.CommandLinkDialog ShowRmcOptionWindow();

        /// <summary>
        /// Execute the RMC action the user has selected.
        /// To be overriden by derived classes.
        /// </summary>
        /// <param name="result">User decision.</param>
        protected abstract void ExecuteRmcAction(RmcAction result);

        /// <summary>
        /// Execute uncommitted changes trasnaction: Show the RMC menu and execute the selected action.
        /// </summary>
        public override void Execute()
        {
            if (RmcStateManager.HaveUncommittedChanges(ConnectedController))
            {
                RmcAction result = PromptAndGetChoice();
                ExecuteRmcAction(result);
            }

            // The state advances whether or not there were uncommitted changes or a choice was
            // made.
            Succeeded = Manager.ChangeState();
        }
    }

    /// <summary>
    /// Prompts nothing because for EnterRMC mode there is no user choice; it only flags entering test mode
    /// when needed. See UncommittedTrans transaction for RMC mode for alternative.
    /// </summary>
    class EnterRmcUncommittedTrans : UncommittedTrans
    {
        public EnterRmcUncommittedTrans(IStateMgr stateMgr)
            : base(stateMgr)
        {}

        protected override RmcAction PromptAndGetChoice()
        {
            return RmcAction.Cancel;
        }

        protected override CustomControls.CommandLinkDialog ShowRmcOptionWindow()
        {
            return null;
        }

        protected override void ExecuteRmcAction(RmcAction result)
        {
        }

        public override void Execute()
        {
            // Test mode is flagged only for changes that are uncommitted yet already tested;
            // untested changes leave it off.
            if (RmcStateManager.HaveUncommittedChanges(ConnectedController) &&
                !RmcStateManager.HaveUntestedChanges(PreviousImageInfo, CompiledImageInfo, RunningImageInfo))
            {
                RmcStateManager.EnterTestMode = true;
            }

            Succeeded = Manager.ChangeState();
        }
    }
}

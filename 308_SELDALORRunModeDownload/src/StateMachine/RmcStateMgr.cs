/*
 * Drives run-mode-change actions by turning each public request into a UserAction handed to the
 * base state machine's InitiateUserAction, and exposes controller and project checks for the
 * run-mode-change flow. Entering or quitting first records whether uncommitted changes should be
 * detected, and quitting also records whether debugging should stop, so these values are in place
 * before the action starts. The uncommitted and untested change checks ask RmdUtilities and keep
 * the answer in nullable fields that this class never clears.
 */
using System.Reflection;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Internal.Control;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Logger;
using SELDALOR.Micro800Controller;
using SELDALOR.RunModeDownload.StateMachine.State;
using SELDALOR.TransactionManager;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using ZalveLia.JALRITO.ClientBase.Rmdd;

namespace SELDALOR.RunModeDownload.StateMachine
{
    public class RmcStateMgr : StateMgrBase
    {
        public RmcStateMgr()
        {
            
        }
        private static CCWLogger logger = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public override CCWLogger Logger
        {
            get { return logger; }
        }

        private bool _detectUncommittedChange;

        internal virtual bool DetectUncommittedChange
        {
            get { return _detectUncommittedChange; }
        }

        protected virtual bool IsCompilationUptodate()
        {
            // A dirty solution item counts as out of date without asking the controller at all.
            if (SolutionItemsUtil.CheckForDirty())
            {
                return false;
            }

            return ConnectedController.Instance.IsCompilationUpToDate;
        }

        protected virtual bool IsRmcInProcess()
        {
            return RmdFacade.GetRmdStatusQuerier().IsInRmd();
        }

        internal bool StopDebugging { get; set; }
        internal bool EnterTestMode { get; set; }
        internal bool GoOffline { get; set; }

        private bool? haveUncommittedChanges;
        /// <summary>
        /// Check if controller have uncommitted changes
        /// </summary>
        /// <param name="connectedController"></param>
        /// <returns></returns>
        internal bool HaveUncommittedChanges(IMicro800ConnectedController connectedController)
        {
            // Once a result is stored it is returned as is, even if DetectUncommittedChange has
            // changed since.
            if (haveUncommittedChanges.HasValue)
            {
                return haveUncommittedChanges.Value;
            }
            // With detection off the answer is false and nothing is stored, so a later call with
            // detection on still queries the controller.
            if (!DetectUncommittedChange)
            {
                return false;
            }
            haveUncommittedChanges = RmdUtilities.HaveUncommittedChanges(connectedController);
            return (haveUncommittedChanges.HasValue && haveUncommittedChanges.Value) ? true : false;
        }

        private bool? haveUntestedChanges;
        internal bool HaveUntestedChanges(IIsa5ResourceImageInfo previousImageInfo, IIsa5ResourceImageInfo compiledImageInfo, IIsa5ResourceImageInfo runningImageInfo)
        {
            if (haveUntestedChanges.HasValue)
            {
                return haveUntestedChanges.Value;
            }
            // This check has no detection switch; once a value is stored, later calls return it
            // whatever image infos they pass.
            haveUntestedChanges = RmdUtilities.HaveUntestedChanges(previousImageInfo, compiledImageInfo, runningImageInfo);
            return (haveUntestedChanges.HasValue && haveUntestedChanges.Value) ? true : false;
        }

        internal virtual bool IsOnline
        {
            get { return ConnectedController.Instance.IsOnline; }

        }

        public bool EnterRmc(bool detectUncommittedChange)
        {
            _detectUncommittedChange = detectUncommittedChange;
            // The detection flag is stored before the action starts so that anything run by
            // InitiateUserAction reads the new value.
            return InitiateUserAction(UserAction.EnterRmc);
        }

        public bool QuitRmc(bool detectUncommittedChange, bool stopDebug = false)
        {
            // Both values are set before InitiateUserAction and stay set even if the machine is
            // busy and the action is refused.
            StopDebugging = stopDebug;
            _detectUncommittedChange = detectUncommittedChange;
            return InitiateUserAction(UserAction.QuitRmc);
        }

        public bool EnterTestLogic()
        {
            return InitiateUserAction(UserAction.EnterTestLogic);
        }

        public bool QuitTestLogic()
        {
            return InitiateUserAction(UserAction.QuitTestLogic);
        }

        public bool AcceptLogic()
        {
            return InitiateUserAction(UserAction.AcceptLogic);
        }

        public bool RevertLogic()
        {
            return InitiateUserAction(UserAction.RevertLogic);
        }

    }
}

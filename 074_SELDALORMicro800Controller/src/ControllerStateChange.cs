/*
 * Event arguments for a controller state change: a hint about what changed, the current
 * SystemStatus snapshot and the user action in progress. The static DetectControllerStateChange
 * compares two snapshots and folds mode and password-protection differences into a single hint.
 * The other properties read the stored snapshot each time they are accessed, except
 * CurrentConfigSolutionTarget, which throws NotSupportedException. GetCopyOfCurrStatus returns a
 * DeepCopy of the snapshot.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace SELDALOR.Micro800Controller
{
    public sealed class ControllerStateChange : EventArgs, IControllerStateChange
    {
        #region Fields

        #endregion Fields

        #region Public Methods

        public ControllerStateChange(ControllerStateChangeHint hint, SystemStatus currState, UserAction currAction)
        {
            this.Hint = hint;
            this.CurrentState = currState;
            this.CurrentUserAction = currAction;
        }

        /// <summary>
        /// Internal, so code outside the assembly sees the status only through the derived
        /// properties or GetCopyOfCurrStatus.
        /// </summary>
        internal SystemStatus CurrentState { get; private set; }

        public ControllerStateChangeHint Hint { get; private set; }
        public UserAction CurrentUserAction { get; private set; }
        public ConfigSolutionsTarget CurrentConfigSolutionTarget
        {
            get { throw new NotSupportedException(); }
        }

        public OperatingState CurrentOperatingState
        {
            get
            {
                return this.GetOperatingState();
            }
        }

        public ControllerMode CurrentControllerMode
        {
            get
            {
                return this.GetControllerMode();
            }
        }

        public MechSwitchPosition CurrentMechSWPosition
        {
            get
            {
                return this.GetMechSWPosition();
            }
        }

        public bool IsMajorErrorHalted
        {
            get { return this.CurrentState.HasMajorError; }
        }

        public bool IsRemote
        {
            get { return this.CurrentState.InRemote; }
        }

        public bool IsPasswordProtected
        {
            get { return this.CurrentState.IsProtected; }
        }
        #endregion properties that are needed by AD

        #region Private Methods

        /// <summary>
        /// Builds one hint from two independent tests. A mode change alone gives ModeChanged, a
        /// protection change alone gives ProtectionChanged, both give ModeAndProtectionChanged, and
        /// neither gives NoChange.
        /// </summary>
        internal static ControllerStateChangeHint DetectControllerStateChange(SystemStatus currState, SystemStatus prevState)
        {
            ControllerStateChangeHint hint = ControllerStateChangeHint.NoChange;

            if (InternalCMChanged(currState, prevState) || MechanicalSwitchChanged(currState, prevState))
            {
                hint = ControllerStateChangeHint.ModeChanged;
            }

            if (PwdProtectChanged(currState, prevState))
            {
                // The protection test runs after the mode test and upgrades its result. For
                // example, a hint already set to ModeChanged becomes ModeAndProtectionChanged.
                hint = hint == ControllerStateChangeHint.NoChange ? ControllerStateChangeHint.ProtectionChanged : ControllerStateChangeHint.ModeAndProtectionChanged;
            }

            return hint;
        }
        private static bool InternalCMChanged(SystemStatus currState, SystemStatus prevState)
        {
            // internal mode changed from Run to Stop - sometimes controller programmatically goes into stop mode
            // e.g. due to failure in onreset, controller kills all tasks an goes into stop mode
            // sometimes, there is a controller mode change (Run to Fault Stop, for example) but the controller does not kill all
            // tasks and remains running. So we need to check to see if there was really a mode change. For now, a mode change
            // is possible on only certain flags:  faulted, InDownload or InProgramMode;

            if (currState.InternalControllerMode != prevState.InternalControllerMode)
            {

                // Each XOR is true when exactly one snapshot has the flag. A change in
                // InternalControllerMode where IsFaulted, IsInDownload and IsInProgramMode all
                // match still returns false.
                if (currState.IsFaulted ^ prevState.IsFaulted)
                    return true;
                if (currState.IsInDownload ^ prevState.IsInDownload)
                    return true;
                if (currState.IsInProgramMode ^ prevState.IsInProgramMode)
                    return true;
            }

            return false;
        }

        private static bool MechanicalSwitchChanged(SystemStatus currState, SystemStatus prevState)
        {
            // Any difference in switch position counts as a mode change, even when the internal
            // mode is unchanged.
            return !(currState.MechanicalSwitchPosition == prevState.MechanicalSwitchPosition);
        }

        private static bool PwdProtectChanged(SystemStatus currState, SystemStatus prevState)
        {
            return !(currState.PasswordProtected == prevState.PasswordProtected);
        }

        private OperatingState GetOperatingState()
        {
            // Faulted outranks Download, so a status that is both faulted and in download reports
            // Faulted.
            if (CurrentState.IsFaulted)
            {
                return OperatingState.Faulted;
            }
            if (CurrentState.IsInDownload)
            {
                return OperatingState.Download;
            }
            return OperatingState.OK;
        }
        private ControllerMode GetControllerMode()
        {
            // The mode is Unknown whenever the controller is faulted or downloading, and also when
            // it is OK but neither the run nor the program flag is set. Run wins if both flags are
            // set.
            if ((CurrentOperatingState == OperatingState.OK))
            {
                if (CurrentState.IsInRunMode)
                {
                    return ControllerMode.Run;
                }
                if (CurrentState.IsInProgramMode)
                {
                    return ControllerMode.Program;
                }
            }
            return ControllerMode.Unknown;
        }

        private MechSwitchPosition GetMechSWPosition()
        {
            // Run is the fallback when neither remote nor hard program is set; remote outranks
            // program.
            MechSwitchPosition mechSwitchPos = MechSwitchPosition.Run;

            if (CurrentState.InRemote)
            {
                mechSwitchPos = MechSwitchPosition.Remote;
            }

            else if (CurrentState.InHardProgram)
            {
                mechSwitchPos = MechSwitchPosition.Program;
            }

            return mechSwitchPos;
        }

        #endregion Private Methods

        #region interface methods required for design
        //hasMajorFault, command to clear fault
        //hasMajorFault, command to scroll MinorFaults
        //mechSW, password,

        public bool IsOperational
        {
            get { return this.CurrentState.IsOperational; }
        }

        public bool IsResourceStarted
        {
            get { return this.CurrentState.IsResourceStarted; }
        }

        public SystemStatus GetCopyOfCurrStatus()
        {
            // The cast to CIPObject reaches DeepCopy. Casting the result back throws
            // InvalidCastException if DeepCopy returns some other type.
            return (SystemStatus)((CIPObject)this.CurrentState).DeepCopy();
        }

        #endregion
    }
}

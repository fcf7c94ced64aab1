using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ModelInterface.Comms
{
    /// <summary>
    /// An OnlineDeviceState object flags state the online device
    /// </summary>
    public class OnlineDeviceState
    {
        /// <summary>
        /// Current Device Mode
        /// </summary>
        private SystemStatusValueConsts.DeviceModes curMode_;

        /// <summary>
        /// Current Device Error Type;
        /// </summary>
        private SystemStatusValueConsts.ErrorTypes curErrorType_;

        /// <summary>
        /// Current Device Verified State;
        /// </summary>
        private SystemStatusValueConsts.VerfiedStates curVerifiedStates_;

        /// <summary>
        /// Gets the current mode
        /// </summary>
        /// <value>The current mode.</value>
        public SystemStatusValueConsts.DeviceModes CurrentMode
        {
            get
            {
                return curMode_;
            }
        }

        /// <summary>
        /// Gets the type of the current error.
        /// </summary>
        /// <value>The type of the current error.</value>
        public SystemStatusValueConsts.ErrorTypes CurrentErrorType
        {
            get
            {
                return curErrorType_;
            }
        }

        /// <summary>
        /// Returns the verified state captured when this snapshot was built. It is never refreshed.
        /// </summary>
        public SystemStatusValueConsts.VerfiedStates CurrentVerifiedState
        {
            get 
            {
                return curVerifiedStates_;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineDeviceState"/> class.
        /// </summary>
        public OnlineDeviceState(IConfigObject systemStatus)
        {
            // Only a system status object is accepted. A key that does not start with the system
            // status file prefix throws. The message keeps its "{0}" placeholder unformatted.
            if (!systemStatus.Key.StartsWith(CIPDefConsts.CIP_SystemStatusFile))
            {
                throw new System.Exception("Wrong object {0} for online device state.");
            }

            // The three values are copied once from the config object, so this instance is a fixed
            // snapshot and later changes to systemStatus do not reach it.
            curMode_ =  (SystemStatusValueConsts.DeviceModes)systemStatus.GetCIPDataType(SystemStatusFullNames.InternalMode).RealValue;
            curErrorType_ = (SystemStatusValueConsts.ErrorTypes)systemStatus.GetCIPDataType(SystemStatusFullNames.ErrorState).RealValue;
            curVerifiedStates_ = (SystemStatusValueConsts.VerfiedStates)systemStatus.GetCIPDataType(SystemStatusFullNames.VerifiedState).RealValue;
        }

        /// <summary>
        /// Compare all status: Mode, Error, Verified state
        /// </summary>
        public bool Compare(OnlineDeviceState stateToCompare)
        {
            // Two states match only when mode, error type and verified state are all equal.
            // stateToCompare must not be null.
            if (this.CurrentMode == stateToCompare.CurrentMode &&
                this.CurrentErrorType == stateToCompare.CurrentErrorType &&
                this.CurrentVerifiedState == stateToCompare.CurrentVerifiedState)
            {
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            // Formats the state as "Mode-Error-Verified". It uses the enum names.
            return string.Format("{0}-{1}-{2}", CurrentMode, CurrentErrorType, CurrentVerifiedState);
        }
    }
}

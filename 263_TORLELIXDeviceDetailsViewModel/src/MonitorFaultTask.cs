/*
 * Polls a device's fault log and publishes the newest major fault type and fault code. Execute
 * takes the online session as its state. It fetches the fault log file on the first call and
 * re-uploads that cached object on later calls, then reads log entry 0. Both properties raise the
 * shared MajorFaultChanged event only when their value actually changes.
 */
namespace TORLELIX.DeviceDetailsViewModel
{
    using System;

    using ModelInterface;
    using ModelInterface.Common;

    using UIFramework.ScannerTask;

    using Utility;

    /// <summary>
    /// Monitor Fault Task
    /// </summary>
    public class MonitorFaultTask : MonitorTaskBase
    {
        /// <summary>
        /// The latest Log index is 0 (0 is base for 1 computation)
        /// </summary>
        private const byte latestFaultIndex = 0;

        /// <summary>
        /// The current major fault type
        /// </summary>
        private byte currentMajorFaultType_;

        /// <summary>
        /// Gets or sets the currentMajorFaultType_.
        /// </summary>
        public byte CurrentMajorFaultType
        {
            get
            {
                return currentMajorFaultType_;
            }

            set
            {
                // The inequality check stops repeated polls that return the same value from
                // raising MajorFaultChanged, so subscribers only hear about real changes.
                if (currentMajorFaultType_ != value)
                {
                    currentMajorFaultType_ = value;

                    if (MajorFaultChanged != null)
                    {
                        MajorFaultChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// The current fault code
        /// </summary>
        private byte currentFaultCode_;

        /// <summary>
        /// Gets or sets the currentFaultCode_.
        /// </summary>
        public byte CurrentFaultCode
        {
            get
            {
                return currentFaultCode_;
            }

            set
            {
                if (currentFaultCode_ != value)
                {
                    currentFaultCode_ = value;

                    if (MajorFaultChanged != null)
                    {
                        MajorFaultChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// latest major fault code is changed.
        /// </summary>
        public event EventHandler<EventArgs> MajorFaultChanged;

        /// <summary>
        /// The fault file that contain fault log information
        /// </summary>
        private ICIPFile faultFile_;

        /// <summary>
        /// Monitor task execute interface
        /// </summary>
        /// <param name="state">object.</param>
        public override void Execute(Object state)
        {
            IOnlineSession session = state as IOnlineSession;
            // uploadResult starts true because the first call gets the file straight from
            // UploadCIPObject with no separate success flag, and should go on to read it.
            bool uploadResult = true;
            if (session != null)
            {
                // The first call creates faultFile_ from the fault log definition. Later calls
                // refresh the cached object in place, and a false result skips the read so the
                // last published values stay.
                if (faultFile_ == null)
                {
                    faultFile_ = session.UploadCIPObject(CIPDefConsts.CIP_FaultLogFile) as ICIPFile;
                }
                else
                {
                    uploadResult = session.UploadCIPObject(faultFile_);
                }

                if (faultFile_ != null)
                {
                    if (uploadResult)
                    {
                        // latestFaultIndex (0) fills the index placeholder in the name format,
                        // which selects the newest log entry. RealValue is cast to byte.
                        byte currentFaultValue = (byte)faultFile_.GetCIPDataType(string.Format(FaultLogLinkObjectFullNames.OverAllError, latestFaultIndex)).RealValue;
                        byte faultType = FaultInfoUtil.GetMajorFaultType(currentFaultValue);
                        // A major type of 0 means no fault, so both properties reset to 0.
                        // Otherwise the type also fills the second placeholder to pick which
                        // per-type fault value to read.
                        if (faultType != 0)
                        {
                            string faultCodeFullName = string.Format(FaultLogLinkObjectFullNames.FaultLogCodeByType, latestFaultIndex, faultType);
                            byte faultValue = (byte)faultFile_.GetCIPDataType(faultCodeFullName).RealValue;
                            byte faultCode = FaultInfoUtil.GetFaultCodeByTypeAndValue(faultType, faultValue);
                            // Type is set before code, so when both change MajorFaultChanged fires
                            // twice. A handler on the first event sees the new type with the old
                            // code.
                            CurrentMajorFaultType = faultType;
                            CurrentFaultCode = faultCode;
                        }
                        else
                        {
                            CurrentMajorFaultType = 0;
                            CurrentFaultCode = 0;
                        }
                    }
                }
            }
        }
    }
}

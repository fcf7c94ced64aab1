using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Linq;
using System.Windows;
using TORLELIX.CommonDialog;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Vsx.Globalization;
using TORLELIX.Logger;
using TORLELIX.Utility;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// This implements the verify safety action.
    /// </summary>
    public sealed class VerifySafetyTransaction : TransactionBase
    {
        /// <summary>
        /// Default timeout for revert ready state
        /// </summary>
        const int TimeOut = 10000;

        /// <summary>
        /// Loop interval in milliseconds for checking ready state 
        /// </summary>
        const int LoopInterval = 1000;

        /// <summary>
        /// Static logger object
        /// </summary>
        static GSRLogger logger_;

        /// <summary>
        /// Set only by TakeCorrectiveAction, so the first precondition check always fails and the
        /// wait loop runs.
        /// </summary>
        private bool isRevertReady_;

        /// <summary>
        /// Static logger object
        /// </summary>
        GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mgr">State Machine controller interface</param>
        public VerifySafetyTransaction( GSRStateManager mgr )
            : base( mgr )
        {
        }

        public VerifySafetyTransaction(TransactionBase old):
            base (old)
        {
        }

        /// <summary>
        /// Check if the precondition is true before execute the action
        /// </summary>
        /// <returns>True means the precondition is true</returns>
        public override bool CheckPreconditions()
        {
            Logger.DebugFormat("Check Preconditions");

            // Are we on-line and in normal operation mode?
            return (Manager.Session.IsOnline && isRevertReady_);
        }

        /// <summary>
        /// Once the precondition have failed, it is important to take corrective action
        /// instead of just letting the transition execution step happen.
        /// </summary>
        public override void TakeCorrectiveAction()
        {
            if (!Manager.Session.IsOnline)
            {
                return;
            }

            // wait up to 10 seconds until guardlogic_IOM212DeviceD is revert ready
            int elapse = 0;
            // Polls at most TimeOut / LoopInterval = 10 times, one second apart, so about 10
            // seconds in all.
            for (; elapse < TimeOut; elapse += LoopInterval)
            {
                isRevertReady_ = IsRevertReady();
                if (isRevertReady_)
                {
                    break;
                }

                Thread.Sleep(LoopInterval);
            }

            // elapse reaches TimeOut only when no poll found the device ready; the logged value is
            // in milliseconds, e.g. 10000.
            if (elapse >= TimeOut)
            {
                Logger.DebugFormat("Revert is still not ready after elapse {0} seconds.", elapse);
            }
        }

        /// <summary>
        /// Once preconditions are met, we can do the action.
        /// </summary>       
        public override void Execute()
        {
            Logger.DebugFormat("Execute: compare offline safety with online safety.");

            // isRevertReady_ is checked again because the wait above can end without the device
            // being ready.
            if (isRevertReady_ && CompareSafetyConfigurations())
            {
                Succeeded = Manager.ChangeState();
            }
        }

        /// <summary>
        /// Sometimes, we need to check if the action was successfully done in order
        /// to know where we need to go.
        /// </summary>
        /// <returns>True means action completed other-wise fail.</returns>
        public override bool CheckPostconditions()
        {
            Logger.DebugFormat("Check Postconditions");

            return Succeeded;
        }

        /// <summary>
        /// Stop transaction if online, and say there is a failure;
        /// or just give message of offline failure.
        /// </summary>
        public override void HandleFailureStates()
        {
            Logger.DebugFormat("HandleFailureStates");

            HandleOfflineFailure(Manager.Session.IsOnline);

            if (Manager.Session.IsOnline)
            {
                StopTransaction();
            }
        }

        /// <summary>
        /// Compare configurations and pop-up warning message to notify user the outcome.
        /// </summary>
        private bool CompareSafetyConfigurations()
        {
            // Upload safety configuration object from device
            List<IConfigObject> revertedSafetyConfig = new List<IConfigObject>();
            bool revertedStatus = true;

            List<IConfigObject> offlineSafetyConfig = Manager.DataMgr.ActiveDeviceConfiguration.SafetyConfig;
            foreach (IConfigObject offlineSafety in offlineSafetyConfig)
            {
                var cipSafety = offlineSafety as ICIPSafetyConfigFile;

                // skip processor module file
                if (cipSafety != null && cipSafety.FileKind == SafetyFileKind.ProcessorModule)
                {
                    // The processor module file is not uploaded back, and GenerateSafetyConfigCrc
                    // skips it too, so both CRCs cover the same set of files.
                    continue;
                }

                IConfigObject revertSafetyObj = Manager.Session.UploadRevertedCIPObject(offlineSafety.Key);
                Logger.DebugFormat("Upload inverted safety file{0}.", offlineSafety.Key);
                // A null upload result is added as it is; the CRC step skips it, so it drops out
                // of the reverted CRC and the comparison fails.
                revertedSafetyConfig.Add(revertSafetyObj);
            }
            
            var offlineCRC = GenerateSafetyConfigCrc(offlineSafetyConfig);
            // Saved for RunModeTransaction, which shows it in its success message.
            Manager.CurrentSafetyConfigCrc = offlineCRC;

            var revertedCRC = GenerateSafetyConfigCrc(revertedSafetyConfig);
            revertedStatus = offlineCRC == revertedCRC;

            // The device is told the result before the user sees any message.
            SendComparisonAcknowledgement(revertedStatus);

            if (revertedStatus == false)
            {
                // Warn the user about the verification failure
                string msg = string.Format(CommsRes.SafetyComparisionFailed, UserActionName, offlineCRC, revertedCRC);

                CommonMessageBox.Show(msg, MessageBoxButton.OK, MessageBoxImage.Stop);
            }

            return revertedStatus;
        }

        /// <summary>
        /// The CRC covers, for each safety file in list order, the processor byte, the file-kind
        /// byte and then the user data, so the same files in a different order give a different
        /// CRC. An empty list gives the CRC of zero bytes.
        /// </summary>
        public ushort GenerateSafetyConfigCrc(List<IConfigObject> safetyObjs)
        {
            List<byte> cipData = new List<byte>();

            ICIPSafetyConfigFile cipSafety;
            foreach (var obj in safetyObjs)
            {
                cipSafety = obj as ICIPSafetyConfigFile;
                // skip non-safety objects and processor module file
                if (cipSafety == null || cipSafety.FileKind == SafetyFileKind.ProcessorModule)
                {
                    continue;
                }

                cipData.Add((Byte)cipSafety.Processor);
                cipData.Add((Byte)cipSafety.FileKind);

                //Write the user data
                cipData.AddRange(cipSafety.ConfigUserData);
            }
            return CRCCalculator.CalculateCRC(cipData.ToArray());
        }

        private bool IsRevertReady()
        {
            IConfigObject systemStatus = Manager.Session.UploadCIPObject(CIPDefConsts.CIP_SystemStatusFile);

            if (systemStatus != null)
            {
                ICIPDataType safetyConfigState = systemStatus.GetCIPDataType(SystemStatusFullNames.SafetyConfigState);
                // RealValue is cast straight to the enum, so a value outside the enum still
                // compares unequal to RevertAvailable and reads as not ready.
                var state = (SystemStatusValueConsts.RevertStates)safetyConfigState.RealValue;
                return (state == SystemStatusValueConsts.RevertStates.RevertAvailable);
            }

            // A failed status read counts as not ready, and the wait loop keeps polling.
            return false;
        }

        private void SendComparisonAcknowledgement(bool result)
        {
            IConfigObject systemStatus = Manager.Session.UploadCIPObject(CIPDefConsts.CIP_SystemStatusFile);

            if (systemStatus != null)
            {
                ICIPDataType ackState = systemStatus.GetCIPDataType(SystemStatusFullNames.AcknowledgementState);
                // A mismatch is acknowledged as TimedOut and a match as Starting.
                var state = SystemStatusValueConsts.AckStates.TimedOut;
                if (result)
                {
                    state = SystemStatusValueConsts.AckStates.Starting;
                }

                // The status object is written back whole, with only the acknowledgement field
                // changed from what was just read.
                ackState.Value = ((Byte)state).ToString();
                Manager.Session.DownloadCIPObject(systemStatus);
            }
        }
    }
}

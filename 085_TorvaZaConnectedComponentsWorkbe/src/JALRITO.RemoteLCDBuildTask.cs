/*
 * Collects remote LCD configuration problems for devices that support a remote LCD. Execute first
 * validates the boot message display time and text from the boot-message config object. It then
 * validates the backlight time from the LCD config object when that object's mode bits select
 * interval mode, and finally appends whatever the remote LCD validator has in its Errors and
 * Warnings. The two object lookups are independent, so a missing object only skips its own checks.
 * Every message passes through LogError, which prefixes the remote LCD caption and sets the path
 * to RemoteLCD.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.RemoteLCD;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.RemoteLCD;
using System;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    [Export(typeof(ICCWBuildTask))]
    public class RemoteLCDBuildTask : Micro800BuildTask
    {
        public RemoteLCDBuildTask()
            : base() { }

        //
        // Validate boot message time and boot message
        //
        public override List<Micro800BuildError> Execute()
        {
            // Unsupported devices get null, not an empty list.
            if (BuildTaskHelper.IsSupportRemoteLCD() == false)
                return null;

            RemoteLCDBootMessageConfig remoteLcdBootMsgConfigObject = DeviceInfo.Instance.FindObject(
                    SuperTDBConstants.GUID_RemoteLCDBootConfig, 
                    ushort.MaxValue) as RemoteLCDBootMessageConfig;
            
            List<Micro800BuildError> errors = new List<Micro800BuildError>();

            if (null != remoteLcdBootMsgConfigObject)
            {
                //validate boot message time
                string timeWarning = RemoteLCDValidator.ValidateBootMessageDisplayTime(remoteLcdBootMsgConfigObject.CBM_Time);
                // Null and empty both count as valid here, and each non-empty result becomes an
                // error.
                if (!string.IsNullOrEmpty(timeWarning))
                    LogError(errors, timeWarning, CCWBuildErrorType.Error);

                //validate boot message text
                string bootMsgWarning = RemoteLCDValidator.ValidateBootMessageText((RemoteLCD_CBM_FONT)remoteLcdBootMsgConfigObject.CBMFont,
                                                                                    remoteLcdBootMsgConfigObject.BootMessage);
                if (!string.IsNullOrEmpty(bootMsgWarning))
                    LogError(errors, bootMsgWarning, CCWBuildErrorType.Error);
            }

            RemoteLCDConfig remoteLcdConfigObject = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_RemoteLCDConfig, 
                ushort.MaxValue) as RemoteLCDConfig;

            if (null != remoteLcdConfigObject)
            {
                //validate backlight time
                if (IsBacklightModeInterval(remoteLcdConfigObject))
                {
                    string backlightTimeWarning = RemoteLCDValidator.ValidateBacklightTime(remoteLcdConfigObject.BacklightTime);
                    if (!string.IsNullOrEmpty(backlightTimeWarning))
                        LogError(errors, backlightTimeWarning, CCWBuildErrorType.Error);
                }
            }

            // errors
            foreach (string errorString in RemoteLCDValidator.Errors)
            {
                LogError(errors, errorString, CCWBuildErrorType.Error);
            }

            // warnings
            foreach (string warningString in RemoteLCDValidator.Warnings)
            {
                LogError(errors, warningString, CCWBuildErrorType.Warning);
            }

            return errors;
        }

        private bool IsBacklightModeInterval(RemoteLCDConfig remoteLcdObject)
        {
            // Only the low three bits of ControlWord hold the mode, and only the value 1 counts as
            // interval: 0x0009 masks to 1 and passes, while 0x0003 masks to 3 and fails.
            return ((remoteLcdObject.ControlWord & 0x0007) == 1);
        }
        
        //
        // log error
        //
        private void LogError(List<Micro800BuildError> results, string errorMsg, CCWBuildErrorType errorType)
        {
            FeaturePageBuildError featurePageError = new FeaturePageBuildError();
            featurePageError.Type = errorType;
            featurePageError.Description =
PresentationAndUIRes.DeviceInfoTreeRemoteLCDCaption                                            + ": " + errorMsg;
            // Formatting with a single argument just yields the literal RemoteLCD.
            featurePageError.ErrorPath = string.Format("{0}", "RemoteLCD");
            results.Add(featurePageError);
        }
    }
}

/*
 * Builds the LCD module's build-error list for Micro-810 devices only. Execute looks up the LCD
 * device object and checks its backlight on-time when the control flags call for it. It then
 * appends every message the LCD module validator has collected in its Errors and Warnings.
 * LogError wraps each message in a feature-page error tagged with the LCD module caption and path.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.LCDModule;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    [Export(typeof(ICCWBuildTask))]
    public class Micro810_LCDModuleBuildTask : Micro800BuildTask
    {
        public Micro810_LCDModuleBuildTask()
            : base() { }

        //
        // for Micro-810 device only
        // Execute back light on time validation logic and return error list for LCD module
        //
        public override List<Micro800BuildError> Execute()
        {
            //check if it is Micro810 device
            if (!SuperTDB.Instance.IsMicro810)
            {
                // Other devices get null rather than an empty list.
                return null;
            }

            List<Micro800BuildError> results = new List<Micro800BuildError>();

            // The 'as' cast gives null when the object is missing or is of another type, and a
            // null object skips the backlight check below.
            LCDObject lcdObject = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_LCDOBJ, 
                ushort.MaxValue) as LCDObject;

            // BKTM is validated only when BACKON is set and BACKTIME is clear; any other
            // combination of these flags leaves it unchecked.
            if (lcdObject != null && lcdObject.Control.BACKON && !lcdObject.Control.BACKTIME)
            {
                string warningString = LCDModuleValidator.ValidateBacklightTime(lcdObject.BKTM);

                // A null result means the time passed; any other string, even an empty one, is
                // logged as an error.
                if (warningString != null)
                {
                    LogError(results, warningString, CCWBuildErrorType.Error);
                }
            }

            // errors
            foreach (string errorString in LCDModuleValidator.Errors)
            {
                LogError(results, errorString, CCWBuildErrorType.Error);
            }

            // warnings
            foreach (string warningString in LCDModuleValidator.Warnings)
            {
                LogError(results, warningString, CCWBuildErrorType.Warning);
            }

            return results;
        }
        
        //
        // log error
        //
        private void LogError(List<Micro800BuildError> results, string errorMsg, CCWBuildErrorType errorType)
        {
            FeaturePageBuildError featurePageError = new FeaturePageBuildError();
            featurePageError.Type = errorType;
            featurePageError.Description = PresentationAndUIRes.DeviceInfoTreeLCDModuleCaption + ": " + errorMsg;
            featurePageError.ErrorPath = "LCDModule";
            results.Add(featurePageError);
        }
    }
}

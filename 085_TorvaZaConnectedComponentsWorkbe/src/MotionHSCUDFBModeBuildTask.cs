/*
 * Performs two checks for feedback motion. First, every universal-port slot holding an HSC module
 * must have a configured motion HSC entry for that slot, and each missing entry adds one error.
 * Second, when feedback axes exist and the explicit UDFB check finds names, a single warning is
 * added. Execute returns null when feedback motion is unsupported. Device info is fetched lazily
 * through the overridable GetDeviceInfoInstance and cached on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SELDALOR.Micro800.Motion;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    [Export(typeof(ICCWBuildTask))]
    public class MotionHSCUDFBModeBuildTask : MotionBuildTask
    {
        /// <summary>
        /// Uppercased copies of these two names are assigned to ExplicitUDFBName before the
        /// explicit UDFB check. The original spelling appears in the warning text.
        /// </summary>
        private const string EXPLICITUDFBName1 = "RA_EncoderFDBK";
        private const string EXPLICITUDFBName2 = "RA_ServoFDBK";
        /// <summary>
        /// This field stays null until the DeviceInfoInstance property is first read, and from then
        /// on it holds the cached instance.
        /// </summary>
        IDeviceInfo deviceInfoInstance_ = null;
        IDeviceInfo DeviceInfoInstance
        {
            get
            {
                if (deviceInfoInstance_ == null)
                {
                    deviceInfoInstance_ = GetDeviceInfoInstance();
                }
                return deviceInfoInstance_;
            }
        }

        public override System.Collections.Generic.List<Micro800BuildError> Execute()
        {
            if (!IsFBMotionSupported())
                return null;

            List<Micro800BuildError> buildErrorList = new List<Micro800BuildError>();
            // Reading the property here also fills deviceInfoInstance_, which the code below reads
            // directly. Reading the field before this point would find it null.
            MotionHSCApplicationCIP hscApplicationCIP = DeviceInfoInstance.FindObject<MotionHSCApplicationCIP>(SuperTDBConstants.GUID_MotionHSCApplicationCIP);
            if (null != hscApplicationCIP)
            {
                //check if each module has bundled with correspondent HSC module
                UniversalPortConfig upPortConfigCIP =
                    deviceInfoInstance_.FindObject<UniversalPortConfig>(SuperTDBConstants.GUID_UPConfig);
                // Slots are zero-based here but SlotID is one-based, hence slot + 1. For a module
                // at index 0 with no motion HSC entry, the message shows 1 while the path is
                // "Slot0".
                for (ushort slot = 0; slot < upPortConfigCIP.Modules.Count(); slot++)
                {
                    IUPModule upModule = upPortConfigCIP.Modules[slot].UPModule;
                    // Empty slots and modules that IsUPHSC does not classify as HSC are skipped.
                    if ((upModule != null) && PPICDConstants.IsUPHSC((ushort)upModule.PhysicalID))
                    {
                        if (hscApplicationCIP.ConfiguredMotionHSC.Find(x => x.SlotID == slot + 1) == null)
                        {
                            buildErrorList.Add(new FeaturePageBuildError
                            {
                                Type = CCWBuildErrorType.Error,
                                FeatureCategory = SuperTDBConstants.CAT_UPInstance,
                                Description =string.Format(PresentationAndUIRes.UnexpectedErrorInHscModule, slot + 1),
                                ErrorPath = string.Format("{0}{1}", "Slot", slot)
                            });
                        }
                    }
                }
            }
            // When there is no feedback motion object or no configured axis, only the slot errors
            // found so far are returned.
            CIPFBMotion cipFBMotion = DeviceInfoInstance.FindObject<CIPFBMotion>(SuperTDBConstants.GUID_CIPFBMotion);
            if (cipFBMotion == null || !cipFBMotion.ConfiguredFBAxis.Any()) //if no axis configured, return
                return buildErrorList;
            
            ExplicitUDFBName = new List<string>()
                                   {
                                       EXPLICITUDFBName1.ToUpper(),
                                       EXPLICITUDFBName2.ToUpper()
                                   };
            var explictUDFBNameList = new List<string>();
            // Both a false result and an empty name list end the task without the warning.
            if (!IsExplicitUDFBConfig(explictUDFBNameList))
                return buildErrorList;
            if (!explictUDFBNameList.Any())
                return buildErrorList;
            
            // Exactly one warning is added no matter how many names were found. It is a plain
            // Micro800BuildError with no ErrorPath.
            buildErrorList.Add(new Micro800BuildError()
            {
                Type = CCWBuildErrorType.Warning,
                FeatureCategory = SuperTDBConstants.CAT_UPInstance,
                Description = string.Format(PresentationAndUIRes.HSCExplictFuntionBlocksUsedWarningMessage, EXPLICITUDFBName1, EXPLICITUDFBName2)
            });
            return buildErrorList;
        }

        /// <summary>
        /// This is overridable, and the default supplies the DeviceInfo singleton that the lazy
        /// property caches.
        /// </summary>
        protected virtual IDeviceInfo GetDeviceInfoInstance()
        {
            return DeviceInfo.Instance;
        }

        /// <summary>
        /// This is overridable, and the default defers to the base feedback-motion support check.
        /// </summary>
        protected virtual bool IsFBMotionSupported()
        {
            return IsFeedbackMotionSupported();
        }
    }
}

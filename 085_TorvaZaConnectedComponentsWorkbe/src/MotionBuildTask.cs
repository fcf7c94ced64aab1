/*
 * Checks the motion configuration of a Micro800 controller during a build and turns each
 * validation failure into a build error. MotionBuildTask fetches the CIP motion object when it is
 * constructed. MotionConfigValidationTask, exported as a build task, prepares a fixed list of axis
 * properties, each paired with the configuration page it belongs to. On Execute, if the controller
 * supports motion, it gives the motion TDB to MotionValidators, checks the motion engine interval,
 * and then checks every listed property on each configured axis's PTO. Each non-empty validator
 * message becomes one error whose path points to the motion node, axis and page.
 */
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using SELDALOR.Micro800.Motion;
using System;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.Motion;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    #region Abstract

    public abstract class MotionBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// Null when the fetched object is missing or is not a CIPMotion.
        /// </summary>
        protected CIPMotion CIPMotion
        {
            get { return cipObject as CIPMotion; }
        }

        /// <summary>
        /// Looks up the CIP motion object by GUID through BuildTaskHelper, which queries
        /// DeviceInfo. It stores the result in the inherited cipObject field, which the CIPMotion
        /// property casts.
        /// </summary>
        public MotionBuildTask()
        {
            cipObject = BuildTaskHelper.GetCIPObject(Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_CIPMotion);
        }

        /// <summary>
        /// Reads the current controller's flag from SuperTDB through BuildTaskHelper.
        /// </summary>
        protected bool IsMotionSupported()
        {
            return BuildTaskHelper.IsMotionSupported();
        }

        protected bool IsFeedbackMotionSupported()
        {
            return BuildTaskHelper.IsFeedbackMotionSupported();
        }
    }

    #endregion

    /// <summary>
    /// Pairs the property name handed to the validator with the caption of the page that holds it.
    /// The caption is used only as the last segment of an error path.
    /// </summary>
    public class MotionConfigItem
    {
        public string FeaturePageName { get; set; }
        public string PropertyName { get; set; }

        public MotionConfigItem(string featurePage, string propertyName)
        {
            FeaturePageName = featurePage;
            PropertyName = propertyName;
        }
    }

    /// <summary>
    /// Exported through MEF as ICCWBuildTask, so a container importing that contract picks it up.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.ICCWBuildTask))]
    public class MotionConfigValidationTask : MotionBuildTask
    {
        private List<MotionConfigItem> configItems = new List<MotionConfigItem>();

        public MotionConfigValidationTask()
        {
            Initialize();
        }

        #region Implement

        /// <summary>
        /// Returns an empty list, never null, when motion is unsupported or every value passes.
        /// </summary>
        public override List<Micro800BuildError> Execute()
        {
            List<Micro800BuildError> buildErrorList = new List<Micro800BuildError>();

            if (IsMotionSupported())
            {
                buildErrorList.AddRange(BuildMotionConfiguration());
            }

            return buildErrorList;
        }

        #endregion

        #region Initialize

        /// <summary>
        /// The item list is built once, in the constructor, and reused on every Execute.
        /// </summary>
        private void Initialize()
        {
            configItems = GetConfigItems();
        }

        /// <summary>
        /// This order sets the order of errors within each axis: General, Motor, Limits, Dynamics,
        /// Homing. That gives 24 checks per axis (3, 4, 2, 8 and 7).
        /// </summary>
        private List<MotionConfigItem> GetConfigItems()
        {
            List<MotionConfigItem> configItems = new List<MotionConfigItem>();
            configItems.AddRange(GetGeneralPageConfigItems());
            configItems.AddRange(GetMotorPageConfigItems());
            configItems.AddRange(GetLimitsPageConfigItems());
            configItems.AddRange(GetDynamicPageConfigItems());
            configItems.AddRange(GetHomingPageConfigItems());

            return configItems;
        }

        private IEnumerable<MotionConfigItem> GetGeneralPageConfigItems()
        {
            List<MotionConfigItem> configItems = new List<MotionConfigItem>();

            // Page captions come from PresentationAndUIRes and appear only in error paths.
            string generalPage = PresentationAndUIRes.MotionAxisConfigNodeGeneral;

            // These property names are passed unchanged to MotionValidators.Validate as the
            // property to check.
            configItems.Add(new MotionConfigItem(generalPage, "DriveEnableOutput"));
            configItems.Add(new MotionConfigItem(generalPage, "InPositionInputInput"));
            configItems.Add(new MotionConfigItem(generalPage, "DriveReadyInput"));

            return configItems;
        }

        private List<MotionConfigItem> GetMotorPageConfigItems()
        {
            List<MotionConfigItem> configItems = new List<MotionConfigItem>();

            string motorPage = PresentationAndUIRes.MotionAxisConfigNodeMotor;

            configItems.Add(new MotionConfigItem(motorPage, "UserPositionUnit"));
            configItems.Add(new MotionConfigItem(motorPage, "StepsPerRevolution"));
            configItems.Add(new MotionConfigItem(motorPage, "TravelPerRevolution"));
            configItems.Add(new MotionConfigItem(motorPage, "MotorDirectionChangeDelayTime"));

            return configItems;
        }

        private List<MotionConfigItem> GetLimitsPageConfigItems()
        {
            List<MotionConfigItem> configItems = new List<MotionConfigItem>();

            string limitsPage = PresentationAndUIRes.MotionAxisConfigNodeLimits;

            configItems.Add(new MotionConfigItem(limitsPage, "UpperSoftLimitValue"));
            configItems.Add(new MotionConfigItem(limitsPage, "LowerSoftLimitValue"));

            return configItems;
        }

        private List<MotionConfigItem> GetHomingPageConfigItems()
        {
            List<MotionConfigItem> configItems = new List<MotionConfigItem>();

            string homingPage = PresentationAndUIRes.MotionAxisConfigNodeHoming;

            configItems.Add(new MotionConfigItem(homingPage, "HomingVelocity"));
            configItems.Add(new MotionConfigItem(homingPage, "HomingAcceleration"));
            configItems.Add(new MotionConfigItem(homingPage, "HomingDeceleration"));
            configItems.Add(new MotionConfigItem(homingPage, "HomingJerk"));
            configItems.Add(new MotionConfigItem(homingPage, "CreepVelocity"));
            configItems.Add(new MotionConfigItem(homingPage, "HomeOffset"));
            configItems.Add(new MotionConfigItem(homingPage, "HomeMarkerInputPort"));

            return configItems;
        }

        private List<MotionConfigItem> GetDynamicPageConfigItems()
        {
            List<MotionConfigItem> configItems = new List<MotionConfigItem>();

            string dynamicPage = PresentationAndUIRes.MotionAxisConfigNodeDynamics;

            configItems.Add(new MotionConfigItem(dynamicPage, "StartStopVelocity"));
            configItems.Add(new MotionConfigItem(dynamicPage, "MaxVelocity"));
            configItems.Add(new MotionConfigItem(dynamicPage, "MaxAcceleration"));
            configItems.Add(new MotionConfigItem(dynamicPage, "MaxDeceleration"));
            configItems.Add(new MotionConfigItem(dynamicPage, "MaxJerk"));
            configItems.Add(new MotionConfigItem(dynamicPage, "EStopVelocity"));
            configItems.Add(new MotionConfigItem(dynamicPage, "EStopDeceleration"));
            configItems.Add(new MotionConfigItem(dynamicPage, "EStopJerk"));

            return configItems;
        }


        #endregion

        #region Build motion config

        /// <summary>
        /// Every error produced here has type Error. The engine error comes first, then axis errors
        /// in axis order, and within each axis in config item order.
        /// </summary>
        private List<Micro800BuildError> BuildMotionConfiguration()
        {
            List<Micro800BuildError> buildResult = new List<Micro800BuildError>();

            // Set motion TDB first before validating motion.
            MotionValidators.SetMotionTDB(CIPMotion.MotionTDB);

            // Validate motion engine
            string errorDesp = MotionValidators.ValidateMotionEngineProperty("MotionEngExecTime", (int)CIPMotion.McEngInterval);
            // A null or empty message means the value passed.
            if (!string.IsNullOrEmpty(errorDesp))
            {
                MotionBuildError buildError = new MotionBuildError();
                buildError.Type = CCWBuildErrorType.Error;
                buildError.Description = errorDesp;
                // Engine errors point only at the top motion node, with no axis or page.
                buildError.ErrorPath = string.Format("{0}", "Motion");
                buildResult.Add(buildError);
            }

            // Validate individual axis
            foreach (CIPMotion.Axis axis in CIPMotion.ConfiguredAxis)
            {
                // Every listed property is checked on every configured axis, so N axes can give up
                // to 24 × N errors.
                foreach (MotionConfigItem configItem in configItems)
                {
                    // Validation runs against the axis's PTO settings, not against the axis object
                    // itself.
                    errorDesp = MotionValidators.Validate(axis.Pto, configItem.PropertyName);

                    if (!string.IsNullOrEmpty(errorDesp))
                    {
                        MotionBuildError buildError = new MotionBuildError();

                        buildError.Type = CCWBuildErrorType.Error;
                        // Example: an axis named Axis1 that fails on MaxVelocity gets the
                        // description "<axis caption> 'Axis1': <message>" and the path
                        // Motion\Axis1\<Dynamics page caption>.
                        buildError.Description = String.Format("{0} '{1}': {2}",
                            PresentationAndUIRes.MotionAxisCaption, axis.Name, errorDesp);
                        buildError.AxisName = axis.Name;
                        // AxisName is set first because the path reads it back from the error.
                        buildError.ErrorPath = string.Format("{0}\\{1}\\{2}",
                            "Motion", buildError.AxisName, configItem.FeaturePageName);
                        buildResult.Add(buildError);
                    }
                }
            }

            return buildResult;
        }

        #endregion
    }
}

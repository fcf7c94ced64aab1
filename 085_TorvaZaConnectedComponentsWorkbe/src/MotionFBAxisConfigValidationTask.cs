using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800.Motion;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.Motion;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// Validate motion configuration for  Feedback only motion axis
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class MotionFBAxisConfigValidationTask : MotionBuildTask
    {
        /// <summary>
        /// Cached on first use; a null result is not cached, so the lookup is retried on every
        /// access until it returns an instance.
        /// </summary>
        private IDeviceInfo deviceInfoInstance_;
        private IDeviceInfo DeviceInfoInstance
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

        /// <summary>
        /// Motion axis config item list. Key is config node category, Value is config item name
        /// </summary>
        private List<MotionConfigItem> fbAxisConfigItems_ = new List<MotionConfigItem>();

        public MotionFBAxisConfigValidationTask()
        {
            // Runs in the constructor, so the list of properties to check is fixed for the life of
            // the task and every axis is checked against the same set.
            Initialize();
        }

        /// <summary>
        /// Execute the CCW Micro800 build task
        /// </summary>
        public override List<Micro800BuildError> Execute()
        {
            // Always returns a list, empty when feedback motion is unsupported, so callers never
            // see null from this task.
            List<Micro800BuildError> retList = new List<Micro800BuildError>();

            // Check the axis config for FB motion
            if (IsFBMotionSupported())
            {
                retList.AddRange(BuildFBMotionConfiguration());
            }

            return retList;
        }

        /// <summary>
        /// Retrieving the IDeviceInfo from Micro800DeviceDetailsDataModel
        /// Create this method to provide better testability
        /// </summary>
        protected virtual IDeviceInfo GetDeviceInfoInstance()
        {
            return DeviceInfo.Instance;
        }

        /// <summary>
        /// Retrieves the flag that indicates if feedback motion is suported.
        /// Create this method to provide better testability
        /// </summary>
        /// <returns>True if FB only is suported, otherwise returns false.</returns>
        protected virtual bool IsFBMotionSupported()
        {
            return IsFeedbackMotionSupported();
        }

        /// <summary>
        /// Initialize this task
        /// </summary>
        private void Initialize()
        {
            // Order matters for error output: motor page items come first, then limits page items,
            // and errors per axis are reported in that order.
            fbAxisConfigItems_ = GetFBAxisConfigItems();
        }

        /// <summary>
        /// Get the FB only motion axis config items, which indicates the properties to be checked in Motion Axis config
        /// </summary>
        private List<MotionConfigItem> GetFBAxisConfigItems()
        {
            List<MotionConfigItem> itemList = new List<MotionConfigItem>();
            itemList.AddRange(GetFBAxisMotorPageConfigItems());
            itemList.AddRange(GetFBAxisLimitsPageConfigItems());
            return itemList;
        }

        /// <summary>
        /// Get the motion axis config items for motor page
        /// </summary>
        private IEnumerable<MotionConfigItem> GetFBAxisMotorPageConfigItems()
        {
            List<MotionConfigItem> itemList = new List<MotionConfigItem>();

            string pageName = PresentationAndUIRes.MotionAxisConfigNodeMotor;
            // Position Units
            itemList.Add(new MotionConfigItem(pageName, "UserPositionUnit"));

            // Encoder Resolution:  Steps per Revolution
            itemList.Add(new MotionConfigItem(pageName, "StepsPerRevolution"));

            // Motor Resolution: Travel per revolution
            itemList.Add(new MotionConfigItem(pageName, "TravelPerRevolution"));

            return itemList;
        }

        /// <summary>
        /// Get the motion axis config items for limits page
        /// </summary>
        private IEnumerable<MotionConfigItem> GetFBAxisLimitsPageConfigItems()
        {
            List<MotionConfigItem> itemList = new List<MotionConfigItem>();
            string pageName = PresentationAndUIRes.MotionAxisConfigNodeLimits;

            // Upper Soft Limit
            itemList.Add(new MotionConfigItem(pageName, "UpperSoftLimitValue"));

            // Lower Soft Limit
            itemList.Add(new MotionConfigItem(pageName, "LowerSoftLimitValue"));

            return itemList;
        }

        /// <summary>
        ///  Check all the axes assigned to CIPMotion servcice
        /// </summary>
        /// <returns>The builds errors for the axes axises one by one.</returns> 
        private IEnumerable<Micro800BuildError> BuildFBMotionConfiguration()
        {
            List<Micro800BuildError> fbAxisBuildErrors = new List<Micro800BuildError>();
            // No motion object in the device means nothing to validate; an empty list is returned
            // rather than an error.
            CIPFBMotion cipFBMotion = DeviceInfoInstance.FindObject<CIPFBMotion>(SuperTDBConstants.GUID_CIPFBMotion);

            if (cipFBMotion == null)
            {
                return fbAxisBuildErrors;
            }

            // Check the motion engine interval for FBAxis
            if (!IsMotionSupported() && cipFBMotion.ConfiguredFBAxis.Any())
            {
                string mcEngIntervalError = FBAxisValidator.ValidateMotionEngExecTime(cipFBMotion.McEngInterval);
                if (!string.IsNullOrWhiteSpace(mcEngIntervalError))
                {
                    var motionError = new MotionBuildError
                    {
                        Type = CCWBuildErrorType.Error,
                        Description = mcEngIntervalError
                    };
                    
                    // Path with only the root node, since the interval is a motion-wide setting
                    // rather than a per-axis one.
                    motionError.ErrorPath = String.Format("{0}", "Motion");

                    fbAxisBuildErrors.Add(motionError);
                }
            }

            // Each axis is checked against every configured property, so one axis can yield
            // several errors, one per failing property.
            foreach (var fbAxis in cipFBMotion.ConfiguredFBAxis)
            {
                foreach (var item in fbAxisConfigItems_)
                {
                    string errorMessage = FBAxisValidator.Validate(fbAxis, item.PropertyName);
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        var motionError = new MotionBuildError
                        {
                            Type = CCWBuildErrorType.Error,
                            Description = string.Format("{0} '{1}': {2}", PresentationAndUIRes.MotionFBAxisCaption, fbAxis.Name, errorMessage),
                            AxisName = fbAxis.Name
                        };

                        // Path is root, axis name, then the page holding the property, e.g.
                        // "Motion\Axis1\Limits", so the error can navigate to that page.
                        motionError.ErrorPath = String.Format("{0}\\{1}\\{2}", "Motion", motionError.AxisName, item.FeaturePageName);

                        fbAxisBuildErrors.Add(motionError);
                    }
                }
            }

            return fbAxisBuildErrors;
        }
    }
}

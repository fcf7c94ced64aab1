/*
 * Warns when more than one motion axis uses the same embedded I/O channel, either as a drive-ready
 * input or as a drive-enable output. The constructor loads the embedded input and output channel
 * numbers once. Execute collects the ports in use from CIPMotion.AssignedAxis and compares them
 * channel by channel against those lists. Each channel used by two or more axes gives one warning,
 * not an error, pointing at the first user's axis page.
 */
using SELDALOR.CCWShellUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800.Motion;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.Motion;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// Class that validates motion configuration.
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class MotionIOConflictWarningTask : MotionBuildTask
    {
        /// <summary>
        /// Filled only by the constructor. Every Execute call on this instance reuses the same
        /// channel lists.
        /// </summary>
        ushort[] allInputChannels;
        ushort[] allOutputChannels;

        public MotionIOConflictWarningTask()
        {
            Micro800Utility.GetEmbeddedIOPorts(out allInputChannels, out allOutputChannels);
        }

        /// <summary>
        /// Execute build task.
        /// </summary>
        /// <returns></returns>
        public override List<Micro800BuildError> Execute()
        {
            // Returns null, not an empty list, when motion is not supported, so callers must
            // handle a null result.
            if (IsMotionSupported() == false)
            {
                return null;
            }

            List<Micro800BuildError> xkBuildErrors = new List<Micro800BuildError>();
            
            //Check Drive Ready Input Valid
            xkBuildErrors.AddRange(CheckIOPortConflict(GetDriveReadyInputPorts(), allInputChannels, true));
            
            //Check Drive Enable Output Valid
            xkBuildErrors.AddRange(CheckIOPortConflict(GetDriveEnableOutputPorts(), allOutputChannels, false));

            return xkBuildErrors;
        }

        /// <summary>
        /// Check if IO ports conflict, produce the warning if found
        /// </summary>
        /// <param name="ioPorts">Io port list</param>
        /// <param name="ioChannels">IO channels</param>
        /// <param name="isInput">Flag to indicate the io type</param>
        /// <returns>Errors</returns>
        private IEnumerable<Micro800BuildError> CheckIOPortConflict(List<IOPort> ioPorts, ushort[] ioChannels, bool isInput)
        {
            var xkBuildErrors = new List<Micro800BuildError>();

            // The loop runs over channels, not ports. A port number not in the embedded list never
            // produces a warning, and each channel produces at most one.
            foreach (var channel in ioChannels)
            {
                // For example, if axes A and B both use input 3 for drive ready, this finds two
                // ports and one warning is made for channel 3.
                var conflictPorts = ioPorts.FindAll(port => port.Port == channel);
                // A channel used by a single axis is not a conflict.
                if (conflictPorts.Count > 1)
                {
                    // Navigation targets only the first conflicting port's axis and feature page,
                    // even when several axes are listed.
                    var motionWarning = new MotionBuildError() { AxisName = conflictPorts[0].AxisName, Type = CCWBuildErrorType.Warning };
                    motionWarning.ErrorPath = String.Format("{0}\\{1}\\{2}", "Motion", motionWarning.AxisName, conflictPorts[0].FeaturePageName);
                    string conflictList = string.Empty;
                    // Builds "axis - caption" entries separated by ", ". For the example above
                    // this gives "A - caption, B - caption".
                    for (int i = 0; i < conflictPorts.Count; i++)
                    {
                        conflictList += (conflictPorts[i].AxisName + " - " + conflictPorts[i].Description);
                        if (i != (conflictPorts.Count - 1))
                        {
                            conflictList += (", ");
                        }
                    }
                    string ioChannel = string.Empty;
                    if (isInput)
                    {
                        // The channel number is put into a resource format first, and that text
                        // fills the first slot of the warning message.
                        ioChannel = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceInputStringFormat, channel);
                        motionWarning.Description = string.Format(PresentationAndUIRes.MotionAxisInputConflictWarningMessage, ioChannel, conflictList);
                    }
                    else
                    {
                        ioChannel = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceOutputStringFormat, channel);
                        motionWarning.Description = string.Format(PresentationAndUIRes.MotionAxisOutputConflictWarningMessage, ioChannel, conflictList);
                    }

                    xkBuildErrors.Add(motionWarning);
                }
            }

            return xkBuildErrors;
        }

        /// <summary>
        /// Gets the input IO ports used for drive ready.
        /// </summary>
        /// <returns></returns>
        private List<IOPort> GetDriveReadyInputPorts()
        {
            List<IOPort> inputPorts = new List<IOPort>();
            foreach (SELDALOR.Micro800.Motion.CIPMotion.Axis axis in CIPMotion.AssignedAxis)
            {
                // Only axes with drive ready set to Use, and whose DriveReadyInput setting passes
                // MotionValidators with no message, are included. An invalid setting is left out
                // of the conflict check.
                if (axis.Pto.ServoReadyEn == UseSelection.Use && string.IsNullOrEmpty(MotionValidators.Validate(axis.Pto, "DriveReadyInput")))
                {
                    string driveReadyCaption = Validators.GetFriendlyLabelName(PresentationAndUIRes.MotionAxisGeneralDriveReadyInputCaption);
                    inputPorts.Add(new IOPort(axis.Pto.ServoReadyPort, driveReadyCaption, axis.Name, PresentationAndUIRes.MotionAxisConfigNodeGeneral));
                }
            }
            return inputPorts;
        }

        /// <summary>
        /// Gets the output IO ports used for drive enable.
        /// </summary>
        /// <returns></returns>
        private List<IOPort> GetDriveEnableOutputPorts()
        {
            List<IOPort> outputPorts = new List<IOPort>();
            foreach (SELDALOR.Micro800.Motion.CIPMotion.Axis axis in CIPMotion.AssignedAxis)
            {
                // Same filter as the drive-ready ports, but using the ServoOn enable flag and the
                // DriveEnableOutput setting.
                if (axis.Pto.ServoOnEn == UseSelection.Use && string.IsNullOrEmpty(MotionValidators.Validate(axis.Pto, "DriveEnableOutput")))
                {
                    string driveReadyCaption = Validators.GetFriendlyLabelName(PresentationAndUIRes.MotionAxisGeneralDriveEnableOutputCaption);
                    outputPorts.Add(new IOPort(axis.Pto.ServoOnPort, driveReadyCaption, axis.Name, PresentationAndUIRes.MotionAxisConfigNodeGeneral));
                }
            }
            return outputPorts;
        }

        // This is a helper class that holds data about the IO ports in use
        protected class IOPort
        {
            /// <summary>
            /// The name argument is stored as Description, and that text appears in the conflict
            /// list.
            /// </summary>
            public IOPort(ushort port, string name, string axisName, string featurePageName)
            {
                Port = port;
                Description = name;
                AxisName = axisName;
                FeaturePageName = featurePageName;
            }

            public ushort Port { get; set; }
            public string Description { get; set; }
            public string AxisName { get; set; }
            public string FeaturePageName { get; set; }
        }
    }
}

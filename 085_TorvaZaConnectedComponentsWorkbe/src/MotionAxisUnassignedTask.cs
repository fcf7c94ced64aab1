/*
 * Adds one warning for every configured motion axis marked as unassigned, and returns null when
 * motion is unsupported. Each warning carries the axis name and points at that axis's general
 * configuration node. MotionBuildError extends the feature page error with the axis name.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.Micro800.Motion;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    [Export(typeof(ICCWBuildTask))]
    public class MotionAxisUnassignedTask : MotionBuildTask
    {
        public MotionAxisUnassignedTask()
        {
        }

        public override System.Collections.Generic.List<Micro800BuildError> Execute()
        {
            if (!IsMotionSupported())
                return null;

            var buildErrorTemplates = new List<Micro800BuildError>();
            // Only axes in CIPMotion.ConfiguredAxis are inspected, and assigned axes add nothing,
            // so the list is empty when every axis is assigned.
            foreach (CIPMotion.Axis axis in CIPMotion.ConfiguredAxis)
            {
                if (axis.IsAxisUnAssigned)
                {
                    MotionBuildError buildError = new MotionBuildError();
                    buildError.AxisName = axis.Name;
                    buildError.Description = string.Format(PresentationAndUIRes.MotionAxisUnassignedWarningMessage, axis.Name);
                    buildError.Type = CCWBuildErrorType.Warning;
                    // For an axis named Axis1 the path is "Motion\Axis1\" followed by the general
                    // node label.
                    buildError.ErrorPath = string.Format("{0}\\{1}\\{2}", "Motion", buildError.AxisName, PresentationAndUIRes.MotionAxisConfigNodeGeneral);
                    buildErrorTemplates.Add(buildError);
                }
            }
            return buildErrorTemplates;
        }
    }

    /// <summary>
    /// This type is the standard feature page build error plus the name of the axis it concerns.
    /// </summary>
    public class MotionBuildError : FeaturePageBuildError
    {
        public string AxisName { get; set; }
        public MotionBuildError()
        {
        }
    }
}

/*
 * Moves the motion axes of a source project onto the current controller, which may support fewer
 * axes. Convert reads the source CIPMotion object and lets GetTargetAxisList choose which
 * configured axes survive and warn about the rest. It then creates one axis per survivor through
 * the shared MotionConfigPresenter, giving it a compact logical ID from
 * GetLogicalAxisIdForTargetAxis and copying its PTO settings. The axis limit is read from
 * MotionConfigPresenter.Instance.NumAxisSupported each time it is needed. Finally the engine
 * interval is copied to the working CIPMotion object and the motion node is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800.Motion;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Define class MotionConverter which inherit class FeatureConverterBase 
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Calling other classes is necessary for the method.")]
    public class MotionConverter : FeatureConverterBase
    {
        /// <summary>
        /// Convert Source Controller Feature to CCIP(Target) Controller Feature.
        /// </summary>
        /// <param name="feature">Target Controller Feature.</param>
        /// <param name="srcConfig">Source Controller Configuration Object.</param>
        /// <param name="destConfig">Target Controller Configuration Object.</param>
        /// <returns>the convert ouput information.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Calling other methods is necessary for the method.")]
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();

            // Without a CIPMotion object in the source, no axes are created and the empty message
            // list is returned.
            CIPMotion srcCIPMotion = srcConfig.GetConfigObject(SuperTDBConstants.GUID_CIPMotion) as CIPMotion;
            if (srcCIPMotion == null)
            {
                return outputMsgs;
            }

            // PTO IDs at or above this count have no channel on the target; such axes keep their
            // PTO settings but end up unassigned.
            int destAllowNumOfAxis = MotionConfigPresenter.Instance.NumAxisSupported;

            List<CIPMotion.Axis> targetAxisList = GetTargetAxisList(srcCIPMotion.ConfiguredAxis, ref outputMsgs);
            foreach (var targetAxis in targetAxisList)
            {
                ushort targetLogicalAxisId = GetLogicalAxisIdForTargetAxis(targetAxisList, targetAxis);
                var axis = MotionConfigPresenter.Instance.CreateAxis(targetAxis.Name, targetLogicalAxisId);

                var srcPto = targetAxis.Pto;
                // Example: with 2 supported axes, an axis on PTO 1 is moved to channel 1, while
                // one on PTO 3 keeps the new axis's default channel and is marked unassigned
                // below.
                if (srcPto.MotionPtoId < destAllowNumOfAxis)
                {
                    axis.ChangePTOChannel(srcPto.MotionPtoId.ToString());
                }

                // PTO settings are copied whether or not the channel could be changed.
                axis.Pto.Copy(srcPto);
                // The list holds the caller's original axes, not the clones flagged in
                // AddAxisToTarget, so out-of-range PTO IDs are checked again here.
                if (targetAxis.IsAxisUnAssigned || srcPto.MotionPtoId >= destAllowNumOfAxis)
                {
                    axis.IsAxisUnAssigned = true;
                }
            }

            // The engine interval goes to the working configuration's CIPMotion object and is
            // skipped when that object does not exist.
            var targetConfiguredAxesData = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_CIPMotion) as CIPMotion;
            if (targetConfiguredAxesData != null)
            {
                targetConfiguredAxesData.McEngInterval = srcCIPMotion.McEngInterval;
            }

            // after create axis, need call Reload Motion Node to update the node and tree view.
            MotionConfigPresenter.Instance.ReloadMotionNode();
            return outputMsgs;
        }

        /// <summary>
        /// Returns the axis's position, counted from 0, in the list sorted by logical axis ID, so
        /// IDs become 0..n-1 with no gaps. Example: IDs 5, 2 and 9 sort to 2, 5, 9, so the axis
        /// with ID 5 gets 1. Axes sharing an ID all get the first matching position, and an axis
        /// not found gets 0. Sorting deep copies leaves the caller's list order alone.
        /// </summary>
        private ushort GetLogicalAxisIdForTargetAxis(List<CIPMotion.Axis> targetAxisList, CIPMotion.Axis targetAxis)
        {
            var list = targetAxisList.ConvertAll(axis => axis.DeepCopy());
            var sortList = list.OrderBy(o => o.LogicalAxisId).ToList();
            ushort logicalAxisId = 0;
            foreach (var sortAxis in sortList)
            {
                if (sortAxis.LogicalAxisId == targetAxis.LogicalAxisId)
                {
                    return logicalAxisId;
                }

                logicalAxisId++;
            }

            return 0;
        }

        /// <summary>
        /// Because destination controller may support less number of axes.So we have to limit copying less number of axes,by skipping logical axis ids.
        /// </summary>
        /// <param name="AxisList">configured axes list.</param>
        /// <param name="outputMsgs">output messages.</param>
        /// <returns>target axis list.</returns>
        private List<CIPMotion.Axis> GetTargetAxisList(List<CIPMotion.Axis> AxisList, ref List<OutputMessage> outputMsgs)
        {
            if (AxisList == null || outputMsgs == null)
            {
                return null;
            }

            List<CIPMotion.Axis> retAxisList = new List<CIPMotion.Axis>();

            int numAxisSupported = MotionConfigPresenter.Instance.NumAxisSupported;
            // Working on deep copies lets tiers be removed and unassign flags be set without
            // changing the caller's axes.
            var clonedAxisList = AxisList.ConvertAll(axis => axis.DeepCopy());

            // Axes are kept in three tiers. First come all assigned axes whose PTO ID fits, with
            // no limit. Then come assigned axes whose PTO ID does not fit, then unassigned axes;
            // these two tiers only fill the list up to the supported count. Example: with 2
            // supported, A (PTO 0), B (PTO 3) and unassigned C keep A and B, and C is dropped.
            retAxisList.AddRange(clonedAxisList.FindAll(axis => (!axis.IsAxisUnAssigned && (axis.Pto.MotionPtoId < numAxisSupported))));
            // Removing each chosen tier from the clone list stops an axis from being picked again
            // by a later tier.
            RemoveSpecificAxisList(clonedAxisList, retAxisList);

            List<CIPMotion.Axis> tmpList = clonedAxisList.FindAll(axis => (!axis.IsAxisUnAssigned && !(axis.Pto.MotionPtoId < numAxisSupported)));
            AddAxisToTarget(tmpList, ref retAxisList, true);
            RemoveSpecificAxisList(clonedAxisList, tmpList);

            List<CIPMotion.Axis> tmpList2 = clonedAxisList.FindAll(axis => axis.IsAxisUnAssigned);
            AddAxisToTarget(tmpList2, ref retAxisList, false);

            var ret = new List<CIPMotion.Axis>();
            string deleteAxisNames = string.Empty;
            // The result is built from the original axes in their original order, matched by name;
            // each axis not picked is added to the warning text.
            foreach (var axis in AxisList)
            {
                if (retAxisList.Exists(ax => ax.Name == axis.Name))
                {
                    ret.Add(axis);
                }
                else
                {
                    deleteAxisNames += axis.Name + ", ";
                }
            }

            if (!string.IsNullOrEmpty(deleteAxisNames))
            {
                var separator = new char[] { ',', ' ' };
                // Names are gathered as "A, B, " and TrimEnd drops the trailing comma and space,
                // so the warning lists "A, B".
                outputMsgs.Add(new OutputMessage(String.Format(PresentationAndUIRes.ControllerChangeDeleteAxisWarningMessage, deleteAxisNames.TrimEnd(separator)), MessageType.Warning));
            }

            return ret;
        }

        /// <summary>
        /// Does nothing when either list is null or empty; otherwise removes each axis of the
        /// second list from the first.
        /// </summary>
        private void RemoveSpecificAxisList(List<CIPMotion.Axis> sourceAxisList, List<CIPMotion.Axis> targetAxisList)
        {
            if (sourceAxisList == null || !sourceAxisList.Any())
            {
                return;
            }

            if (targetAxisList == null || !targetAxisList.Any())
            {
                return;
            }

            foreach (CIPMotion.Axis targetAxis in targetAxisList)
            {
                sourceAxisList.Remove(targetAxis);
            }
        }

        /// <summary>
        /// Add axis to target axis list.
        /// </summary>
        /// <param name="srcList">source axis list.</param>
        /// <param name="targetAxisList">target axis list.</param>
        /// <param name="forceUnassign">true,if need to force set axis unassign.</param>
        private void AddAxisToTarget(List<CIPMotion.Axis> srcList, ref List<CIPMotion.Axis> targetAxisList, bool forceUnassign)
        {
            int destAllowNumOfAxis = MotionConfigPresenter.Instance.NumAxisSupported;
            // Axes are taken in logical ID order and added only while the target list is below the
            // supported count, so later ones are dropped once it is full. With forceUnassign, an
            // axis whose PTO ID does not fit is marked unassigned before it is added.
            foreach (var srcAxis in srcList.OrderBy(o => o.LogicalAxisId).ToList())
            {
                if (targetAxisList.Count < destAllowNumOfAxis)
                {
                    if (forceUnassign && (srcAxis.Pto.MotionPtoId >= destAllowNumOfAxis))
                    {
                        srcAxis.IsAxisUnAssigned = true;
                    }

                    targetAxisList.Add(srcAxis);
                }
            }
        }
    }
}

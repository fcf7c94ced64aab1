#pragma warning disable 1591
namespace LORLEVEX.Model.DPI.Parameters
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.AddIns;
    using LORLEVEX.Model.Core.UseComm;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Model.StdDrive.Parameters;
    using LORLEVEX.Utilities;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Utilities.Message;

    /// <summary>
    /// One of the roots of the Device Configuration Object Model. This root is also the starting
    /// point for all parameter editing operations.
    /// </summary>
    internal partial class DpiParametersClass :
        DpiModuleData,
        IDpiParametersClass
    {
        #region Helper Classes
        private partial class ResetToDefaultsPropagationVisitor : BasePropagateVisitor
        {
            /// <summary>
            /// Resetting a default first rewrites the internal value from that default, then the
            /// default scaled value. Each step runs at its own priority, not in the order of these
            /// calls.
            /// </summary>
            public override void PropagateDefaultInternalValue(IDpiParameterItem parameterItem)
            {
                // Anything that depends on the Default Internal Value needs to be updated.
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Internal, this.UpdateInternalFromDefault);
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultScaled, this.UpdateDefaultScaledValueFromDefaultInternalValue);
            }

            public override void PropagateMinInternalValue(IDpiParameterItem parameterItem)
            {
                // Anything that depends on the Min Internal Value needs to be updated.
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinScaled, this.UpdateMinScaledValueFromMinInternalValue);
            }

            public override void PropagateMaxInternalValue(IDpiParameterItem parameterItem)
            {
                // Anything that depends on the Max Internal Value needs to be updated.
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxScaled, this.UpdateMaxScaledValueFromMaxInternalValue);
            }

            /// <summary>
            /// Besides queuing the scaled value, this pushes the new internal value to link sinks
            /// and MMDS sinks, with this item treated as the link source.
            /// </summary>
            public override void PropagateInternalValue(IDpiParameterItem parameterItem)
            {
                // The Scaled Value needs to be updated.
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Scaled, this.UpdateScaledValueFromInternalValue);

                // All link sinks need to be updated.
                this.PropagateInternalValueToLinkSinks(parameterItem);

                // All MMDS sinks should be updated as well.
                this.PropagateInternalValueToMMDSSinks(parameterItem, isPropagatingFromLinkSource: true);
            }

            /// <summary>
            /// The four OfflineActive overrides queue the matching scaling value at the ScalingBase
            /// to ScalingOffset priorities.
            /// </summary>
            public override void PropagateBaseScalingOfflineActive(IDpiParameterItem parameterItem)
            {
                // Anything dependent on this needs to be updated.
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingBase, this.UpdateBaseScalingValueFromOfflineActive);
            }

            public override void PropagateMultScalingOfflineActive(IDpiParameterItem parameterItem)
            {
                // Anything dependent on this needs to be updated.
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingMult, this.UpdateMultScalingValueFromOfflineActive);
            }

            public override void PropagateDivScalingOfflineActive(IDpiParameterItem parameterItem)
            {
                // Anything dependent on this needs to be updated.
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingDiv, this.UpdateDivScalingValueFromOfflineActive);
            }

            public override void PropagateOffsetScalingOfflineActive(IDpiParameterItem parameterItem)
            {
                // Anything dependent on this needs to be updated.
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingOffset, this.UpdateOffsetScalingValueFromOfflineActive);
            }

            /// <summary>
            /// Base, multiplier, divisor and offset changes all take one shared path that refreshes
            /// every scaled value built from them.
            /// </summary>
            public override void PropagateBaseScalingValue(IDpiParameterItem parameterItem)
            {
                this.PropagateAbcScalingValueToXyzScaled(parameterItem);
            }

            public override void PropagateMultScalingValue(IDpiParameterItem parameterItem)
            {
                this.PropagateAbcScalingValueToXyzScaled(parameterItem);
            }

            public override void PropagateDivScalingValue(IDpiParameterItem parameterItem)
            {
                this.PropagateAbcScalingValueToXyzScaled(parameterItem);
            }

            public override void PropagateOffsetScalingValue(IDpiParameterItem parameterItem)
            {
                this.PropagateAbcScalingValueToXyzScaled(parameterItem);
            }
        }

        /// <summary>
        /// The declaration order is the evaluation order, and the members take the implicit values
        /// 0 to 25. Internal values and scaling factors come before the DefaultScaled, MinScaled,
        /// MaxScaled and Scaled entries, so scaled values are recomputed from factors that are
        /// already updated. Inserting or reordering members changes that sequence.
        /// </summary>
        private enum PropagateEvaluatePriority
        {
            OnlineFull,
            Link,
            DefaultOfflineRating,
            MinOfflineRating,
            MaxOfflineRating,
            Internal,
            DefaultOfflineActive,
            DefaultInternal,
            MinOfflineActive,
            MinInternal,
            MaxOfflineActive,
            MaxInternal,
            ScalingBaseOfflineActive,
            ScalingMultOfflineActive,
            ScalingDivOfflineActive,
            ScalingOffsetOfflineActive,
            ScalingBase,
            ScalingMult,
            ScalingDiv,
            ScalingOffset,
            DefaultScaled,
            MinScaled,
            MaxScaled,
            Scaled,
            Name,
            Units,
        }
        #endregion
    }
}
#pragma warning restore 1591

/*
 * Visitor for changes to offline ratings. When a new default rating arrives, it decides whether
 * the item's internal value should follow it and whether its default offline-active value should
 * be refreshed. It chains rating to offline-active, offline-active to internal, internal to
 * scaled, and offline-active scaling fields to live scaling fields. Its hooks queue an update
 * method on PropagateData under a priority key and an item. The queued methods compare old and new
 * data, write when needed, mark the key and trigger the next link. Default values are resolved by
 * following RefParameterInstance to the item that owns them.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    internal partial class DpiParametersClass
    {
        #region Internal Class OfflineRatingPropagationVisitor
        private class OfflineRatingPropagationVisitor : BasePropagateVisitor
        {
            public OfflineRatingPropagationVisitor(PropagateData propagateData,
                DpiParametersClass manager) :
                base(propagateData, manager)
            {
            }            

#region Overriden functions
            
            /// <summary>
            /// With a null ratingValue only the base method runs and nothing is queued here.
            /// Example: item 3's default refers to item 8. If item 8's old rating default equals
            /// item 3's current internal value, item 3's internal value is queued to follow the new
            /// default, and item 3's default offline-active is not queued.
            /// </summary>
            public override void SetDefaultOfflineRating(IDpiParameterItem parameterItem, int ? ratingValue)
            {
                var doUpdateInternalValue = false;
                if (ratingValue != null)
                {
                    IDpiParameterMMDInternalValue internalData = parameterItem.DefaultInternalData;
                    IDpiParameterItem refParamBlock;
                    // The Boolean result of TryGetValue is ignored; the branches below test
                    // refParamBlock itself.
                    parameterItem.Manager.Items.TryGetValue(internalData.RefParameterInstance, out refParamBlock);
                    if (refParamBlock.IsNotNull() && refParamBlock.RefNotEquals(parameterItem))
                    {
                        // The internal value is moved only while it still equals the referenced
                        // item's old rating default, so an internal value that differs from that
                        // default is kept.
                        if (GetOldRatingDefault(refParamBlock).Value.Equals(parameterItem.InternalValue.Data.Value))
                        {
                            PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Internal, UpdateInternalFromRatingDefault);
                        }                        
                        doUpdateInternalValue = false;
                    }
                    else if (refParamBlock.RefEquals(parameterItem))
                    {
                        // Self-reference: default offline-active follows the rating only when it
                        // currently equals the offline rating and Link is 0.
                        if (internalData.OfflineRatingData.Value.Equals(internalData.OfflineActiveData.Value) && 
                            parameterItem.Link.Data.Value == 0)
                        {
                            doUpdateInternalValue = true;
                        }
                        else
                        {
                            doUpdateInternalValue = false;
                        }
                    }
                    else
                    {
                        // Remaining case, where the reference matches neither another item nor
                        // this one: default offline-active is refreshed.
                        doUpdateInternalValue = true;
                    }
                }

                // The DefaultOfflineActive entry is queued only after the base method has run.
                base.SetDefaultOfflineRating(parameterItem, ratingValue);

                if (doUpdateInternalValue)
                {
                    PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultOfflineActive, UpdateDefaultOfflineActiveFromRatingOrDB);
                }
            }

            #region Internal functions

            /// <summary>
            /// Sets the internal value to the new rating default, resolved through references.
            /// There is no HasBeenUpdatedLess guard; the key is used only for marking. A repeat
            /// within the pass is skipped. Otherwise the value is written, configuration change is
            /// flagged when needed, the replaced datum is marked, and PropagateInternalValue queues
            /// the scaled value and pushes to the sinks.
            /// </summary>
            public void UpdateInternalFromRatingDefault(IDpiParameterItem parameterItem)
            {
                IDpiParameterInternalValue internalValue = parameterItem.InternalValue;

                var fullUpdatedEvaluate = new Tuple<PropagateEvaluatePriority, ushort>(
                    PropagateEvaluatePriority.Internal, parameterItem.Instance);

                var oldData = internalValue.Data;
                var newData = GetNewRatingDefault(parameterItem);
                bool isValueUpdated = !(object.Equals(oldData.Value, newData.Value));

                if (!isValueUpdated && (oldData.UtcTimeStamp == PropagateData.TimeStamp))
                    return;

                (internalValue as IDpiParameterValuePropagate).SetData(newData, PropagateData.Updater, false);

                PropagateData.MarkConfigChangedIfNeeded(PropagateEvaluatePriority.Internal, internalValue, isValueUpdated);
                PropagateData.MarkUpdated(fullUpdatedEvaluate, oldData, isValueUpdated);

                PropagateInternalValue(parameterItem);
            }

            /// <summary>
            /// Empty override: no queue entry comes from this hook; SetDefaultOfflineRating decides
            /// what a new default rating triggers.
            /// </summary>
            public override void PropagateDefaultOfflineRating(IDpiParameterItem parameterItem)
            {                
            }

            /// <summary>
            /// Min and max ratings flow to their offline-active values, which in turn flow to the
            /// internal values below.
            /// </summary>
            public override void PropagateMinOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinOfflineActive, UpdateMinOfflineActiveFromOffline);
            }

            public override void PropagateMaxOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxOfflineActive, UpdateMaxOfflineActiveFromOffline);
            }

            public override void PropagateDefaultOfflineActive(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultInternal, UpdateDefaultInternalValueFromOfflineActive);
            }

            public override void PropagateMinOfflineActive(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinInternal, UpdateMinInternalValueFromOfflineActive);
            }

            public override void PropagateMaxOfflineActive(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxInternal, UpdateMaxInternalValueFromOfflineActive);
            }            

            /// <summary>
            /// Queues the internal value to follow the new default only while it equals the old
            /// rating default, then always queues the default scaled value.
            /// </summary>
            public override void PropagateDefaultInternalValue(IDpiParameterItem parameterItem)
            {
                if (GetOldRatingDefault(parameterItem).Value.Equals(parameterItem.InternalValue.Data.Value))
                {
                    PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Internal, UpdateInternalFromDefault);
                }

                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultScaled, UpdateDefaultScaledValueFromDefaultInternalValue);
            }

            /// <summary>
            /// While RefParameterInstance names another item in Items, the lookup recurses into
            /// that item. Example: item 5 refers to 9, and 9 refers to itself. The result is item
            /// 9's new DefaultOfflineRating data from PropagateData, or 9's OfflineData when 9 has
            /// no offline rating.
            /// </summary>
            private Datum<DpiParameterData> GetNewRatingDefault(IDpiParameterItem parameterItem)
            {
                IDpiParameterMMDInternalValue internalData = parameterItem.DefaultInternalData;
                IDpiParameterItem refParamBlock;
                if (parameterItem.Manager.Items.TryGetValue(internalData.RefParameterInstance, out refParamBlock) && refParamBlock.RefNotEquals(parameterItem))
                {
                    return GetNewRatingDefault(refParamBlock);
                }

                if (internalData.OfflineRatingData.IsNotNull())
                {
                    // The rating is taken from PropagateData's new data for the
                    // DefaultOfflineRating key rather than from OfflineRatingData itself.
                    return (Datum<DpiParameterData>)PropagateData.GetNewData(parameterItem, PropagateEvaluatePriority.DefaultOfflineRating);
                }

                return internalData.OfflineData;
            }

            /// <summary>
            /// Mirror of GetNewRatingDefault that reads PropagateData's old data, giving the
            /// default as it stood before the change.
            /// </summary>
            private Datum<DpiParameterData> GetOldRatingDefault(IDpiParameterItem parameterItem)
            {
                IDpiParameterMMDInternalValue internalData = parameterItem.DefaultInternalData;
                IDpiParameterItem refParamBlock;
                if (parameterItem.Manager.Items.TryGetValue(internalData.RefParameterInstance, out refParamBlock) && refParamBlock.RefNotEquals(parameterItem))
                {
                    return GetOldRatingDefault(refParamBlock);
                }

                if (internalData.OfflineRatingData.IsNotNull())
                {
                    return (Datum<DpiParameterData>)PropagateData.GetOldData(parameterItem, PropagateEvaluatePriority.DefaultOfflineRating);
                }

                return internalData.OfflineData;
            }

            public override void PropagateMinInternalValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinScaled, UpdateMinScaledValueFromMinInternalValue);
            }

            public override void PropagateMaxInternalValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxScaled, UpdateMaxScaledValueFromMaxInternalValue);
            }

            /// <summary>
            /// Queues the scaled value and pushes the internal value to link and MMDS sinks, with
            /// forceScalingConfig set for the MMDS sinks.
            /// </summary>
            public override void PropagateInternalValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Scaled, UpdateScaledValueFromInternalValue);
                PropagateInternalValueToLinkSinks(parameterItem);
                PropagateInternalValueToMMDSSinks(parameterItem, forceScalingConfig: true);
            }

            /// <summary>
            /// Offline-active scaling changes queue the matching BasePropagateVisitor updater under
            /// that field's own priority key.
            /// </summary>
            public override void PropagateBaseScalingOfflineActive(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingBase, UpdateBaseScalingValueFromOfflineActive);
            }

            public override void PropagateMultScalingOfflineActive(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingMult, UpdateMultScalingValueFromOfflineActive);
            }

            public override void PropagateDivScalingOfflineActive(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingDiv, UpdateDivScalingValueFromOfflineActive);
            }

            public override void PropagateOffsetScalingOfflineActive(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingOffset, UpdateOffsetScalingValueFromOfflineActive);
            }

            /// <summary>
            /// All four live scaling fields share one follow-up,
            /// PropagateAbcScalingValueToXyzScaled.
            /// </summary>
            public override void PropagateBaseScalingValue(IDpiParameterItem parameterItem)
            {
                PropagateAbcScalingValueToXyzScaled(parameterItem);
            }

            public override void PropagateMultScalingValue(IDpiParameterItem parameterItem)
            {
                PropagateAbcScalingValueToXyzScaled(parameterItem);
            }

            public override void PropagateDivScalingValue(IDpiParameterItem parameterItem)
            {
                PropagateAbcScalingValueToXyzScaled(parameterItem);
            }

            public override void PropagateOffsetScalingValue(IDpiParameterItem parameterItem)
            {
                PropagateAbcScalingValueToXyzScaled(parameterItem);
            }


#endregion
#endregion

#region External function            

#region DefaultOfflineActive
            /// <summary>
            /// Sets the default offline-active value from the offline rating when one exists,
            /// otherwise from OfflineData.
            /// </summary>
            public void UpdateDefaultOfflineActiveFromRatingOrDB(IDpiParameterItem parameterItem)
            {
                var fullUpdatedEvaluate = new Tuple<PropagateEvaluatePriority, ushort>(
                        PropagateEvaluatePriority.DefaultOfflineActive, parameterItem.Instance);
                var internalData = parameterItem.DefaultInternalData;

                IEnumerable<Tuple<PropagateEvaluatePriority, ushort>> fullUpdatedConic;
                DpiParameterData value;
                if (internalData.OfflineRatingData.IsNotNull())
                {
                    fullUpdatedConic = new Tuple<PropagateEvaluatePriority, ushort>(
                        PropagateEvaluatePriority.DefaultOfflineRating, parameterItem.Instance).ToEnumerable();
                    value = internalData.OfflineRatingData.Value;
                }
                else
                {
                    // With no rating there is no source key, so the HasBeenUpdatedLess guard below
                    // is skipped and control goes straight to the value check.
                    fullUpdatedConic = null;
                    value = internalData.OfflineData.Value;
                }

                if (fullUpdatedConic.IsNotNull() &&
                    !PropagateData.HasBeenUpdatedLess(fullUpdatedEvaluate, fullUpdatedConic))
                {
                    return;
                }

                var oldData = internalData.OfflineActiveData;
                // Both sides are compared through their BaseMultiTypeValue<DpiParameterData> view.
                bool isValueUpdated = (BaseMultiTypeValue<DpiParameterData>)oldData.Value != (BaseMultiTypeValue<DpiParameterData>)value;

                if (!isValueUpdated && (oldData.UtcTimeStamp == PropagateData.TimeStamp))
                    return;

                // GetData builds the stored datum from the chosen value and the pass time stamp.
                internalData.OfflineActiveData = internalData.GetData(value, PropagateData.TimeStamp);

                PropagateData.MarkUpdated(fullUpdatedEvaluate, oldData, isValueUpdated);

                // Queues the same entry that PropagateDefaultOfflineActive adds, but calls
                // AddItemToPropagate directly.
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultInternal, UpdateDefaultInternalValueFromOfflineActive);
            }
#endregion
#endregion



        }
        #endregion
    }
}

/*
 * Keeps a parameter item's default, minimum and maximum values in step across their internal,
 * scaled and offline-active forms during one propagation pass. Each Update routine builds a key
 * from a PropagateEvaluatePriority and the item's Instance and asks
 * PropagateData.HasBeenUpdatedLess whether to act against the keys of its sources. It then
 * computes the new value and skips the write when that value is unchanged and already stamped with
 * the pass's TimeStamp; otherwise it writes the value and records it with MarkUpdated. The public
 * Default, Min and Max wrappers only pick the matching element, source data, priority and hook, so
 * each direction shares one private routine. Online-read, offline-active and self updates then
 * call an empty virtual Propagate hook that a derived visitor can override to carry the change
 * further.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.Parameters
{
    internal partial class DpiParametersClass : DpiModuleData, IDpiParametersClass, IDpiModuleData, LORLEVEX.Model.StdDrive.IStdDriveModuleData, IModuleData, IDataManager, INodeCacheable, ICacheableObject, IDpiBasicParametersClass, LORLEVEX.Model.StdDrive.Parameters.IStdDriveParameterClass
    {
        private partial class BasePropagateVisitor
        {
            /// <summary>
            /// Hooks called after a default, minimum or maximum internal value has been written.
            /// They are empty here, so nothing further happens unless a derived visitor overrides
            /// them.
            /// </summary>
            public virtual void PropagateDefaultInternalValue(IDpiParameterItem parameterItem) { }
            public virtual void PropagateMinInternalValue(IDpiParameterItem parameterItem) { }
            public virtual void PropagateMaxInternalValue(IDpiParameterItem parameterItem) { }

            /// <summary>
            /// Recomputes an element's offline-active value from the first source that applies. In
            /// order: the item's own current internal value, when selfType is DefaultOfflineActive
            /// and the descriptor has CurrentValueIsDefault; the internal value of the parameter in
            /// the item's Manager whose instance is element.RefParameterInstance; the offline
            /// rating data, keyed by sourceRatingType; and finally the plain offline data. After a
            /// write it runs propagateAction on the item.
            /// </summary>
            private void UpdateMMDOfflineActiveFromOffline(IDpiParameterItem parameterItem, IDpiParameterMMDInternalValue element, PropagateEvaluatePriority selfType, PropagateEvaluatePriority sourceRatingType, Action<IDpiParameterItem> propagateAction)
            {
                // Keys pair a priority with the item's Instance, so PropagateData tracks each kind
                // of value of each parameter separately.
                var key = new Tuple<PropagateEvaluatePriority, ushort>(selfType, parameterItem.Instance);

                IEnumerable<Tuple<PropagateEvaluatePriority, ushort>> sourceKey;
                DpiParameterData newDataValue;

                IDpiParameterItem primaryRefParameter;

                // With CurrentValueIsDefault set, the default follows the item's own current
                // value, so the source key is the item's Internal priority.
                if (selfType == PropagateEvaluatePriority.DefaultOfflineActive && parameterItem.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.CurrentValueIsDefault))
                {
                    primaryRefParameter = parameterItem;
                    sourceKey = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Internal, primaryRefParameter.Instance).ToEnumerable();
                    // The value's written uint is turned back into DpiParameterData through
                    // element.ParameterItem, which puts it in this element's form.
                    newDataValue = element.ParameterItem.GetInternalValue(primaryRefParameter.InternalValue.Data.Value.GetUIntToWrite());

                }
                else if (parameterItem.Manager.Items.TryGetValue(element.RefParameterInstance, out primaryRefParameter))
                {
                    // A parameter found by element.RefParameterInstance becomes the source, so the
                    // freshness check uses that parameter's Internal key, not this item's.
                    sourceKey = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Internal, primaryRefParameter.Instance).ToEnumerable();
                    newDataValue = element.ParameterItem.GetInternalValue(primaryRefParameter.InternalValue.Data.Value.GetUIntToWrite());
                }
                else if (element.OfflineRatingData.IsNotNull())
                {
                    // Rating data is keyed by the caller's sourceRatingType together with this
                    // item's own Instance.
                    sourceKey = new Tuple<PropagateEvaluatePriority, ushort>(sourceRatingType, parameterItem.Instance).ToEnumerable();
                    newDataValue = element.OfflineRatingData.Value;
                }
                else
                {
                    // Plain offline data has no source key. The freshness check below is then
                    // skipped, and only the value and time stamp comparison decides whether to
                    // write.
                    sourceKey = null;
                    newDataValue = element.OfflineData.Value;
                }

                // When HasBeenUpdatedLess returns false for this key against the chosen source,
                // the offline-active value stays as it is.
                if (sourceKey.IsNotNull() && !PropagateData.HasBeenUpdatedLess(key, sourceKey))
                {
                    return;
                }

                Datum<DpiParameterData> previousData = element.OfflineActiveData;
                bool changed = previousData.Value != newDataValue;

                // An equal value already carrying this pass's TimeStamp was handled earlier in the
                // pass, so returning here stops repeated work. An equal value with an older stamp
                // still goes on: it is re-stamped and marked with changed false.
                if (!changed && previousData.UtcTimeStamp == PropagateData.TimeStamp)
                {
                    return;
                }

                // The offline-active value is assigned straight to the property, while the
                // internal-value routines write through PropagateData.Updater.
                element.OfflineActiveData = element.GetData(newDataValue, PropagateData.TimeStamp);

                // MarkUpdated receives the replaced datum and the changed flag under this key
                // before the hook runs.
                PropagateData.MarkUpdated(key, previousData, changed);

                // Propagate infomation external part.
                propagateAction.Invoke(parameterItem);
            }

            /// <summary>
            /// Takes the value held before the write from the Updater's record for
            /// DefaultInternalData, not from the element. It then runs the hook and only after that
            /// marks the key with the caller's changed flag, so the hook runs while this key is not
            /// yet marked for the pass.
            /// </summary>
            public void UpdateDefaultInternalValueFromSelf(IDpiParameterItem parameterItem, bool changed)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.DefaultInternal, parameterItem.Instance);
                var previousValue = PropagateData.Updater[parameterItem.DefaultInternalData].PreviousData;
                PropagateDefaultInternalValue(parameterItem);
                PropagateData.MarkUpdated(key, previousValue, changed);
            }

            /// <summary>
            /// Same sequence as the default version, applied to MinimumInternalData under the
            /// MinInternal key.
            /// </summary>
            public void UpdateMinInternalValueFromSelf(IDpiParameterItem parameterItem, bool changed)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.MinInternal, parameterItem.Instance);
                var previousValue = PropagateData.Updater[parameterItem.MinimumInternalData].PreviousData;
                PropagateMinInternalValue(parameterItem);
                PropagateData.MarkUpdated(key, previousValue, changed);
            }

            /// <summary>
            /// Same sequence as the default version, applied to MaximumInternalData under the
            /// MaxInternal key.
            /// </summary>
            public void UpdateMaxInternalValueFromSelf(IDpiParameterItem parameterItem, bool changed)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.MaxInternal, parameterItem.Instance);
                var previousValue = PropagateData.Updater[parameterItem.MaximumInternalData].PreviousData;
                PropagateMaxInternalValue(parameterItem);
                PropagateData.MarkUpdated(key, previousValue, changed);
            }

            /// <summary>
            /// Derives the default internal value from the default scaled value. The Min and Max
            /// wrappers below do the same with their own elements and priorities.
            /// </summary>
            public void UpdateDefaultInternalValueFromDefaultScaledValue(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.DefaultInternal;
                var sourceType = PropagateEvaluatePriority.DefaultScaled;
                var element = parameterItem.DefaultInternalData;
                var scaledData = parameterItem.DefaultScaledData.Data;

                UpdateMMDInternalValueFromMMDScaledValue(parameterItem, selfType, sourceType, element, scaledData);
            }

            public void UpdateMinInternalValueFromMinScaledValue(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.MinInternal;
                var sourceType = PropagateEvaluatePriority.MinScaled;
                var element = parameterItem.MinimumInternalData;
                var scaledData = parameterItem.MinimumScaledData.Data;

                UpdateMMDInternalValueFromMMDScaledValue(parameterItem, selfType, sourceType, element, scaledData);
            }

            public void UpdateMaxInternalValueFromMaxScaledValue(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.MaxInternal;
                var sourceType = PropagateEvaluatePriority.MaxScaled;
                var element = parameterItem.MaximumInternalData;
                var scaledData = parameterItem.MaximumScaledData.Data;

                UpdateMMDInternalValueFromMMDScaledValue(parameterItem, selfType, sourceType, element, scaledData);
            }

            /// <summary>
            /// Converts a scaled datum into internal form for the element's MMDType and writes it
            /// through PropagateData.Updater. The only source key is the matching scaled key of the
            /// same item, and no Propagate hook follows the write.
            /// </summary>
            private void UpdateMMDInternalValueFromMMDScaledValue(IDpiParameterItem parameterItem, PropagateEvaluatePriority selfType, PropagateEvaluatePriority sourceType, IDpiParameterMMDInternalValue element, Datum<DpiParameterData> scaledData)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(selfType, parameterItem.Instance);
                var sourceKey = new Tuple<PropagateEvaluatePriority, ushort>(sourceType, parameterItem.Instance);
                if (!PropagateData.HasBeenUpdatedLess(key, sourceKey.ToEnumerable()))
                {
                    return;
                }

                Datum<DpiParameterData> d = element.Data;

                Datum<DpiParameterData> newDataValue;
                // If the conversion fails, the method returns before writing or marking, so the
                // element and the pass's records stay as they were.
                if (!parameterItem.TryConvertScaledToInternal(scaledData, element.MMDType, out newDataValue).IsSuccess())
                {
                    return;
                }

                // object.Equals treats two nulls as equal and otherwise uses the values' own
                // Equals, so a null on either side does not throw here.
                bool changed = !object.Equals(d.Value, newDataValue.Value);

                if (!changed && d.UtcTimeStamp == PropagateData.TimeStamp)
                {
                    return;
                }

                // Whatever stamp the conversion returned, the written datum always carries the
                // pass's TimeStamp.
                newDataValue = newDataValue.ChangeTime(PropagateData.TimeStamp);
                ((IDpiParameterValuePropagate)(object)element).SetData(newDataValue, PropagateData.Updater, false);
                PropagateData.MarkUpdated(key, d, changed);
            }

            /// <summary>
            /// Takes the default internal value from the Default field of the item's full online
            /// read. The Min and Max wrappers use the Minimum and Maximum fields of the same read.
            /// </summary>
            public void UpdateDefaultInternalValueFromOnlineFull(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.DefaultInternal;
                var element = parameterItem.DefaultInternalData;
                uint newValueUint = element.ParameterItem.OnlineReadFull.Data.Value.Default;
                Action<IDpiParameterItem> propagateAction = PropagateDefaultInternalValue;

                UpdateMMDInternalValueFromOnlineFull(parameterItem, selfType, element, newValueUint, propagateAction);
            }

            public void UpdateMinInternalValueFromOnlineFull(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.MinInternal;
                var element = parameterItem.MinimumInternalData;
                uint newValueUint = element.ParameterItem.OnlineReadFull.Data.Value.Minimum;
                Action<IDpiParameterItem> propagateAction = PropagateMinInternalValue;

                UpdateMMDInternalValueFromOnlineFull(parameterItem, selfType, element, newValueUint, propagateAction);
            }

            public void UpdateMaxInternalValueFromOnlineFull(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.MaxInternal;
                var element = parameterItem.MaximumInternalData;
                uint newValueUint = element.ParameterItem.OnlineReadFull.Data.Value.Maximum;
                Action<IDpiParameterItem> propagateAction = PropagateMaxInternalValue;

                UpdateMMDInternalValueFromOnlineFull(parameterItem, selfType, element, newValueUint, propagateAction);
            }

            /// <summary>
            /// Writes a raw uint from the online read into the element, provided the item's
            /// OnlineFull key passes the freshness check, and then runs propagateAction.
            /// </summary>
            private void UpdateMMDInternalValueFromOnlineFull(IDpiParameterItem parameterItem, PropagateEvaluatePriority selfEvalutateType, IDpiParameterMMDInternalValue element, uint newValueUint, Action<IDpiParameterItem> propagateAction)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(selfEvalutateType, parameterItem.Instance);
                var sourceKey = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.OnlineFull, parameterItem.Instance);
                if (!PropagateData.HasBeenUpdatedLess(key, sourceKey.ToEnumerable()))
                {
                    return;
                }

                Datum<DpiParameterData> d = element.Data;

                // The comparison works on the written form: the held value is reduced with
                // GetUIntToWrite and compared with the read uint, so two data with the same
                // written uint count as unchanged.
                bool changed = !object.Equals(d.Value.GetUIntToWrite(), newValueUint);

                if (!changed && d.UtcTimeStamp == PropagateData.TimeStamp)
                {
                    return;
                }

                // The uint becomes DpiParameterData only after the early returns, so an unchanged
                // value that is already stamped needs no conversion.
                DpiParameterData newDataValue = element.ParameterItem.GetInternalValue(newValueUint);

                var newData = element.GetData(newDataValue, PropagateData.TimeStamp);
                ((IDpiParameterValuePropagate)element).SetData(newData, PropagateData.Updater, false);
                PropagateData.MarkUpdated(key, d, changed);

                // Propagate infomation external part.
                propagateAction.Invoke(parameterItem);
            }

            /// <summary>
            /// Copies the element's offline-active value into the default internal value. The Min
            /// and Max wrappers differ only in element, priorities and hook.
            /// </summary>
            public void UpdateDefaultInternalValueFromOfflineActive(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.DefaultInternal;
                var offlineActiveType = PropagateEvaluatePriority.DefaultOfflineActive;
                var element = parameterItem.DefaultInternalData;
                Action<IDpiParameterItem> propagateAction = PropagateDefaultInternalValue;

                UpdateMMDInternalValueFromOfflineActive(parameterItem, selfType, offlineActiveType, element, propagateAction);
            }

            public void UpdateMinInternalValueFromOfflineActive(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.MinInternal;
                var offlineActiveType = PropagateEvaluatePriority.MinOfflineActive;
                var element = parameterItem.MinimumInternalData;
                Action<IDpiParameterItem> propagateAction = PropagateMinInternalValue;

                UpdateMMDInternalValueFromOfflineActive(parameterItem, selfType, offlineActiveType, element, propagateAction);
            }


            public void UpdateMaxInternalValueFromOfflineActive(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.MaxInternal;
                var offlineActiveType = PropagateEvaluatePriority.MaxOfflineActive;
                var element = parameterItem.MaximumInternalData;
                Action<IDpiParameterItem> propagateAction = PropagateMaxInternalValue;

                UpdateMMDInternalValueFromOfflineActive(parameterItem, selfType, offlineActiveType, element, propagateAction);
            }

            /// <summary>
            /// The freshness check uses the matching OfflineActive key of the same item. The value
            /// written is the element's own OfflineActiveData, stamped with the pass's TimeStamp,
            /// and propagateAction runs afterwards.
            /// </summary>
            private void UpdateMMDInternalValueFromOfflineActive(IDpiParameterItem parameterItem, PropagateEvaluatePriority selfEvalutateType, PropagateEvaluatePriority offlineActiveType, IDpiParameterMMDInternalValue element, Action<IDpiParameterItem> propagateAction)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(selfEvalutateType, parameterItem.Instance);
                var sourceKey = new Tuple<PropagateEvaluatePriority, ushort>(offlineActiveType, parameterItem.Instance);
                if (!PropagateData.HasBeenUpdatedLess(key, sourceKey.ToEnumerable()))
                {
                    return;
                }

                Datum<DpiParameterData> d = element.Data;

                DpiParameterData dataValue = element.OfflineActiveData.Value;
                bool changed = !object.Equals(d.Value, dataValue);

                if (!changed && d.UtcTimeStamp == PropagateData.TimeStamp)
                {
                    return;
                }

                var data = element.GetData(dataValue, PropagateData.TimeStamp);
                ((IDpiParameterValuePropagate)element).SetData(data, PropagateData.Updater, false);
                PropagateData.MarkUpdated(key, d, changed);

                // Propagate infomation external part.
                propagateAction.Invoke(parameterItem);
            }

            /// <summary>
            /// Hooks called only from the scaled FromSelf methods below, after a scaled default,
            /// minimum or maximum has been written. They are empty here.
            /// </summary>
            public virtual void PropagateDefaultScaledValue(IDpiParameterItem parameterItem) { }
            public virtual void PropagateMinScaledValue(IDpiParameterItem parameterItem) { }
            public virtual void PropagateMaxScaledValue(IDpiParameterItem parameterItem) { }

            /// <summary>
            /// Same sequence as the internal FromSelf methods, applied to the scaled default. The
            /// Min and Max versions follow with their own keys and elements.
            /// </summary>
            public void UpdateDefaultScaledValueFromSelf(IDpiParameterItem parameterItem, bool changed)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.DefaultScaled, parameterItem.Instance);
                var previousValue = PropagateData.Updater[parameterItem.DefaultScaledData].PreviousData;
                PropagateDefaultScaledValue(parameterItem);
                PropagateData.MarkUpdated(key, previousValue, changed);
            }

            public void UpdateMinScaledValueFromSelf(IDpiParameterItem parameterItem, bool changed)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.MinScaled, parameterItem.Instance);
                var previousValue = PropagateData.Updater[parameterItem.MinimumScaledData].PreviousData;
                PropagateMinScaledValue(parameterItem);
                PropagateData.MarkUpdated(key, previousValue, changed);
            }

            public void UpdateMaxScaledValueFromSelf(IDpiParameterItem parameterItem, bool changed)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.MaxScaled, parameterItem.Instance);
                var previousValue = PropagateData.Updater[parameterItem.MaximumScaledData].PreviousData;
                PropagateMaxScaledValue(parameterItem);
                PropagateData.MarkUpdated(key, previousValue, changed);
            }

            /// <summary>
            /// Recomputes the default scaled value from the default internal value. The Min and Max
            /// versions below pass their own elements and priorities.
            /// </summary>
            public void UpdateDefaultScaledValueFromDefaultInternalValue(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.DefaultScaled;
                var sourceType = PropagateEvaluatePriority.DefaultInternal;
                var internalData = parameterItem.DefaultInternalData.Data;
                var element = parameterItem.DefaultScaledData;

                UpdateMMDScaledValueFromMMDInternalValue(parameterItem, selfType, sourceType, internalData, element);
            }

            public void UpdateMinScaledValueFromMinInternalValue(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.MinScaled;
                var sourceType = PropagateEvaluatePriority.MinInternal;
                var internalData = parameterItem.MinimumInternalData.Data;
                var element = parameterItem.MinimumScaledData;

                UpdateMMDScaledValueFromMMDInternalValue(parameterItem, selfType, sourceType, internalData, element);
            }

            public void UpdateMaxScaledValueFromMaxInternalValue(IDpiParameterItem parameterItem)
            {
                var selfType = PropagateEvaluatePriority.MaxScaled;
                var sourceType = PropagateEvaluatePriority.MaxInternal;
                var internalData = parameterItem.MaximumInternalData.Data;
                var element = parameterItem.MaximumScaledData;

                UpdateMMDScaledValueFromMMDInternalValue(parameterItem, selfType, sourceType, internalData, element);
            }

            /// <summary>
            /// Scales an internal datum for the element's MMDType. The sources are the internal key
            /// plus the four scaling keys (base, multiplier, divisor and offset), so a change to
            /// any of them can make this routine run again.
            /// </summary>
            private void UpdateMMDScaledValueFromMMDInternalValue(IDpiParameterItem parameterItem, PropagateEvaluatePriority selfEvalutateType, PropagateEvaluatePriority internalEvaluateType, Datum<DpiParameterData> internalData, IDpiParameterMMDScaledValue element)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(selfEvalutateType, parameterItem.Instance);
                var sourceKey = new List<Tuple<PropagateEvaluatePriority, ushort>>()
                {
                    new Tuple<PropagateEvaluatePriority, ushort>(internalEvaluateType, parameterItem.Instance),
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.ScalingBase, parameterItem.Instance),
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.ScalingMult, parameterItem.Instance),
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.ScalingDiv, parameterItem.Instance),
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.ScalingOffset, parameterItem.Instance),
                };

                if (!PropagateData.HasBeenUpdatedLess(key, sourceKey))
                {
                    return;
                }

                // The stamp is the smallest of the pass time, the internal datum's stamp and the
                // stamps of the four scaling factors. Example: pass time 10, internal 7, base 5
                // and the other factors 9 give a stamp of 5.
                DateTime timeStamp = Math2.Min(
                    PropagateData.TimeStamp,
                    internalData.UtcTimeStamp,
                    parameterItem.Base.Data.UtcTimeStamp,
                    parameterItem.Multiplier.Data.UtcTimeStamp,
                    parameterItem.Divisor.Data.UtcTimeStamp,
                    parameterItem.Offset.Data.UtcTimeStamp);

                Datum<DpiParameterData> d = element.Data;
                Datum<DpiParameterData> scaledData = parameterItem.ConvertInternalToScaled(internalData, element.MMDType);

                bool changed = !object.Equals(d.Value, scaledData.Value);

                // The unchanged check compares against this computed stamp, not the pass time. A
                // value stamped 5 in the example would never equal pass time 10, so comparing with
                // the pass time would rewrite it on every call.
                if (!changed && d.UtcTimeStamp == timeStamp)
                {
                    return;
                }

                // Written with the two-argument SetData, unlike the three-argument calls used for
                // internal values, and no Propagate hook follows.
                element.SetData(scaledData.ChangeTime(timeStamp), PropagateData.Updater);
                PropagateData.MarkUpdated(key, d, changed);
            }

            /// <summary>
            /// Hook for the item's current internal value; it is empty here.
            /// </summary>
            public virtual void PropagateInternalValue(IDpiParameterItem parameterItem) { }

            /// <summary>
            /// Sets the item's current internal value from a raw uint, stamped with the pass's
            /// TimeStamp, with no freshness check. If the value is equal and already stamped in
            /// this pass, the method returns early and UpdateInternalFromSelf is not called.
            /// </summary>
            public void SetInternalValue(IDpiParameterItem parameterItem, uint value)
            {
                var internalValue = parameterItem.InternalValue;
                Datum<DpiParameterData> prevValue = internalValue.Data;
                var newValue = parameterItem.InternalValue.GetData(parameterItem.GetInternalValue(value), PropagateData.TimeStamp);
                bool changed = prevValue.Value != newValue.Value;

                if (!changed && prevValue.UtcTimeStamp == PropagateData.TimeStamp)
                {
                    return;
                }

                ((IDpiParameterValuePropagate)internalValue).SetData(newValue, PropagateData.Updater, false);

                // Called after the write with the changed flag, so the follow-up sees the new
                // value in the item.
                UpdateInternalFromSelf(parameterItem, changed);
            }
        }
    }
}

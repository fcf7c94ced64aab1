using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    internal partial class DpiParametersClass
    {
        private partial class BasePropagateVisitor
        {
            #region Internal value

            /// <summary>
            /// Called after the internal value was set directly; the previous datum is read from
            /// the updater, which holds the value as it was before the set.
            /// </summary>
            public void UpdateInternalFromSelf(IDpiParameterItem parameterItem, bool changed)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Internal, parameterItem.Instance);
                var previousValue = PropagateData.Updater[parameterItem.InternalValue].PreviousData;
                PropagateData.MarkConfigChangedIfNeeded(PropagateEvaluatePriority.Internal, parameterItem.InternalValue, changed);
                PropagateData.MarkUpdated(key, previousValue, changed);
                PropagateInternalValue(parameterItem);
            }

            /// <summary>
            /// Takes the internal value from the full online read of the device.
            /// </summary>
            public void UpdateInternalFromOnlineFull(IDpiParameterItem parameterItem)
            {
                var sources = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.OnlineFull, parameterItem.Instance).ToEnumerable();
                uint newValue = parameterItem.OnlineReadFull.Data.Value.ParameterValue;
                SetInternalFromSource(parameterItem, sources, () => parameterItem.GetInternalValue(newValue));
            }

            /// <summary>
            /// Takes the internal value from the default internal value (a reset to defaults).
            /// </summary>
            public void UpdateInternalFromDefault(IDpiParameterItem parameterItem)
            {
                var sources = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.DefaultInternal, parameterItem.Instance).ToEnumerable();
                SetInternalFromSource(parameterItem, sources, () => parameterItem.DefaultInternalData.Data.Value);
            }

            /// <summary>
            /// Takes the internal value back from the scaled value after the scaled value was
            /// written; a scaled value that does not convert leaves the internal value as it is.
            /// </summary>
            public void UpdateInternalFromScaled(IDpiParameterItem parameterItem)
            {
                var sources = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Scaled, parameterItem.Instance).ToEnumerable();
                SetInternalFromSource(parameterItem, sources, () =>
                {
                    Datum<DpiParameterData> internalData;
                    if (!parameterItem.TryConvertScaledToInternal(parameterItem.ScaledValue.Data, MMDVType.Value, out internalData).IsSuccess())
                    {
                        return null;
                    }
                    return internalData.Value;
                });
            }

            /// <summary>
            /// A linked parameter (link not 0) takes the internal value of its link source.
            /// </summary>
            public void UpdateInternalFromLinkSource(IDpiParameterItem parameterItem)
            {
                ushort sourceInstance = parameterItem.Link.Data.Value;
                IDpiParameterItem source;
                if (sourceInstance == 0 || !Manager.Items.TryGetValue(sourceInstance, out source))
                {
                    return;
                }

                var sources = new List<Tuple<PropagateEvaluatePriority, ushort>>
                {
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Internal, source.Instance),
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Link, parameterItem.Instance),
                };
                SetInternalFromSource(parameterItem, sources, () => parameterItem.GetInternalValue(source.InternalValue.Data.Value.GetUIntToWrite()));
            }

            /// <summary>
            /// Shared path: the internal value is written when one of its sources was updated more
            /// recently in this pass, and what depends on it is queued.
            /// </summary>
            private void SetInternalFromSource(IDpiParameterItem parameterItem, IEnumerable<Tuple<PropagateEvaluatePriority, ushort>> sources, Func<DpiParameterData> getNewValue)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Internal, parameterItem.Instance);
                if (!PropagateData.HasBeenUpdatedLess(key, sources))
                {
                    return;
                }

                DpiParameterData newValue = getNewValue();
                if (newValue.IsNull())
                {
                    return;
                }

                var internalValue = parameterItem.InternalValue;
                Datum<DpiParameterData> previous = internalValue.Data;
                bool changed = previous.Value != newValue;
                if (!changed && previous.UtcTimeStamp == PropagateData.TimeStamp)
                {
                    return;
                }

                ((IDpiParameterValuePropagate)internalValue).SetData(internalValue.GetData(newValue, PropagateData.TimeStamp), PropagateData.Updater, false);
                PropagateData.MarkConfigChangedIfNeeded(PropagateEvaluatePriority.Internal, internalValue, changed);
                PropagateData.MarkUpdated(key, previous, changed);
                PropagateInternalValue(parameterItem);
            }

            /// <summary>
            /// Queues the internal value of every parameter linked to this one.
            /// </summary>
            public void PropagateInternalValueToLinkSinks(IDpiParameterItem parameterItem)
            {
                HashSet<ushort> sinks;
                if (!Manager.m_currentLinkSrcToSink.TryGetValue(parameterItem.Instance, out sinks))
                {
                    return;
                }

                foreach (ushort sinkInstance in sinks)
                {
                    IDpiParameterItem sink;
                    if (Manager.Items.TryGetValue(sinkInstance, out sink))
                    {
                        PropagateData.AddItemToPropagate(sink, PropagateEvaluatePriority.Internal, UpdateInternalFromLinkSource);
                    }
                }
            }

            /// <summary>
            /// Queues the minimum, maximum, default and scaling values of the parameters that take
            /// them from this parameter's value. A scaling value follows only when this value
            /// changed in the pass, or when forced; a default that is the parameter's own current
            /// value does not follow a value that came from a link source.
            /// </summary>
            public void PropagateInternalValueToMMDSSinks(IDpiParameterItem parameterItem, bool isPropagatingFromLinkSource = false, bool forceScalingConfig = false)
            {
                HashSet<IDpiBasicParameterItemValue> sinks;
                if (!Manager.m_parInstRef.TryGetValue(parameterItem.Instance, out sinks))
                {
                    return;
                }

                bool changed;
                PropagateData.UpdatedInstances.TryGetValue(parameterItem.Instance, out changed);
                bool propagateScaling = changed || forceScalingConfig;

                foreach (var sink in sinks)
                {
                    var owner = (IDpiParameterItem)sink.ParameterItem;
                    if ((object)sink == (object)owner.DefaultInternalData)
                    {
                        if (isPropagatingFromLinkSource && owner.RefEquals(parameterItem))
                        {
                            continue;
                        }
                        PropagateData.AddItemToPropagate(owner, PropagateEvaluatePriority.DefaultOfflineActive, UpdateDefaultOfflineActiveFromOffline);
                    }
                    else if ((object)sink == (object)owner.MinimumInternalData)
                    {
                        PropagateData.AddItemToPropagate(owner, PropagateEvaluatePriority.MinOfflineActive, UpdateMinOfflineActiveFromOffline);
                    }
                    else if ((object)sink == (object)owner.MaximumInternalData)
                    {
                        PropagateData.AddItemToPropagate(owner, PropagateEvaluatePriority.MaxOfflineActive, UpdateMaxOfflineActiveFromOffline);
                    }
                    else if (propagateScaling && (object)sink == (object)owner.Base)
                    {
                        PropagateData.AddItemToPropagate(owner, PropagateEvaluatePriority.ScalingBaseOfflineActive, UpdateBaseScalingOfflineActiveFromReference);
                    }
                    else if (propagateScaling && (object)sink == (object)owner.Multiplier)
                    {
                        PropagateData.AddItemToPropagate(owner, PropagateEvaluatePriority.ScalingMultOfflineActive, UpdateMultScalingOfflineActiveFromReference);
                    }
                    else if (propagateScaling && (object)sink == (object)owner.Divisor)
                    {
                        PropagateData.AddItemToPropagate(owner, PropagateEvaluatePriority.ScalingDivOfflineActive, UpdateDivScalingOfflineActiveFromReference);
                    }
                    else if (propagateScaling && (object)sink == (object)owner.Offset)
                    {
                        PropagateData.AddItemToPropagate(owner, PropagateEvaluatePriority.ScalingOffsetOfflineActive, UpdateOffsetScalingOfflineActiveFromReference);
                    }
                }
            }

            #endregion

            #region Scaling values

            public void UpdateBaseScalingOfflineActiveFromReference(IDpiParameterItem parameterItem)
            {
                UpdateScalingOfflineActiveFromReference(parameterItem, new ScalingUshort(parameterItem.Base), PropagateEvaluatePriority.ScalingBaseOfflineActive, PropagateBaseScalingOfflineActive);
            }

            public void UpdateMultScalingOfflineActiveFromReference(IDpiParameterItem parameterItem)
            {
                UpdateScalingOfflineActiveFromReference(parameterItem, new ScalingUshort(parameterItem.Multiplier), PropagateEvaluatePriority.ScalingMultOfflineActive, PropagateMultScalingOfflineActive);
            }

            public void UpdateDivScalingOfflineActiveFromReference(IDpiParameterItem parameterItem)
            {
                UpdateScalingOfflineActiveFromReference(parameterItem, new ScalingUshort(parameterItem.Divisor), PropagateEvaluatePriority.ScalingDivOfflineActive, PropagateDivScalingOfflineActive);
            }

            public void UpdateOffsetScalingOfflineActiveFromReference(IDpiParameterItem parameterItem)
            {
                UpdateScalingOfflineActiveFromReference(parameterItem, new ScalingShort(parameterItem.Offset), PropagateEvaluatePriority.ScalingOffsetOfflineActive, PropagateOffsetScalingOfflineActive);
            }

            /// <summary>
            /// A scaling value that refers to another parameter takes that parameter's value as its
            /// offline-active value.
            /// </summary>
            private void UpdateScalingOfflineActiveFromReference(IDpiParameterItem parameterItem, IScalingInterface elementWrap,
                PropagateEvaluatePriority selfEvaluateType, Action<IDpiParameterItem> propagateAction)
            {
                IDpiParameterItem reference;
                if (!Manager.Items.TryGetValue(elementWrap.ReferencedParameter, out reference))
                {
                    return;
                }

                var key = new Tuple<PropagateEvaluatePriority, ushort>(selfEvaluateType, parameterItem.Instance);
                var sources = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Internal, reference.Instance).ToEnumerable();
                if (!PropagateData.HasBeenUpdatedLess(key, sources))
                {
                    return;
                }

                var oldData = elementWrap.GetOfflineActive();
                var oldDatum = elementWrap.GetOfflineActiveDatum();
                int newValue = elementWrap.ConvertValue(reference.InternalValue.Data.Value);
                bool changed = oldData.Item1 != newValue;
                if (!changed && oldData.Item2 == PropagateData.TimeStamp)
                {
                    return;
                }

                elementWrap.SetOfflineActive(newValue, PropagateData.TimeStamp);
                PropagateData.MarkUpdated(key, oldDatum, changed);
                propagateAction(parameterItem);
            }

            public void UpdateBaseScalingValueFromOnlineFull(IDpiParameterItem parameterItem)
            {
                UpdateScalingValueFromOnlineFull(parameterItem, new ScalingUshort(parameterItem.Base), parameterItem.OnlineReadFull.Data.Value.Base,
                    PropagateEvaluatePriority.ScalingBase, PropagateBaseScalingValue);
            }

            public void UpdateMultScalingValueFromOnlineFull(IDpiParameterItem parameterItem)
            {
                UpdateScalingValueFromOnlineFull(parameterItem, new ScalingUshort(parameterItem.Multiplier), parameterItem.OnlineReadFull.Data.Value.Multiplier,
                    PropagateEvaluatePriority.ScalingMult, PropagateMultScalingValue);
            }

            public void UpdateDivScalingValueFromOnlineFull(IDpiParameterItem parameterItem)
            {
                UpdateScalingValueFromOnlineFull(parameterItem, new ScalingUshort(parameterItem.Divisor), parameterItem.OnlineReadFull.Data.Value.Divisor,
                    PropagateEvaluatePriority.ScalingDiv, PropagateDivScalingValue);
            }

            public void UpdateOffsetScalingValueFromOnlineFull(IDpiParameterItem parameterItem)
            {
                UpdateScalingValueFromOnlineFull(parameterItem, new ScalingShort(parameterItem.Offset), parameterItem.OnlineReadFull.Data.Value.Offset,
                    PropagateEvaluatePriority.ScalingOffset, PropagateOffsetScalingValue);
            }

            /// <summary>
            /// A change of any scaling value changes every scaled value of the parameter.
            /// </summary>
            public void PropagateAbcScalingValueToXyzScaled(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultScaled, UpdateDefaultScaledValueFromDefaultInternalValue);
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinScaled, UpdateMinScaledValueFromMinInternalValue);
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxScaled, UpdateMaxScaledValueFromMaxInternalValue);
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Scaled, UpdateScaledValueFromInternalValue);
            }

            #endregion

            #region Scaled value

            /// <summary>
            /// Called after the scaled value was set directly.
            /// </summary>
            public void UpdateScaledValueFromSelf(IDpiParameterItem parameterItem, bool changed)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Scaled, parameterItem.Instance);
                var previousValue = PropagateData.Updater[parameterItem.ScaledValue].PreviousData;
                PropagateData.MarkUpdated(key, previousValue, changed);
                PropagateScaledValue(parameterItem);
            }

            /// <summary>
            /// The scaled value follows the internal value and the four scaling values; it is
            /// stamped no newer than the data it was computed from.
            /// </summary>
            public void UpdateScaledValueFromInternalValue(IDpiParameterItem parameterItem)
            {
                var key = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Scaled, parameterItem.Instance);
                var sources = new List<Tuple<PropagateEvaluatePriority, ushort>>
                {
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Internal, parameterItem.Instance),
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.ScalingBase, parameterItem.Instance),
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.ScalingMult, parameterItem.Instance),
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.ScalingDiv, parameterItem.Instance),
                    new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.ScalingOffset, parameterItem.Instance),
                };
                if (!PropagateData.HasBeenUpdatedLess(key, sources))
                {
                    return;
                }

                var internalData = parameterItem.InternalValue.Data;
                DateTime timeStamp = Math2.Min(
                    PropagateData.TimeStamp,
                    internalData.UtcTimeStamp,
                    parameterItem.Base.Data.UtcTimeStamp,
                    parameterItem.Multiplier.Data.UtcTimeStamp,
                    parameterItem.Divisor.Data.UtcTimeStamp,
                    parameterItem.Offset.Data.UtcTimeStamp);

                var scaledValue = parameterItem.ScaledValue;
                Datum<DpiParameterData> previous = scaledValue.Data;
                Datum<DpiParameterData> scaledData = parameterItem.ConvertInternalToScaled(internalData, MMDVType.Value);
                bool changed = !object.Equals(previous.Value, scaledData.Value);
                if (!changed && previous.UtcTimeStamp == timeStamp)
                {
                    return;
                }

                ((IDpiParameterValuePropagate)scaledValue).SetData(scaledData.ChangeTime(timeStamp), PropagateData.Updater, false);
                PropagateData.MarkUpdated(key, previous, changed);
            }

            #endregion
        }
    }
}

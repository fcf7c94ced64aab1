/*
 * Wraps a parameter's ushort or short scaling fields (base, multiplier, divisor, offset) behind
 * one int-based interface, so one update routine can serve every field. Each public
 * UpdateXScalingValueFromOfflineActive picks a wrapper, the field's own priority key, its
 * offline-active source key and the matching PropagateXScalingValue hook, then hands them to
 * UpdateScalingValueFromOfflineActive. That routine asks PropagateData whether to proceed and
 * copies the offline-active value into the live value with PropagateData's time stamp. It then
 * passes the replaced datum to MarkUpdated and calls the hook, which derived visitors override to
 * queue dependants. Name and units are refreshed from the OnlineFull read behind the same kind of
 * guard.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    internal partial class DpiParametersClass
    {
        #region Internal Class BasePropagateVisitor
        private partial class BasePropagateVisitor
        {
            #region Internal functions
            #region Local classes
            #region interface IScalingInterface
            /// <summary>
            /// Common int view over a typed scaling value: getters widen the stored value to int
            /// and setters narrow it back, so the shared update routine never handles ushort or
            /// short directly.
            /// </summary>
            private interface IScalingInterface
            {
                IDpiParameterItem ParameterItem { get; }
                int GetOffline();
                /// <summary>
                /// Returns the offline-active value with its UTC time stamp; the update routine
                /// uses only the value.
                /// </summary>
                Tuple<int, DateTime> GetOfflineActive();
                Datum GetOfflineActiveDatum();
                /// <summary>
                /// Returns the live value with its UTC time stamp; the stamp is compared with
                /// PropagateData.TimeStamp to detect a write already made in the current pass.
                /// </summary>
                Tuple<int, DateTime> GetValue();
                Datum GetValueDatum();
                /// <summary>
                /// Converts a DpiParameterData to the wrapped numeric type and widens the result to
                /// int.
                /// </summary>
                int ConvertValue(DpiParameterData value);
                void SetOfflineActive(int newValue, DateTime utcTimeStamp);
                void SetValue(int newValue, DateTime utcTimeStamp, UpdatedDataSet updater);
                /// <summary>
                /// Instance number of the parameter this scaling field refers to.
                /// </summary>
                ushort ReferencedParameter { get; }
            }
            #endregion            
            #region class ScalingUshort
            /// <summary>
            /// Wrapper for ushort scaling fields (base, multiplier and divisor in this file). The
            /// wrapped object is cast to IDpiParameterOnOffInternalInfo&lt;ushort&gt;,
            /// IDpiParameterValueInternalInfo&lt;ushort&gt; and IDpiParameterValuePropagate, so it
            /// must implement all three or the member call throws.
            /// </summary>
            private class ScalingUshort : IScalingInterface
            {
                private IDpiScalingValue<ushort> m_scaling;
                public ScalingUshort(IDpiScalingValue<ushort> scaling)
                {
                    m_scaling = scaling;
                }

                public IDpiParameterItem ParameterItem
                {
                    get { return (m_scaling as IDpiParameterOnOffInternalInfo<ushort>).ParameterItem; }
                }

                public int GetOffline()
                {
                    // Returns only the offline value, without its time stamp.
                    return (m_scaling as IDpiParameterOnOffInternalInfo<ushort>).OfflineData.Value;
                }

                public Tuple<int, DateTime> GetOfflineActive()
                {
                    var data = (m_scaling as IDpiParameterOnOffInternalInfo<ushort>).OfflineActiveData;
                    return new Tuple<int, DateTime>(data.Value, data.UtcTimeStamp);
                }

                public Datum GetOfflineActiveDatum()
                {
                    return (m_scaling as IDpiParameterOnOffInternalInfo<ushort>).OfflineActiveData;
                }

                public Tuple<int, DateTime> GetValue()
                {
                    var data = (m_scaling as IDpiParameterValueInternalInfo<ushort>).Data;
                    return new Tuple<int, DateTime>(data.Value, data.UtcTimeStamp);
                }

                public Datum GetValueDatum()
                {
                    return (m_scaling as IDpiParameterValueInternalInfo<ushort>).Data;
                }

                public int ConvertValue(DpiParameterData value)
                {
                    // Explicit conversion of DpiParameterData to ushort, then implicit widening to
                    // int.
                    return (ushort)value;
                }

                /// <summary>
                /// Builds a datum from the narrowed value and stamp through the value interface's
                /// GetData and stores it as the offline-active datum; unlike SetValue, nothing goes
                /// through IDpiParameterValuePropagate here.
                /// </summary>
                public void SetOfflineActive(int newValue, DateTime utcTimeStamp)
                {
                    (m_scaling as IDpiParameterOnOffInternalInfo<ushort>).OfflineActiveData = (m_scaling as IDpiParameterValueInternalInfo<ushort>).GetData((ushort)newValue, utcTimeStamp);
                }

                /// <summary>
                /// newValue is narrowed to ushort, so it must lie in 0..65535; unless checked
                /// arithmetic is enabled, 65536 would be stored as 0. The datum is then written
                /// through IDpiParameterValuePropagate.SetData together with the updater.
                /// </summary>
                public void SetValue(int newValue, DateTime utcTimeStamp, UpdatedDataSet updater)
                {
                    var datum = (m_scaling as IDpiParameterValueInternalInfo<ushort>).GetData((ushort)newValue, utcTimeStamp);
                    ((IDpiParameterValuePropagate)m_scaling).SetData(datum, updater, false);
                }

                public ushort ReferencedParameter
                {
                    get { return (m_scaling as IDpiParameterOnOffInternalInfo<ushort>).RefParameterInstance; }
                }
            }
            #endregion
            #region class ScalingShort
            /// <summary>
            /// Same as ScalingUshort but for short fields (the offset here): a stored -5 comes back
            /// as int -5, and setters narrow to -32768..32767.
            /// </summary>
            private class ScalingShort : IScalingInterface
            {
                private IDpiScalingValue<short> m_scaling;
                public ScalingShort(IDpiScalingValue<short> scaling)
                {
                    m_scaling = scaling;
                }

                public IDpiParameterItem ParameterItem
                {
                    get { return (m_scaling as IDpiParameterOnOffInternalInfo<short>).ParameterItem; }
                }

                public int GetOffline()
                {
                    return (m_scaling as IDpiParameterOnOffInternalInfo<short>).OfflineData.Value;
                }

                public Tuple<int, DateTime> GetOfflineActive()
                {
                    var data = (m_scaling as IDpiParameterOnOffInternalInfo<short>).OfflineActiveData;
                    return new Tuple<int, DateTime>(data.Value, data.UtcTimeStamp);
                }

                public Datum GetOfflineActiveDatum()
                {
                    return (m_scaling as IDpiParameterOnOffInternalInfo<short>).OfflineActiveData;
                }

                public Tuple<int, DateTime> GetValue()
                {
                    var data = (m_scaling as IDpiParameterValueInternalInfo<short>).Data;
                    return new Tuple<int, DateTime>(data.Value, data.UtcTimeStamp);
                }

                public Datum GetValueDatum()
                {
                    return (m_scaling as IDpiParameterValueInternalInfo<short>).Data;
                }

                public int ConvertValue(DpiParameterData value)
                {
                    // Explicit conversion to short keeps negative offsets negative when widened to
                    // int.
                    return (short)value;
                }

                public void SetOfflineActive(int newValue, DateTime utcTimeStamp)
                {
                    (m_scaling as IDpiParameterOnOffInternalInfo<short>).OfflineActiveData = (m_scaling as IDpiParameterValueInternalInfo<short>).GetData((short)newValue, utcTimeStamp);
                }

                public void SetValue(int newValue, DateTime utcTimeStamp, UpdatedDataSet updater)
                {
                    var datum = (m_scaling as IDpiParameterValueInternalInfo<short>).GetData((short)newValue, utcTimeStamp);
                    ((IDpiParameterValuePropagate)m_scaling).SetData(datum, updater, false);
                }

                public ushort ReferencedParameter
                {
                    get { return (m_scaling as IDpiParameterOnOffInternalInfo<short>).RefParameterInstance; }
                }
            }
            #endregion
            #endregion

            /// <summary>
            /// Update Base scaling value from offline active
            /// </summary>
            /// <param name="parameterItem"></param>            
            public void UpdateBaseScalingValueFromOfflineActive(IDpiParameterItem parameterItem)
            {
                // Base is a ushort field, so the ushort wrapper is used; the two priorities are
                // this field's own key and its offline-active source key for the
                // HasBeenUpdatedLess check.
                var elementWrap = new ScalingUshort(parameterItem.Base);
                var selfEvalutateType = PropagateEvaluatePriority.ScalingBase;
                var offlineActiveType = PropagateEvaluatePriority.ScalingBaseOfflineActive;
                System.Action<IDpiParameterItem> propagateAction = PropagateBaseScalingValue;
                UpdateScalingValueFromOfflineActive(parameterItem, elementWrap, selfEvalutateType, offlineActiveType, propagateAction);
            }

            /// <summary>
            /// Update mult scaling value from offline active
            /// </summary>
            /// <param name="parameterItem"></param>            
            public void UpdateMultScalingValueFromOfflineActive(IDpiParameterItem parameterItem)
            {
                // Same steps as for the base, using the multiplier's keys and hook.
                var elementWrap = new ScalingUshort(parameterItem.Multiplier);
                var selfEvalutateType = PropagateEvaluatePriority.ScalingMult;
                var offlineActiveType = PropagateEvaluatePriority.ScalingMultOfflineActive;
                System.Action<IDpiParameterItem> propagateAction = PropagateMultScalingValue;
                UpdateScalingValueFromOfflineActive(parameterItem, elementWrap, selfEvalutateType, offlineActiveType, propagateAction);
            }

            /// <summary>
            /// Same steps as for the base and multiplier, applied to the divisor.
            /// </summary>
            public void UpdateDivScalingValueFromOfflineActive(IDpiParameterItem parameterItem)
            {
                var elementWrap = new ScalingUshort(parameterItem.Divisor);
                var selfEvalutateType = PropagateEvaluatePriority.ScalingDiv;
                var offlineActiveType = PropagateEvaluatePriority.ScalingDivOfflineActive;
                System.Action<IDpiParameterItem> propagateAction = PropagateDivScalingValue;
                UpdateScalingValueFromOfflineActive(parameterItem, elementWrap, selfEvalutateType, offlineActiveType, propagateAction);
            }

            public void UpdateOffsetScalingValueFromOfflineActive(IDpiParameterItem parameterItem)
            {
                // Offset is the only field here wrapped as short, so negative offsets survive the
                // int round trip.
                var elementWrap = new ScalingShort(parameterItem.Offset);
                var selfEvalutateType = PropagateEvaluatePriority.ScalingOffset;
                var offlineActiveType = PropagateEvaluatePriority.ScalingOffsetOfflineActive;
                System.Action<IDpiParameterItem> propagateAction = PropagateOffsetScalingValue;
                UpdateScalingValueFromOfflineActive(parameterItem, elementWrap, selfEvalutateType, offlineActiveType, propagateAction);
            }

            /// <summary>
            /// Writes an int supplied from the OnlineFull read into a scaling field. Its steps
            /// match UpdateScalingValueFromOfflineActive, except that the source key is OnlineFull
            /// for this instance and the new value is passed in rather than read from
            /// offline-active.
            /// </summary>
            private void UpdateScalingValueFromOnlineFull(IDpiParameterItem parameterItem, IScalingInterface elementWrap, int newValueInt,
                PropagateEvaluatePriority selfEvalutateType, System.Action<IDpiParameterItem> propagateAction)
            {
                // Key of this field for this instance; the one-element conic list holds the source
                // key it is checked against.
                var fullUpdatedEvaluate = new Tuple<PropagateEvaluatePriority, ushort>(selfEvalutateType, parameterItem.Instance);
                var fullUpdatedConic = new Tuple<PropagateEvaluatePriority, ushort>(
                    PropagateEvaluatePriority.OnlineFull, parameterItem.Instance).ToEnumerable();

                // PropagateData decides from the two keys whether this step runs now; when it
                // reports false nothing is read or written.
                if (!PropagateData.HasBeenUpdatedLess(fullUpdatedEvaluate, fullUpdatedConic))
                {
                    return;
                }

                var oldData = elementWrap.GetValue();
                var oldDatum = elementWrap.GetValueDatum();

                // Both ints are boxed and compared by value, so old 120 and new 120 give false.
                bool isValueUpdated = !(object.Equals(oldData.Item1, newValueInt));

                // Skips only a repeat within the same pass, meaning equal value and a stamp
                // already equal to PropagateData.TimeStamp. An equal value with an older stamp is
                // still rewritten so the stamp advances, and it is marked with isValueUpdated
                // false.
                if (!isValueUpdated && (oldData.Item2 == PropagateData.TimeStamp))
                    return;

                elementWrap.SetValue(newValueInt, PropagateData.TimeStamp, PropagateData.Updater);

                // oldDatum was read before SetValue, so MarkUpdated receives the datum that was
                // replaced.
                PropagateData.MarkUpdated(fullUpdatedEvaluate, oldDatum, isValueUpdated);
                                
                // The hook runs after the field is written and marked, so anything it queues reads
                // the new value.
                propagateAction(parameterItem);
            }

            /// <summary>
            /// Copies a scaling field's offline-active value into its live value. Example: the live
            /// base is 100, stamped in an earlier pass, and offline-active is 250. The guard passes
            /// and isValueUpdated is true, so the base becomes 250 with the current stamp, the key
            /// is marked and the base hook runs. Had offline-active also been 100, the value would
            /// only be restamped and marked as unchanged.
            /// </summary>
            private void UpdateScalingValueFromOfflineActive(IDpiParameterItem parameterItem, IScalingInterface elementWrap,
                PropagateEvaluatePriority selfEvalutateType, PropagateEvaluatePriority offlineActiveType, Action<IDpiParameterItem> propagateAction)
            {
                var fullUpdatedEvaluate = new Tuple<PropagateEvaluatePriority, ushort>(selfEvalutateType, parameterItem.Instance);
                var fullUpdatedConic = new Tuple<PropagateEvaluatePriority, ushort>(
                    offlineActiveType, parameterItem.Instance).ToEnumerable();

                if (!PropagateData.HasBeenUpdatedLess(fullUpdatedEvaluate, fullUpdatedConic))
                {
                    return;
                }

                var oldData = elementWrap.GetValue();
                var oldDatum = elementWrap.GetValueDatum();
                // Only the value of the offline-active pair is used; its own stamp is replaced by
                // PropagateData.TimeStamp on write.
                var offlineActive = elementWrap.GetOfflineActive().Item1;

                bool isValueUpdated = !(object.Equals(oldData.Item1, offlineActive));

                if (!isValueUpdated && (oldData.Item2 == PropagateData.TimeStamp))
                    return;

                elementWrap.SetValue(offlineActive, PropagateData.TimeStamp, PropagateData.Updater);

                PropagateData.MarkUpdated(fullUpdatedEvaluate, oldDatum, isValueUpdated);

                propagateAction(parameterItem);
            }
            #endregion
#region Scaling and scaled value propagation
            // The derived visitors (offline, online, rating, reset to defaults) override these to
            // queue what depends on a changed scaled value or scaling field; the base queues nothing.
            public virtual void PropagateScaledValue(IDpiParameterItem parameterItem) { }
            public virtual void PropagateBaseScalingValue(IDpiParameterItem parameterItem) { }
            public virtual void PropagateMultScalingValue(IDpiParameterItem parameterItem) { }
            public virtual void PropagateDivScalingValue(IDpiParameterItem parameterItem) { }
            public virtual void PropagateOffsetScalingValue(IDpiParameterItem parameterItem) { }
            public virtual void PropagateBaseScalingOfflineActive(IDpiParameterItem parameterItem) { }
            public virtual void PropagateMultScalingOfflineActive(IDpiParameterItem parameterItem) { }
            public virtual void PropagateDivScalingOfflineActive(IDpiParameterItem parameterItem) { }
            public virtual void PropagateOffsetScalingOfflineActive(IDpiParameterItem parameterItem) { }
#endregion
#region Overriden functions
            /// <summary>
            /// Update Name from OnlineFull
            /// </summary>
            /// <param name="parameterItem"></param>
            public void UpdateNameFromOnlineFull(IDpiParameterItem parameterItem)
            {
                // Copies the trimmed parameter name from the OnlineFull read into Name, checking
                // the Name key against the OnlineFull key the same way the scaling updaters do.
                var refData = parameterItem.Name;
                var fullUpdatedEvaluate = new Tuple<PropagateEvaluatePriority, ushort>(
                    PropagateEvaluatePriority.Name, parameterItem.Instance);
                var fullUpdatedConic = new Tuple<PropagateEvaluatePriority, ushort>(
                    PropagateEvaluatePriority.OnlineFull, parameterItem.Instance).ToEnumerable();

                if (!PropagateData.HasBeenUpdatedLess(fullUpdatedEvaluate, fullUpdatedConic))
                {
                    return;
                }

                var refDatum = refData.Data;
                // Surrounding whitespace is removed before comparing, so a read of "Speed  "
                // matches a stored "Speed".
                var newData = parameterItem.OnlineReadFull.Data.Value.ParameterName.Trim();
                // Unchanged text already stamped in this pass is left alone; unchanged text with
                // an older stamp is rewritten to refresh the stamp.
                if (object.Equals(refDatum.Value, newData) && refDatum.UtcTimeStamp == PropagateData.TimeStamp)
                    return;

                // Unlike the scaling updaters, no MarkUpdated call or propagate hook follows this
                // write.
                refData.SetData(newData, PropagateData.TimeStamp, PropagateData.Updater);
            }

            /// <summary>
            /// Update Units from OnlineFull
            /// </summary>
            /// <param name="parameterItem"></param>
            public void UpdateunitsFromOnlineFull(IDpiParameterItem parameterItem)
            {
                // Same steps as UpdateNameFromOnlineFull, applied to Units under the Units key.
                var refData = parameterItem.Units;
                var fullUpdatedEvaluate = new Tuple<PropagateEvaluatePriority, ushort>(
                    PropagateEvaluatePriority.Units, parameterItem.Instance);
                var fullUpdatedConic = new Tuple<PropagateEvaluatePriority, ushort>(
                    PropagateEvaluatePriority.OnlineFull, parameterItem.Instance).ToEnumerable();

                if (!PropagateData.HasBeenUpdatedLess(fullUpdatedEvaluate, fullUpdatedConic))
                {
                    return;
                }

                var refDatum = refData.Data;
                var newData = parameterItem.OnlineReadFull.Data.Value.Units.Trim();
                if (object.Equals(refDatum.Value, newData) && refDatum.UtcTimeStamp == PropagateData.TimeStamp)
                    return;

                refData.SetData(newData, PropagateData.TimeStamp, PropagateData.Updater);
            }
#endregion
        }
        #endregion
    }
}

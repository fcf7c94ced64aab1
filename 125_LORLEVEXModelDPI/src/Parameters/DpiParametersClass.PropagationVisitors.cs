/*
 * Propagates parameter value changes for the DPI parameter manager through a shared,
 * priority-ordered work list. Each visitor class turns a change notification for one parameter
 * item (a Propagate... call) into an update action queued in PropagateData, keyed by evaluation
 * priority and parameter instance. PropagateData.UpdateAll then drains that queue in priority
 * order. Each action it runs may compute a value, record it with MarkUpdated and call another
 * Propagate... method, which queues more work in the same run. The visitors differ in which
 * notifications they handle and which action they pick; for example the offline visitor, unlike
 * the two online ones, also forwards internal values to link sinks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics.Contracts;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.DeviceLogix;


namespace LORLEVEX.Model.DPI.Parameters
{
    internal partial class DpiParametersClass : DpiModuleData, IDpiParametersClass
    {
        private partial class ResetToDefaultsPropagationVisitor : BasePropagateVisitor
        {
            /// <summary>
            /// Passes the shared work list and the owning manager to the base visitor; the
            /// overrides below reach the work list through its PropagateData member.
            /// </summary>
            public ResetToDefaultsPropagationVisitor(PropagateData propagateData, DpiParametersClass manager)
                : base(propagateData, manager)
            {
                
            }
            /// <summary>
            /// A link change queues a recompute of this parameter's internal value from its link
            /// source, as the offline visitor does.
            /// </summary>
            public override void PropagateLink(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Internal, UpdateInternalFromLinkSource);

            }
            /// <summary>
            /// Here a default offline rating change is resolved by
            /// ResetDefaultOfflineActiveFromOffline, with its three-way precedence, instead of by
            /// UpdateDefaultOfflineActiveFromOffline as in the other visitors.
            /// </summary>
            public override void PropagateDefaultOfflineRating(IDpiParameterItem parameterItem)
            {
                
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultOfflineActive, ResetDefaultOfflineActiveFromOffline);
        
            }
            /// <summary>
            /// Chooses the new active default offline value for one parameter by precedence: first
            /// the current internal value of a referenced parameter, then the default offline
            /// rating if present, then the plain offline default. It writes OfflineActiveData only
            /// when the value is stale, changed or not yet stamped for this run, and then schedules
            /// the default internal value to follow.
            /// </summary>
            private void ResetDefaultOfflineActiveFromOffline(IDpiParameterItem parameterItem)
            {
                // All reads and the final write go through this parameter's default internal data
                // object.
                var value = parameterItem.DefaultInternalData;
                // Key for this step in the run's update counts: (DefaultOfflineActive, this
                // instance).
                Tuple<PropagateEvaluatePriority, ushort> itemInfo =
                        new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.DefaultOfflineActive,
                                                                     parameterItem.Instance);
                // Keys whose update counts decide whether this step is stale; left null when the
                // chosen source has no key, which skips the staleness check.
                IEnumerable<Tuple<PropagateEvaluatePriority, ushort>> sources;
                DpiParameterData newDefault;
                IDpiParameterItem referencedItem;
                // Precedence 1: RefParameterInstance names an item in the manager. A lookup miss,
                // or an item for which RefNotEquals against this one is false, falls through to
                // the rating.
                if (parameterItem.Manager.Items.TryGetValue(value.RefParameterInstance, out referencedItem) &&
                    referencedItem.RefNotEquals(parameterItem))
                {
                    // The referenced item's internal value is the source, so this default is
                    // rewritten only when that value has been marked updated more often than this
                    // default.
                    sources =
                        new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Internal,
                                                                     referencedItem.Instance).ToEnumerable();
                    // Converts the referenced item's internal value into this parameter's internal
                    // form: GetUIntToWrite turns the datum into a raw unsigned value, which this
                    // parameter item's GetInternalValue then reads.
                    newDefault = value.ParameterItem.GetInternalValue(referencedItem.InternalValue.Data.Value.GetUIntToWrite());
                }
                else if (value.OfflineRatingData.IsNotNull())
                {
                    // Precedence 2: the default offline rating of this same instance is the
                    // source.
                    sources =
                        new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.DefaultOfflineRating,
                                                                     parameterItem.Instance).ToEnumerable();
                    // The rating datum's value becomes the new default as is, with no conversion.
                    newDefault = value.OfflineRatingData.Value;
                }
                else
                {
                    // Precedence 3: no source key, so the step always goes on to the change test
                    // below.
                    sources = null;
                    // The plain offline default is used when neither a referenced parameter nor a
                    // rating is available.
                    newDefault = value.OfflineData.Value;
                }
                // Returns unless the sources have been marked updated more times in total than
                // this default. Example: sink count 1, referenced internal value count 2, so 1 < 2
                // and it proceeds. If neither key has been marked yet, 0 < 0 is false and it
                // returns without writing.
                if (sources.IsNotNull() && !PropagateData.HasBeenUpdatedLess(itemInfo, sources)) return;
                // Kept both for the change test and as the prior datum handed to MarkUpdated.
                var prevdata = value.Data;
                // This flag is OR-ed into UpdatedInstances by MarkUpdated.
                bool changed = prevdata.Value != newDefault;
                // An equal value already stamped with this run's TimeStamp means the work is done.
                // An equal value with an older stamp is still rewritten, so it carries the new
                // stamp.
                if (!changed && prevdata.UtcTimeStamp == PropagateData.TimeStamp) return;
                // GetData wraps the new default with this run's TimeStamp before it is stored as
                // the active offline default.
                value.OfflineActiveData = value.GetData(newDefault, PropagateData.TimeStamp);
                // Stores the prior datum on the first mark and raises this key's count, which
                // later HasBeenUpdatedLess checks compare against.
                PropagateData.MarkUpdated(itemInfo, prevdata, changed);
                // This visitor's override queues the DefaultInternal update; it runs after this
                // action returns, once UpdateAll reaches its priority.
                PropagateDefaultOfflineActive(parameterItem);
            }
            /// <summary>
            /// Min and max rating changes use the same update actions as the offline visitor.
            /// </summary>
            public override void PropagateMinOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinOfflineActive, UpdateMinOfflineActiveFromOffline);
            }
            public override void PropagateMaxOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxOfflineActive, UpdateMaxOfflineActiveFromOffline);
            }
            /// <summary>
            /// The active offline default, minimum and maximum each feed their internal counterpart
            /// under a separate priority key, so the three never dedupe against each other.
            /// </summary>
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
                // Same pattern for the maximum: the internal maximum follows the active offline
                // maximum.
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxInternal,UpdateMaxInternalValueFromOfflineActive);
            }
        }
    #region Offline Propagate
        private partial class OfflineValuePropagationVisitor : BasePropagateVisitor
        {
            /// <summary>
            /// A link change queues a recompute of the internal value from the link source at
            /// Internal priority.
            /// </summary>
            public override void PropagateLink(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Internal, UpdateInternalFromLinkSource);
            }
            /// <summary>
            /// Offline rating changes are resolved into the matching active offline values, each at
            /// its own OfflineActive priority.
            /// </summary>
            public override void PropagateDefaultOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultOfflineActive, UpdateDefaultOfflineActiveFromOffline);
            }
            public override void PropagateMinOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinOfflineActive, UpdateMinOfflineActiveFromOffline);
            }
            public override void PropagateMaxOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxOfflineActive, UpdateMaxOfflineActiveFromOffline);
            }
            /// <summary>
            /// Active offline values then feed the internal default, minimum and maximum.
            /// </summary>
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
            /// Internal default, minimum and maximum changes are rescaled into their scaled
            /// counterparts.
            /// </summary>
            public override void PropagateDefaultInternalValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultScaled, UpdateDefaultScaledValueFromDefaultInternalValue);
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
            /// An internal value change fans out three ways: the scaled value is queued, while link
            /// sinks and MMDS sinks are called directly rather than queued, the MMDS call with
            /// false.
            /// </summary>
            public override void PropagateInternalValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Scaled, UpdateScaledValueFromInternalValue);
                PropagateInternalValueToLinkSinks(parameterItem);
                PropagateInternalValueToMMDSSinks(parameterItem,false);
            }
            /// <summary>
            /// Scaled and internal values schedule each other: Scaled to Internal here, Internal to
            /// Scaled above. AddItemToPropagate drops a key only while it is still pending, so the
            /// set alone does not stop that back-and-forth.
            /// </summary>
            public override void PropagateScaledValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Internal, UpdateInternalFromScaled);
            }
            /// <summary>
            /// Each active offline scaling parameter (base, multiplier, divisor, offset) refreshes
            /// its matching scaling value under its own priority.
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
            /// All four scaling value changes call one shared helper, so a change to any of them is
            /// handled the same way.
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
        }
    #endregion
    #region Online Propagate
        /// <summary>
        /// Holds the state of one propagation run. It has a deduplicated priority queue of (item,
        /// action) pairs, per-key update counts with the datum from before the first change,
        /// per-instance change flags and a config-change flag.
        /// </summary>
        private class PropagateData
        {
            /// <summary>
            /// Timestamp of the run, fixed at construction. ResetDefaultOfflineActiveFromOffline
            /// stamps its write with it and compares against it to detect work already done in this
            /// run.
            /// </summary>
            public DateTime TimeStamp { get; private set; }

        // {Priority, Instance}
            private HashSet<Tuple<PropagateEvaluatePriority, UInt16>> m_toUpdateSet = new HashSet<Tuple<PropagateEvaluatePriority, UInt16>>();
            /// <summary>
            /// Pending work ordered by priority. m_toUpdateSet mirrors its (priority, instance)
            /// keys, so a key is queued at most once while pending. m_updatedInfo maps the same
            /// keys to how often each was marked updated and the datum it held before its first
            /// mark.
            /// </summary>
            private PriorityQueue<PropagateEvaluatePriority, KeyValuePair<IDpiParameterItem, Action<IDpiParameterItem>>> m_toUpdateQueue = new PriorityQueue<PropagateEvaluatePriority, KeyValuePair<IDpiParameterItem, Action<IDpiParameterItem>>>();
            // {Priority, Item2}
            private Dictionary<Tuple<PropagateEvaluatePriority, UInt16>, EditableTuple<int, Datum>> m_updatedInfo = new Dictionary<Tuple<PropagateEvaluatePriority, UInt16>, EditableTuple<int, Datum>>();
            /// <summary>
            /// Supplied at construction and not replaced afterwards, since the setter is private.
            /// </summary>
            public UpdatedDataSet Updater { get; private set; }
            // True if any updated value is from the link or if the updated item is a config parameter.
            public bool ConfigValueChanged { get; private set; }
            // {item2, changed}
            public Dictionary<UInt16, bool> UpdatedInstances { get; private set; }
            /// <summary>
            /// Unlike the other properties it has a public setter, so a visitor can be attached
            /// after construction.
            /// </summary>
            public BasePropagateVisitor Visitor { get; set; }

            /// <summary>
            /// UpdatedInstances starts empty and ConfigValueChanged starts false; the queue, set
            /// and count map come from their field initializers.
            /// </summary>
            public PropagateData(DateTime utcTimeStamp, UpdatedDataSet updater)
            {
                TimeStamp = utcTimeStamp;
                Updater = updater;
                UpdatedInstances = new Dictionary<UInt16, bool>();
            }

            /// <summary>
            /// Tells whether a sink is stale: true when the sink's update count in this run is
            /// below the sum of its sources' counts, with unmarked keys counting as 0. Example:
            /// sink marked once and two sources marked 1 and 2 times gives 1 &lt; 3, so true. An
            /// empty sources sequence gives false for any sink, and null sources cannot be passed
            /// because they are enumerated.
            /// </summary>
            public bool HasBeenUpdatedLess(Tuple<PropagateEvaluatePriority, ushort> sink, IEnumerable<Tuple<PropagateEvaluatePriority, ushort>> sources )
            {
                int sinkVal = 0;
                int sourceVal = 0;
                EditableTuple<int, Datum> val;
                if (m_updatedInfo.TryGetValue(sink, out val))
                {
                    sinkVal = val.Item1;
                }
                foreach (var source in sources)
                {
                    if (m_updatedInfo.TryGetValue(source, out val))
                    {
                        sourceVal += val.Item1;
                    }
                }
                return sinkVal < sourceVal;
            }
            /// <summary>
            /// The first mark of a key stores count 1 and oldData. Later marks only increment the
            /// count, so the stored datum stays the value from before the run's first change.
            /// </summary>
            public void MarkUpdated(Tuple<PropagateEvaluatePriority, UInt16> item, Datum oldData, bool changed)
            {
                EditableTuple<int, Datum> val;
                // if the update wasn't visited then we set the num updates to 1 otherwise increment the current num update.
                if (m_updatedInfo.TryGetValue(item, out val))
                {
                    ++val.Item1;
                }
                else
                {
                    m_updatedInfo[item] = new EditableTuple<int, Datum>(){Item1 = 1, Item2 = oldData};
                }

                bool changedBefore;
                // TryGetValue leaves changedBefore false for an instance not seen yet.
                UpdatedInstances.TryGetValue(item.Item2, out changedBefore);
                // OR-ing means that once an instance is flagged changed it stays flagged: marks of
                // false, true, false leave true.
                changedBefore |= changed;
                UpdatedInstances[item.Item2] = changedBefore;
            }
            /// <summary>
            /// Acts only when changed is true. A Link change always flags a config change, and an
            /// Internal change flags one only for config parameters. Any other priority throws, but
            /// only when changed is true, so an unchanged call with any priority does nothing.
            /// </summary>
            public void MarkConfigChangedIfNeeded(PropagateEvaluatePriority priority, IDpiBasicParameterItemValue toPropagate, bool changed)
            {
                if (changed)
                {
                    switch (priority)
                    {
                        case PropagateEvaluatePriority.Link:
                            ConfigValueChanged = true;
                            break;
                        case PropagateEvaluatePriority.Internal:
                            if (toPropagate.ParameterItem.IsConfigParameter)
                            {
                                ConfigValueChanged = true;
                            }                            
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("priority", "priority must be link or internal");
                    }
                }
            }
            /// <summary>
            /// Runs queued actions until the queue is empty, including actions queued by earlier
            /// actions, so one call completes the whole cascade.
            /// </summary>
            public void UpdateAll()
            {
                while (m_toUpdateQueue.Count > 0 )
                {
                    var toUpdate = m_toUpdateQueue.Dequeue();

                    // The key is released before the action runs, so the action, or anything it
                    // triggers, can queue the same item at the same priority again.
                    m_toUpdateSet.Remove(new Tuple<PropagateEvaluatePriority, ushort>(toUpdate.Key, toUpdate.Value.Key.Instance));


                    // Runs the action with the item it was queued for.
                    toUpdate.Value.Value.Invoke(toUpdate.Value.Key);
                }
            }
            /// <summary>
            /// Queues the action unless the same (priority, instance) key is already pending. On a
            /// duplicate the first queued action is kept and the new one is dropped, even if it is
            /// a different action.
            /// </summary>
            public void AddItemToPropagate(IDpiParameterItem paramterInstance, PropagateEvaluatePriority updateType, Action<IDpiParameterItem> updateAction)
            {
                if (m_toUpdateSet.Add(new Tuple<PropagateEvaluatePriority, UInt16>(updateType, paramterInstance.Instance)))
                {
                    m_toUpdateQueue.Enqueue(updateType, new KeyValuePair<IDpiParameterItem, Action<IDpiParameterItem>>(paramterInstance, updateAction));
                }
            }
            // returns the old data associated with the parameter item, generates it if it doesn't exist.
            public Datum GetOldData(IDpiParameterItem parameterItem, PropagateEvaluatePriority updateType)
            {
                EditableTuple<int, Datum> val;
                var tuple = new Tuple<PropagateEvaluatePriority, ushort>(updateType, parameterItem.Instance);

                // Found only if MarkUpdated ran for this key; then the stored datum is the one
                // from before the run's first change, otherwise the current datum is returned.
                if (m_updatedInfo.TryGetValue(tuple, out val))
                {
                    return val.Item2;
                }
                return GetNewData(parameterItem, updateType);
            }    
            // Gets the new data from the parameter item based on the priority/type.
            public Datum GetNewData(IDpiParameterItem parameterItem, PropagateEvaluatePriority updateType)
            {
                // Maps each priority to the datum it governs on the item: offline rating and
                // active data for the default, min, max and scaling groups, Data for internal and
                // scaled values, plus link, full online read, name and units.
                switch (updateType)
                {
                    case PropagateEvaluatePriority.OnlineFull:
                        return parameterItem.OnlineReadFull.Data;
                    case PropagateEvaluatePriority.Link:
                        return parameterItem.Link.Data;
                    case PropagateEvaluatePriority.DefaultOfflineRating:
                        return parameterItem.DefaultInternalData.OfflineRatingData;
                    case PropagateEvaluatePriority.MinOfflineRating:
                        return parameterItem.MinimumInternalData.OfflineRatingData;
                    case PropagateEvaluatePriority.MaxOfflineRating:
                        return parameterItem.MaximumInternalData.OfflineRatingData;
                    case PropagateEvaluatePriority.Internal:
                        return parameterItem.InternalValue.Data;
                    case PropagateEvaluatePriority.DefaultOfflineActive:
                        return parameterItem.DefaultInternalData.OfflineActiveData;
                    case PropagateEvaluatePriority.DefaultInternal:
                        return parameterItem.DefaultInternalData.Data;
                    case PropagateEvaluatePriority.MinOfflineActive:
                        return parameterItem.MinimumInternalData.OfflineActiveData;
                    case PropagateEvaluatePriority.MinInternal:
                        return parameterItem.MinimumInternalData.Data;
                    case PropagateEvaluatePriority.MaxOfflineActive:
                        return parameterItem.MaximumInternalData.OfflineActiveData;
                    case PropagateEvaluatePriority.MaxInternal:
                        return parameterItem.MaximumInternalData.Data;
                    case PropagateEvaluatePriority.ScalingBaseOfflineActive:
                        return parameterItem.Base.OfflineActiveData;
                    case PropagateEvaluatePriority.ScalingMultOfflineActive:
                        return parameterItem.Multiplier.OfflineActiveData;
                    case PropagateEvaluatePriority.ScalingDivOfflineActive:
                        return parameterItem.Divisor.OfflineActiveData;
                    case PropagateEvaluatePriority.ScalingOffsetOfflineActive:
                        return parameterItem.Offset.OfflineActiveData;
                    case PropagateEvaluatePriority.ScalingBase:
                        return parameterItem.Base.Data;
                    case PropagateEvaluatePriority.ScalingMult:
                        return parameterItem.Multiplier.Data;
                    case PropagateEvaluatePriority.ScalingDiv:
                        return parameterItem.Divisor.Data;
                    case PropagateEvaluatePriority.ScalingOffset:
                        return parameterItem.Offset.Data;
                    case PropagateEvaluatePriority.DefaultScaled:
                        return parameterItem.DefaultScaledData.Data;
                    case PropagateEvaluatePriority.MinScaled:
                        return parameterItem.MinimumScaledData.Data;
                    case PropagateEvaluatePriority.MaxScaled:
                        return parameterItem.MaximumScaledData.Data;
                    case PropagateEvaluatePriority.Scaled:
                        return parameterItem.ScaledValue.Data;
                    case PropagateEvaluatePriority.Name:
                        return parameterItem.Name.Data;
                    case PropagateEvaluatePriority.Units:
                        return parameterItem.Units.Data;
                }
                // Any priority without a case above throws.
                throw new ArgumentException();
            }
        }
        /// <summary>
        /// Handles changes that come from online device values. A full online read is pushed into
        /// the whole item, and internal values go to the scaled value and MMDS sinks. The active
        /// offline notifications are not overridden here, so base class behavior applies to them.
        /// </summary>
        private class OnlineValuePropagationVisitor : BasePropagateVisitor
        {
            public OnlineValuePropagationVisitor(PropagateData propagateData, DpiParametersClass manager)
                : base(propagateData, manager)
            {
            }

            public override void PropagateBaseScalingValue(IDpiParameterItem parameterItem)
            {
                PropagateAbcScalingValueToXyzScaled(parameterItem);
            }

            public override void PropagateDefaultInternalValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultScaled, UpdateDefaultScaledValueFromDefaultInternalValue);
            }
            public override void PropagateDefaultOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultOfflineActive, UpdateDefaultOfflineActiveFromOffline);                
            }
            public override void PropagateDivScalingValue(IDpiParameterItem parameterItem)
            {
                PropagateAbcScalingValueToXyzScaled(parameterItem);
            }
            public override void PropagateInternalValue(IDpiParameterItem parameterItem)
            {       
                
                // Unlike the offline visitor, no link sinks are notified here.
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Scaled, UpdateScaledValueFromInternalValue);    
         
                    PropagateInternalValueToMMDSSinks(parameterItem,false);
            }
            public override void PropagateMaxInternalValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxScaled, UpdateMaxScaledValueFromMaxInternalValue);
            }
            public override void PropagateMaxOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxOfflineActive, UpdateMaxOfflineActiveFromOffline);
            }
            public override void PropagateMinInternalValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinScaled, UpdateMinScaledValueFromMinInternalValue);
            }
            public override void PropagateMinOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinOfflineActive, UpdateMinOfflineActiveFromOffline);
            }

            public override void PropagateMultScalingValue(IDpiParameterItem parameterItem)
            {
                PropagateAbcScalingValueToXyzScaled(parameterItem);
            }
            public override void PropagateOffsetScalingValue(IDpiParameterItem parameterItem)
            {
                PropagateAbcScalingValueToXyzScaled(parameterItem);
            }
            /// <summary>
            /// A full online read reaches every part of the item through
            /// PropagateOnlineFullToWholeItem, not through the queue directly.
            /// </summary>
            public override void PropagateOnlineFull(IDpiParameterItem parameterItem)
            {
                PropagateOnlineFullToWholeItem(parameterItem);

            }
            /// <summary>
            /// As offline, a scaled change queues a recompute of the internal value.
            /// </summary>
            public override void PropagateScaledValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Internal, UpdateInternalFromScaled);
            }

        }
        /// <summary>
        /// Handles changes in ratings read online. Rating changes reach the active offline values,
        /// internal default, min, max and current values reach their scaled forms, and scaling
        /// value changes share the scaling helper. It overrides neither the scaled-to-internal path
        /// nor the full online read.
        /// </summary>
        private class OnlineRatingPropagationVisitor : BasePropagateVisitor
        {
            public OnlineRatingPropagationVisitor(PropagateData propagateData, DpiParametersClass manager)
                : base(propagateData, manager)
            {
            }
            public override void PropagateDefaultOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultOfflineActive, UpdateDefaultOfflineActiveFromOffline);               
            }

            public override void PropagateMinOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinOfflineActive, UpdateMinOfflineActiveFromOffline);
            }

            public override void PropagateMaxOfflineRating(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxOfflineActive, UpdateMaxOfflineActiveFromOffline);
            }
            public override void PropagateDefaultInternalValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultScaled, UpdateDefaultScaledValueFromDefaultInternalValue);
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
            /// Internal value changes queue the scaled update and also go to MMDS sinks, passing
            /// false as the other visitors do.
            /// </summary>
            public override void PropagateInternalValue(IDpiParameterItem parameterItem)
            {
                PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Scaled, UpdateScaledValueFromInternalValue);
                PropagateInternalValueToMMDSSinks(parameterItem,false);
            }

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

        }
    #endregion
    }
}

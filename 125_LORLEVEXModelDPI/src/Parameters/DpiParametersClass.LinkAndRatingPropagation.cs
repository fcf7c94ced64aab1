/*
 * Propagates changes through the DPI parameter set: it resets every parameter to its defaults
 * (rating limits, links, default values), routes one changed value to a propagation visitor, and
 * resolves path identifiers to changeable data. Each entry point creates a PropagateData bound to
 * a timestamp and an UpdatedDataSet, lets a visitor write values and queue follow-up work on it,
 * and runs UpdateAll. It then reports a config change to DeviceInfo and notifies each parameter
 * instance the pass recorded as updated. Link writes also keep the manager's two link lookup maps
 * in step.
 */
namespace LORLEVEX.Model.DPI.Parameters
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Model.DPI.RatingTable;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Model.StdDrive.Parameters;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;
    using System;
    using System.Collections.Generic;

    internal partial class DpiParametersClass : DpiModuleData, IDpiParametersClass, IDpiBasicParametersClass, IStdDriveParameterClass
    {
        /// <summary>
        /// Returns true only when the change removes this module's own port. The original port must
        /// equal Port.Number and no new port may be given. For example, original 3, own port 3 and
        /// NewPort null gives true, while the same change with a NewPort gives false.
        /// </summary>
        private bool IsOwnPortRemoved(PortChange change)
        {
            int? nullable;
            int? originalPort = change.OriginalPort.HasValue ? new int?(change.OriginalPort.GetValueOrDefault()) : null;
            nullable = (int?) Port.Number;
            // The HasValue test keeps a null original port from matching. Otherwise the default 0
            // from GetValueOrDefault could match a port number of 0.
            if (((originalPort.GetValueOrDefault() == nullable.GetValueOrDefault()) && originalPort.HasValue) && (change.NewPort == null))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets all parameters in two propagation passes. The first pass writes rating limits and
        /// links and runs UpdateAll. The second pass sets default offline values, and it must run
        /// after the first because it reads the link values the first pass settled. With
        /// SkipMissingIfSelfDefault, the second pass leaves self-default parameters alone.
        /// </summary>
        public void ResetToDefaultsWithRating(DateTime timestamp, UpdatedDataSet updater, SetLiveDataOptions options)
        {
            bool flag = options.HasFlag(SetLiveDataOptions.SkipMissingIfSelfDefault);
            var data = new PropagateData(timestamp, updater);
            PropagateData secondPass;
            BasePropagateVisitor visitor= new ResetToDefaultsPropagationVisitor(data, this);
            data.Visitor = visitor;
            // Rating limits are written only when a rating table or peripheral frame rating table
            // is supported. Otherwise they are left as they are.
            if ((m_ratingTable.IsSupported || IsPeripheralFrameRatingTableSupported))
            {
                // Maps parameter instances to rating data. Each parameter absent from the map has
                // its default, minimum and maximum rating cleared by passing null.
                var source = GenerateRatingParameterChanges();
                foreach (var item in m_parameters.Values)
                {
                   RatingParameterData rpd;
                    if (source.TryGetValue(item.Instance, out rpd))
                    {
                        visitor.SetDefaultOfflineRating(item, rpd.DefaultValue);
                        visitor.SetMinOfflineRating(item, rpd.MinValue);
                        visitor.SetMaxOfflineRating(item, rpd.MaxValue);
                    }
                    else
                    {
                        visitor.SetDefaultOfflineRating(item, null);
                        visitor.SetMinOfflineRating(item, null);
                        visitor.SetMaxOfflineRating(item, null);
                    }
                }
            }
            foreach (var item in m_parameters.Values)
            {
                // Resets each link to its default link value. SetLink skips a parameter whose link
                // already holds that value at this timestamp.
                visitor.SetLink(item, ((IChangingData<ushort>) (item.Link)).Default.Value);
            }
            // Runs all follow-up actions queued by the first pass before the second pass reads
            // Link data.
            data.UpdateAll();
            secondPass = new PropagateData(timestamp, updater);
            // The second pass uses its own PropagateData, so the change flags and updated
            // instances of the two passes stay separate until they are merged below.
            visitor = new ResetToDefaultsPropagationVisitor(secondPass, this);
            foreach (var resetItem in m_parameters.Values)
            {
                // Only unlinked parameters (link 0) get a default written here. A linked parameter
                // is left to its link.
                if (((IChangingData<ushort>)(resetItem.Link)).Data.Value == 0)
                {
                    if (!((flag && resetItem.IsSelfDefault())))
                    {
                        ushort refParameterInstance = (resetItem.DefaultInternalData).RefParameterInstance;
                        Datum<DpiParameterData> datum;
                        // A nonzero reference to another instance sends the default through that
                        // referenced parameter. The reference is dropped when the instance is not
                        // in Items. A reference to itself, or 0, falls through to the own-value
                        // branch.
                        if ((refParameterInstance != 0) && (refParameterInstance != resetItem.Instance))
                        {
                            IDpiParameterItem target;
                            if (Items.TryGetValue(refParameterInstance, out target))
                            {
                                visitor.PropagateDefaultInternalValue(target);
                            }
                        }
                        else
                        {
                            // The offline rating default wins over the plain offline default. For
                            // example, with a rating of 50 and an offline default of 40, the value
                            // written is 50.
                            datum = resetItem.DefaultInternalData.OfflineRatingData;
                            if (datum.IsNull())
                            {
                                datum = (resetItem.DefaultInternalData).OfflineData;
                            }
                            visitor.SetDefaultOfflineActive(resetItem, datum.Value.GetUIntToWrite());
                        }
                    }
                }
            }
            secondPass.UpdateAll();
            // A single config change notification covers both passes, stamped with the first
            // pass's timestamp.
            if (data.ConfigValueChanged || secondPass.ConfigValueChanged)
            {
                DeviceInfo.ConfigValueChanged(updater, data.TimeStamp);
            }
            foreach (var item in m_parameters.Values)
            {
                bool valueChanged = false;
                bool changedInSecondPass = false;
                // The non-short-circuit | makes both lookups run, so both out flags are filled. An
                // instance recorded unchanged in pass one and changed in pass two is reported as
                // changed (false | true).
                if (data.UpdatedInstances.TryGetValue(item.Instance, out valueChanged) | secondPass.UpdatedInstances.TryGetValue(item.Instance, out changedInSecondPass))
                {
                    item.AnyInstanceData.InstanceValueUpdated(valueChanged | changedInSecondPass, timestamp, updater);
                }
            }
        }

        /// <summary>
        /// Resolves a path identifier to a changeable data object. The fixed names map to
        /// module-level fields. Any other path is split into a parameter instance and a data id and
        /// handed to that parameter. An unknown instance or an unparsable path returns false with
        /// null.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            ushort instance;
            string dataId;
            switch (pathId)
            {
                case "LinkCommand":
                    changingData = m_linkCommand;
                    return true;

                case "NvsCommand":
                    changingData = m_nvsCommand;
                    return true;

                case "ParameterChecksum":
                    changingData = m_nvsParChecksum;
                    return true;

                case "LinkChecksum":
                    changingData = m_nvsLinkChecksum;
                    return true;

                case "DatalinksFromNet":
                    changingData = m_datalinksFromNet;
                    return true;

                case "DatalinksToNet":
                    changingData = m_datalinksToNet;
                    return true;

                case "WriteProtectPassword":
                    changingData = m_password;
                    return true;
            }
            if (DpiParameterItem.TryGetInstance(pathId, out instance, out dataId))
            {
                IDpiParameterItem item;
                if (!Items.TryGetValue(instance, out item))
                {
                    changingData = null;
                    return false;
                }
                return ((DpiParameterItem)item).TryGetChangingData(dataId, out changingData);
            }
            changingData = null;
            return false;
        }

        public override string Description
        {
            get { return  Properties.Resources.Parameters_Description; }
        }

        /// <summary>
        /// Entry point for a single value change. The propagation is stamped with the source's
        /// timestamp. An offline connection uses the offline visitor and an online one uses the
        /// online visitor.
        /// </summary>
        public void PropagateUpdate(IDpiBasicParameterItemValue source, bool changed, UpdatedDataSet updater)
        {
            PropagateData data = new PropagateData(source.Data.UtcTimeStamp, updater);
            BasePropagateVisitor visitor;
            if (Connection.IsOffline())
            {
                visitor = new OfflineValuePropagationVisitor(data, this);
            }
            else
            {
                visitor = new OnlineValuePropagationVisitor(data, this);
            }
            data.Visitor = visitor;
            IDpiParameterItem parameterItem = (IDpiParameterItem)source.ParameterItem;
            // The object casts force reference comparison. This identifies which member of the
            // parameter raised the change without invoking any overloaded equality. A source
            // matching none of the four queues nothing, but UpdateAll and the notifications below
            // still run.
            if ((object)source== (object)parameterItem.OnlineReadFull)
            {
                visitor.UpdateOnlineFullFromSelf(parameterItem, changed);
            }
            else if ((object)source== (object)parameterItem.Link)
            {
                visitor.UpdateLinkFromSelf(parameterItem, changed);
            }
            else if ((object)source== (object)parameterItem.InternalValue)
            {
                visitor.UpdateInternalFromSelf(parameterItem, changed);
            }
            else if ((object)source== (object)parameterItem.ScaledValue)
            {
                visitor.UpdateScaledValueFromSelf(parameterItem, changed);
            }
            data.UpdateAll();
            if (data.ConfigValueChanged)
            {
                DeviceInfo.ConfigValueChanged(updater, data.TimeStamp);
            }
            // Updated instances no longer present in Items are skipped without notice.
            foreach (var updatedInstance in data.UpdatedInstances)
            {
                IDpiParameterItem updatedItem;
                if (Items.TryGetValue(updatedInstance.Key, out updatedItem))
                {
                    IDpiBasicParameterItem paramItem = (IDpiBasicParameterItem)updatedItem;
                    paramItem.AnyInstanceData.InstanceValueUpdated(updatedInstance.Value, data.TimeStamp, updater);
                }
            }
        }

        private partial class BasePropagateVisitor
        {
            public PropagateData PropagateData { get; private set; }
            public DpiParametersClass Manager { get; private set; }
            
           public BasePropagateVisitor(PropagateData propagateData, DpiParametersClass manager)
            {
                this.PropagateData = propagateData;
               Manager= manager;
            } 
            
            public virtual void PropagateOnlineFull(IDpiParameterItem parameterItem)
            {
            }

            /// <summary>
            /// Queues eleven updaters for the item, each under its own priority. Each one derives a
            /// part of the item from its online full read: internal value, link, default/min/max,
            /// the four scaling terms, name and units.
            /// </summary>
            protected void PropagateOnlineFullToWholeItem(IDpiParameterItem parameterItem)
            {
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Internal, new Action<IDpiParameterItem>(this.UpdateInternalFromOnlineFull));
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Link, new Action<IDpiParameterItem>(this.UpdateLinkFromOnlineFull));
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.DefaultInternal, new Action<IDpiParameterItem>(this.UpdateDefaultInternalValueFromOnlineFull));
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MinInternal, new Action<IDpiParameterItem>(this.UpdateMinInternalValueFromOnlineFull));
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.MaxInternal, new Action<IDpiParameterItem>(this.UpdateMaxInternalValueFromOnlineFull));
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingBase, new Action<IDpiParameterItem>(this.UpdateBaseScalingValueFromOnlineFull));
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingMult, new Action<IDpiParameterItem>(this.UpdateMultScalingValueFromOnlineFull));
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingDiv, new Action<IDpiParameterItem>(this.UpdateDivScalingValueFromOnlineFull));
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.ScalingOffset, new Action<IDpiParameterItem>(this.UpdateOffsetScalingValueFromOnlineFull));
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Name, new Action<IDpiParameterItem>(this.UpdateNameFromOnlineFull));
                this.PropagateData.AddItemToPropagate(parameterItem, PropagateEvaluatePriority.Units, new Action<IDpiParameterItem>(this.UpdateunitsFromOnlineFull));
            }

            public void UpdateOnlineFullFromSelf(IDpiParameterItem parameterItem, bool changed)
            {
                Tuple<PropagateEvaluatePriority, ushort> instanceKey = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.OnlineFull, parameterItem.Instance);
                // The previous value is taken from the updater's record of the OnlineReadFull
                // member, so the source must already be registered in the UpdatedDataSet.
                Datum oldData = this.PropagateData.Updater[parameterItem.OnlineReadFull].PreviousData;
                this.PropagateData.MarkUpdated(instanceKey, oldData, changed);
                this.PropagateOnlineFull(parameterItem);
            }
            public virtual void PropagateLink(IDpiParameterItem parameterItem)
            {
            }

            /// <summary>
            /// Writes a link value and propagates it. Nothing happens when the value is unchanged
            /// and the current datum already carries this propagation's timestamp, which means it
            /// was already handled in this pass. For example, current 5 with an older timestamp and
            /// new 5 gives a write with changed false, which refreshes the timestamp.
            /// </summary>
            public void SetLink(IDpiParameterItem parameterItem, ushort linkValue)
            {
                IDpiLinkValue target = parameterItem.Link;
                Datum<ushort> currentData = ((IChangingData<ushort>)target).Data;

                Datum<ushort> newLinkData = parameterItem.Link.GetData(linkValue, this.PropagateData.TimeStamp);
                bool flag = currentData.Value != newLinkData.Value;
                if (!flag && (currentData.UtcTimeStamp == this.PropagateData.TimeStamp))
                {
                    return;
                }
                ((IDpiParameterValuePropagate)target).SetData(newLinkData, this.PropagateData.Updater, false);
                this.UpdateLinkFromSelf(parameterItem, flag);
            }

            public void UpdateLinkFromSelf(IDpiParameterItem parameterItem, bool changed)
            {

                Tuple<PropagateEvaluatePriority, ushort> instanceKey = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Link, parameterItem.Instance);
                // Previous data comes from the updater record of the Link member. This is why
                // SetLink writes through SetData with the updater before calling this method.
                Datum oldData = this.PropagateData.Updater[parameterItem.Link].PreviousData;
                IDpiLinkValue target = parameterItem.Link;
                ushort linkValue = ((IChangingData<ushort>)target).Data.Value;
                // The lookup maps are refreshed from the link's current value before the config
                // change and update marks are recorded.
                this.UpdateLinkTables(target, linkValue);
                PropagateData.MarkConfigChangedIfNeeded(PropagateEvaluatePriority.Link, target, changed);
                this.PropagateData.MarkUpdated(instanceKey, oldData, changed);
                this.PropagateLink(parameterItem);
            }
            public void UpdateLinkFromOnlineFull(IDpiParameterItem parameterItem)
            {
                Tuple<PropagateEvaluatePriority, ushort> instanceKey = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.Link, parameterItem.Instance);
                IEnumerable<Tuple<PropagateEvaluatePriority, ushort>> enumerable = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.OnlineFull, parameterItem.Instance).ToEnumerable<Tuple<PropagateEvaluatePriority, ushort>>();
                // Runs only when PropagateData's HasBeenUpdatedLess check passes for the link key
                // against this item's OnlineFull key.
                if (this.PropagateData.HasBeenUpdatedLess(instanceKey, enumerable))
                {
                    IDpiLinkValue target = parameterItem.Link;
                    Datum<ushort> currentData = ((IChangingData<ushort>)(target)).Data;
                    // The new link comes from the DpiLink field of the online full read. Unlike
                    // UpdateLinkFromSelf, the old data recorded here is the link datum read just
                    // before the write.
                    ushort dpiLink = ((IChangingData<DpiOnlineFull>)(parameterItem.OnlineReadFull)).Data.Value.DpiLink;
                    if (currentData.Value != dpiLink || (currentData.UtcTimeStamp != this.PropagateData.TimeStamp))
                    {
                        Datum<ushort> nwDatum = ((IChangingData<ushort>)target).GetData(dpiLink, this.PropagateData.TimeStamp);
                        bool changed = ((IDpiParameterValuePropagate)target).SetData(nwDatum, this.PropagateData.Updater, false);
                        this.UpdateLinkTables(target, dpiLink);
                        PropagateData.MarkConfigChangedIfNeeded(PropagateEvaluatePriority.Link, target, changed);
                        this.PropagateData.MarkUpdated(instanceKey, currentData, changed);
                        this.PropagateLink(parameterItem);
                    }
                }
            }

            /// <summary>
            /// Keeps two maps in sync: sink to source (instance to link value) and source to its
            /// set of sinks. The old entry is removed first, and an emptied set drops its source
            /// key. A new value of 0 means unlinked, so no entry is added. For example, instance 10
            /// moving from 4 to 7 leaves 10→7 and 7:{10}, and removes 4 if 10 was its only sink.
            /// </summary>
            private void UpdateLinkTables(IDpiLinkValue element, ushort newValue)
            {
                ushort instance = element.ParameterItem.Instance;
                ushort item;
                if (Manager.m_currentLinkSinkToSrc.TryGetValue(instance, out item))
                {
                    Manager.m_currentLinkSinkToSrc.Remove(instance);
                    // The indexer assumes every sink-to-source entry has a matching source-to-sink
                    // set.
                    HashSet<ushort> set = Manager.m_currentLinkSrcToSink[item];
                    set.Remove(instance);
                    if (set.Count == 0)
                    {
                        Manager.m_currentLinkSrcToSink.Remove(item);
                    }
                }
                if (newValue != 0)
                {
                    Manager.m_currentLinkSinkToSrc[instance] = newValue;
                    Manager.m_currentLinkSrcToSink.GetOrAddNew<ushort, HashSet<ushort>>(newValue).Add(instance);
                }
            }
            
            public virtual void PropagateDefaultOfflineRating(IDpiParameterItem parameterItem)
            { }

                          public virtual void PropagateMinOfflineRating(IDpiParameterItem parameterItem)
            {
            }

            public virtual void PropagateMaxOfflineRating(IDpiParameterItem parameterItem)
            {
            }
            
            public virtual void SetDefaultOfflineRating(IDpiParameterItem parameterItem, int? ratingValue)
            {
                IDpiParameterMMDInternalValue element = parameterItem.DefaultInternalData;
                Action<IDpiParameterItem, Datum, bool> updateFromSelf = this.UpdateDefaultOfflineRatingFromSelf;
                this.SetMMDOfflineRating(parameterItem, ratingValue, element, updateFromSelf);
            }

            public void SetMinOfflineRating(IDpiParameterItem parameterItem, int? ratingValue)
            {
                IDpiParameterMMDInternalValue element = parameterItem.MinimumInternalData;
                Action<IDpiParameterItem, Datum, bool> updateFromSelf = this.UpdateMinOfflineRatingFromSelf;
                this.SetMMDOfflineRating(parameterItem, ratingValue, element, updateFromSelf);
            }
 
            public void SetMaxOfflineRating(IDpiParameterItem parameterItem, int? ratingValue)
            {
                IDpiParameterMMDInternalValue element = parameterItem.MaximumInternalData;
                Action<IDpiParameterItem, Datum, bool> updateFromSelf = this.UpdateMaxOfflineRatingFromSelf;
                this.SetMMDOfflineRating(parameterItem, ratingValue, element, updateFromSelf);
            }

            /// <summary>
            /// Shared writer for default, minimum and maximum rating data. It compares the stored
            /// rating with the new one, and a null rating means clear. It returns early when both
            /// are null, or when the values match and the stored datum already has this timestamp.
            /// Otherwise it stores the new datum, or null, and passes the old datum and the changed
            /// flag to updateFromSelf.
            /// </summary>
            private void SetMMDOfflineRating(IDpiParameterItem parameterItem, int? ratingValue, IDpiParameterMMDInternalValue element, Action<IDpiParameterItem, Datum, bool> updateFromSelf)
            {
                Datum<DpiParameterData> datum=element.OfflineRatingData;
                Datum<DpiParameterData> newRatingData = null;
                bool changed;
                if (datum.IsNull())
                {
                    changed = ratingValue != null;
                    if (!changed)
                    {
                        return;
                    }
                }
                else
                {
                    uint storedValue = datum.Value.GetUIntToWrite();
                    int? nullable = ratingValue;
                    // A null rating against stored data always counts as changed. For example,
                    // stored 100 with rating 100 gives unchanged, stored 100 with null gives
                    // changed.
                    changed = (((int)storedValue != nullable.GetValueOrDefault()) || (nullable == null));
                    if (!changed && (datum.UtcTimeStamp == this.PropagateData.TimeStamp))
                    {
                        return;
                    }
                }
                     if (ratingValue != null)
                {
                    // The rating is converted to an internal value and wrapped as full internal
                    // data of the element's MMD type, stamped with the propagation time.
                    newRatingData = parameterItem.GetFullInternalData(parameterItem.GetInternalValue((uint)ratingValue.Value), element.MMDType, this.PropagateData.TimeStamp);
                }
                element.OfflineRatingData = newRatingData;
                updateFromSelf(parameterItem, datum, changed);
            }

            /// <summary>
            /// Calls the default rating hook and then records the DefaultOfflineRating key with the
            /// old datum. The Min and Max variants below differ only in their key and hook.
            /// </summary>
            public void UpdateDefaultOfflineRatingFromSelf(IDpiParameterItem parameterItem, Datum oldData, bool changed)
            {
                Tuple<PropagateEvaluatePriority, ushort> instanceKey = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.DefaultOfflineRating, parameterItem.Instance);
                this.PropagateDefaultOfflineRating(parameterItem);
                this.PropagateData.MarkUpdated(instanceKey, oldData, changed);
            }

            public void UpdateMinOfflineRatingFromSelf(IDpiParameterItem parameterItem, Datum oldData, bool changed)
            {
                Tuple<PropagateEvaluatePriority, ushort> instanceKey = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.MinOfflineRating, parameterItem.Instance);
                this.PropagateMinOfflineRating(parameterItem);
                this.PropagateData.MarkUpdated(instanceKey, oldData, changed);
            }
            
            public void UpdateMaxOfflineRatingFromSelf(IDpiParameterItem parameterItem, Datum oldData, bool changed)
            {
                Tuple<PropagateEvaluatePriority, ushort> instanceKey = new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.MaxOfflineRating, parameterItem.Instance);
                this.PropagateMaxOfflineRating(parameterItem);
                this.PropagateData.MarkUpdated(instanceKey, oldData, changed);
            }

            /// <summary>
            /// Writes the default's offline active value built through the InternalValue member.
            /// Unlike the rating setters, it has no early return, so each call stores a new datum,
            /// records the DefaultOfflineActive key and calls the hook, even when the value did not
            /// change.
            /// </summary>
            public void SetDefaultOfflineActive(IDpiParameterItem parameterItem, uint value)
            {
                var element = (IDpiParameterOnOffInternalInfo<DpiParameterData>)(parameterItem.DefaultInternalData);
                Datum<DpiParameterData> oldDatum = element.OfflineActiveData;
                Datum<DpiParameterData> nwDatum = ((IChangingData<DpiParameterData>)(parameterItem.InternalValue)).GetData(parameterItem.GetInternalValue(value), this.PropagateData.TimeStamp);
                bool flag = oldDatum.Value != nwDatum.Value;
                element.OfflineActiveData = nwDatum;
                this.PropagateData.MarkUpdated(new Tuple<PropagateEvaluatePriority, ushort>(PropagateEvaluatePriority.DefaultOfflineActive, parameterItem.Instance), oldDatum, flag);
                this.PropagateDefaultOfflineActive(parameterItem);
            }
            public virtual void PropagateDefaultOfflineActive(IDpiParameterItem parameterItem)
            { }

            public virtual void PropagateMinOfflineActive(IDpiParameterItem parameterItem)
            {
            }
            public virtual void PropagateMaxOfflineActive(IDpiParameterItem parameterItem)
            {
            }
            /// <summary>
            /// Hands the shared helper the default element, its OfflineActive key, its
            /// OfflineRating key and the default active hook. The Min and Max variants below pass
            /// their own four arguments in the same order.
            /// </summary>
            public void UpdateDefaultOfflineActiveFromOffline(IDpiParameterItem parameterItem)
            {
                IDpiParameterMMDInternalValue element = parameterItem.DefaultInternalData;
                    PropagateEvaluatePriority key = PropagateEvaluatePriority.DefaultOfflineActive;
                PropagateEvaluatePriority evalKey = PropagateEvaluatePriority.DefaultOfflineRating;
                Action<IDpiParameterItem> propagateAction = this.PropagateDefaultOfflineActive;
                UpdateMMDOfflineActiveFromOffline(parameterItem, element, key, evalKey, propagateAction);
            }

             public void UpdateMinOfflineActiveFromOffline(IDpiParameterItem parameterItem)
             {
                 IDpiParameterMMDInternalValue element = parameterItem.MinimumInternalData;
                 PropagateEvaluatePriority key = PropagateEvaluatePriority.MinOfflineActive;
                 PropagateEvaluatePriority evalKey = PropagateEvaluatePriority.MinOfflineRating;
                 Action<IDpiParameterItem> propagateAction = this.PropagateMinOfflineActive;
                 UpdateMMDOfflineActiveFromOffline(parameterItem, element, key, evalKey, propagateAction);
             }

 
             public void UpdateMaxOfflineActiveFromOffline(IDpiParameterItem parameterItem)
             {
                 IDpiParameterMMDInternalValue element = parameterItem.MaximumInternalData;
                 PropagateEvaluatePriority key = PropagateEvaluatePriority.MaxOfflineActive;
                 PropagateEvaluatePriority evalKey = PropagateEvaluatePriority.MaxOfflineRating;
                 Action<IDpiParameterItem> propagateAction = this.PropagateMaxOfflineActive;
                 UpdateMMDOfflineActiveFromOffline(parameterItem, element, key, evalKey, propagateAction);
             }

          }

        /// <summary>
        /// Exposes the parameters through the standard drive interface as a read-only sorted list
        /// keyed by instance.
        /// </summary>
        ReadOnlySortedList<ushort, IStdDriveParameterItem> IStdDriveParameterClass.Items
        {
            get { return  this.m_readOnlyStdParameters; }
        }
    }
}

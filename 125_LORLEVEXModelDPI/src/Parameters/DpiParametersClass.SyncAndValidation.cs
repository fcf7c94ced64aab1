/*
 * Keeps a module's parameter values consistent when ports are rearranged or the drive rating
 * changes. After a port change, the Sync methods write directly through an UpdatedDataSet.
 * Indirect references follow moved ports or reset, links to missing instances reset, and the
 * primary module's write-mask bits follow a moved module. Before a port-management change is
 * applied, Node_ValidateValue checks the proposal against live compare data. It queues
 * default-value writes as side effects for references and links that would become invalid.
 * Rating_Update and UpdateForRating push rating-table defaults and limits to every parameter
 * through a propagation visitor.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.File;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.Parameters
{
    /// <summary>
    /// Instance of Dpi Parameter Class, which ties the general information together with the acutal values of 
    /// a node's parameters
    /// </summary>
    internal partial class DpiParametersClass : DpiModuleData, IDpiParametersClass
    {
        /// <summary>
        /// Rewrites every enabled indirect reference in m_parRefs so it follows its port after a
        /// rearrangement. A reference to a moved port is rebuilt with the new port number but the
        /// same parameter and bit. A reference to a removed port gets its default data restamped
        /// with utcTimeStamp. A reference to an unmoved port is reset only when its referenced item
        /// cannot be resolved. Example: an indirect to parameter 10 on port 3, with port 3 moved to
        /// port 5, becomes an indirect to parameter 10 on port 5.
        /// </summary>
        private void SyncIndirects(FullPortArrangement portsValue, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            UpdateInfo portMgmt;
            updater.TryGetValue(Node.PortManagement, out portMgmt);
            var timestamp = portMgmt.Data.UtcTimeStamp;
            var res = Result.GetSuccessResult();
            // The map and all reads and writes of the references happen under m_syncRoot, with
            // each item's own lock taken inside it.
            lock (m_syncRoot)
            {
                // Create a mapping of Old to New port numbers
                var slotMap = new Dictionary<byte, PortChange>();
                foreach (var update in portsValue.Changes)
                {
                    // Only changes whose port actually moved or was removed enter the map; Add
                    // throws if two such changes share an original port.
                    if (update.OriginalPort != null && ((int?)update.OriginalPort != (int?)update.NewPort))
                        slotMap.Add(update.OriginalPort.Value, update);
                }

                // Verify and update indirects
                foreach (var param in m_parRefs)
                {
                    lock (param.ItemSyncRoot)
                    {
                        // Decoded against Node so the referenced item can be resolved;
                        // IsDigitalIndirect selects the digital form.
                        var value = param.InternalValue.Data.Value.GetUIntToWrite();
                        var indirect = new DpiIndirect(Node, value, param.IsDigitalIndirect, String.Empty);
                        // disabled?
                        if (indirect.IsDisabled)
                            continue;
                        // ok, it is an indirect so verify
                        PortChange update;
                        // the referenced port did not move; reset only if the referenced item is missing
                        if (!slotMap.TryGetValue(indirect.Slot, out update))
                        {
                            // The port did not move, but the parameter it points at may not exist
                            // there, so the reference falls back to its default.
                            if (indirect.ParameterItem.IsNull())
                                param.InternalValue.ResetToDefault(utcTimeStamp, updater);
                            continue;
                        }

                        Datum<DpiParameterData> data;
                        //port was removed, reset to defaults
                        if (update.NewPort == null)
                        {
                            data = param.DefaultInternalData.Data.ChangeTime(utcTimeStamp);
                        }
                        else
                        {
                            byte id = update.NewPort.Value;
                            var parameter = indirect.Parameter;
                            // The bit is carried over only when the original reference uses one.
                            byte? bit = indirect.BitValueIsUsed ? (byte?)indirect.Bit : null;
                            // Built without a node; only its InternalValue is taken as the new
                            // data.
                            var newIndirect = new DpiIndirect(null, id, parameter, bit, String.Empty);
                            data = newIndirect.InternalValue;
                        }
                        param.InternalValue.SetData(data, updater);
                    }
                }
            }
        }

        /// <summary>
        /// Resets links whose target instance is not among this module's Items. It runs only when
        /// links are supported and some change lands a module on this module's port. A link value
        /// of 0 is left alone.
        /// </summary>
        private void SyncLinks(FullPortArrangement portsValue, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!IsLinksSupported)
                return;
            if (!portsValue.Changes.Any(p => p.NewPort == this.Port.Number))
                return;
            foreach (var param in Items.Values)
            {
                if (!param.Link.IsSupported)
                    continue;
                var link = param.Link.Data.Value;
                if (link == 0)
                    continue;
                if (!Items.ContainsKey(link))
                {
                    param.Link.ResetToDefault(utcTimeStamp, updater);
                }
            }
        }

        /// <summary>
        /// Carries this module's bit in the primary module's write-mask parameter along when
        /// exactly one module moves onto this port. It acts only offline, only for a security-aware
        /// primary with a nonzero write-mask parameter number, and only when the move has an
        /// original port.
        /// </summary>
        private void SyncWriteMaskBits(FullPortArrangement portsValue, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!Node.Connection.IsOffline())
                return;

            var primary = Node.PrimaryModule;
            if (!primary.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.SecurityAware))
                return;
            if (primary.DeviceInfo.CatalogData.WriteMaskConfigParameter == 0)
                return; //not security aware

            // Only moves that land on this module's port are considered here.
            var moves = portsValue.Changes.Where(p => p.HasPortMove && (int?)p.NewPort == this.Port.Number);
            if (moves.Count() == 0)
                return;
            if (moves.Count() > 1)
                return; //invalid reassignment between multiple ports, do not move bits!



            var oldPorts = moves.First().OriginalPort;
            if (!oldPorts.HasValue)
                return;

            var writeMask = primary.Parameters.Items[primary.DeviceInfo.CatalogData.WriteMaskConfigParameter];
            // The mask is read as 16 bits and indexed by port number.
            ushort mask = (ushort)writeMask.InternalValue.Data.Value;


            // The values at the new and old port positions are exchanged. Example: a move from
            // port 2 to port 4 with position 2 set and position 4 clear leaves position 4 set and
            // position 2 clear.
            bool bitBeingMovedModifiable = mask.GetBit(Port.Number);
            bool bitBeingVacatedModifiable = mask.GetBit(oldPorts.Value);

            mask = mask.SetBit(Port.Number, bitBeingVacatedModifiable);
            mask = mask.SetBit(oldPorts.Value, bitBeingMovedModifiable);



            // Written back through the parameter's own conversion, using the caller's timestamp
            // and updater.
            writeMask.InternalValue.SetData(writeMask.GetInternalValue(mask), utcTimeStamp, updater);
        }

        /// <summary>
        /// Handles validation of a proposed port-management value before it is applied. It ignores
        /// disposed instances, other elements and batches of more than one response. It then reads
        /// this module's live parameter values from the owner's compare cache, which both
        /// validators use to decide which references and links to examine.
        /// </summary>
        void Node_ValidateValue(object sender, ValidateValueEventArgs e)
        {
            if (IsDisposed)
                return;
            if (e.Element != Node.PortManagement)
                return;

            if (!e.ToValidate.AtMostXElements(1))
                return;

            
            var compareData = (ParameterLiveData)((IModuleNode)Owner).CompareCacheAdapters[DataGuid].GetData(RecordTypes.AllLiveData, GetLiveDataOptions.None);

            ValidateParameterReferences(e, compareData);
            ValidateParameterLinks(e, compareData);
        }

        /// <summary>
        /// Queues default-value writes as side effects for indirect references that a proposed port
        /// arrangement would leave invalid. References are first grouped by the port slot they
        /// point at. Each response in which this module's port is vacated is then checked against
        /// parameter definitions looked up from the database by module id.
        /// </summary>
        private void ValidateParameterReferences(ValidateValueEventArgs e, ParameterLiveData compareData)
        {
            // Caches sorted parameter instance numbers per module id, so repeated changes with the
            // same id query the database once.
            var rawIdToParameterInformation = new Dictionary<DraroVioId, List<ushort>>();
            //map port number to all of the parameters and work out if they need to be changed
            var indirectsByOriginalPort = new Dictionary<byte, List<IDpiParameterItemParRef>>();
            foreach (var param in m_parRefs)
            {
                //determine if referencing item is online
                var liveItem = compareData.Parameters.TryGetValueOrDefault(param.Instance);
                // Parameters with no value in the live compare data are not checked.
                if (liveItem == null || !liveItem.Value.HasValue)
                {
                    continue;
                }


                // Decoded without a node; the digital form is chosen only for indirect items whose
                // descriptor has the IndirectMode flag.
                var indirect = new DpiIndirect(null, param.InternalValue.Data.Value.GetUIntToWrite(), param is IDpiParameterItemIndirect && param.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.IndirectMode), String.Empty);
                if (indirect.IsDisabled)
                    continue;

                List<IDpiParameterItemParRef> items;
                if (!indirectsByOriginalPort.TryGetValue(indirect.Slot, out items))
                {
                    items = new List<IDpiParameterItemParRef>();
                    indirectsByOriginalPort[indirect.Slot] = items;
                }
                items.Add(param);
            }

            foreach (var response in e.ToValidate)
            {
                var full = (ValidateResponse<FullPortArrangement>)response;
                // Only responses in which this module's port ends up empty are processed.
                if (!full.Data.Changes.FirstOrDefault(c => (int?)c.OriginalPort == Port.Number && (int?)c.NewPort == null).IsNotNull())
                    continue;
                DpiId oldid;
                DraroVioId id;
                // Port 0's id serves as the base id when the new id is split below.
                if (!full.Data.Ports.TryGetValue(0, out id))
                    continue;
                oldid = (DpiId)id;

                if (!full.Data.TryGetNewIdForOldPort(Port.Number, out id))
                {
                    Logger.Instance.Warn("ID change detected by parameters that doesn't exist?");
                    continue;
                }

                // The pair is looked up by Item2 when present, otherwise Item1. The definition
                // found there limits which referencing parameters are checked further down.
                var ids = ((DpiId)id).GetIdsFromDpiId(oldid);
                if (ids.IsNull())
                    continue;

                RecordInfo info;
                if (!ModuleData.TryGetDatabaseInfo(ids.Item2 ?? ids.Item1, typeof(IDpiParametersClass).GUID, out info))
                    continue;
                var dpiParameterContainer = (ParameterDefinitionData)info;
                var validInstances = new HashSet<ushort>(dpiParameterContainer.Parameters.Keys);

                foreach (var change in full.Data.Changes)
                {
                    if (!change.OriginalPort.HasValue)
                        continue;

                    List<IDpiParameterItemParRef> refParams;
                    if (!indirectsByOriginalPort.TryGetValue(change.OriginalPort.Value, out refParams))
                        continue;

                    //went from module slot -> empty
                    if (change.NewPort == null)
                    {
                        // References into a port that becomes empty are all written back to their
                        // defaults.
                        foreach (var refParam in refParams)
                        {
                            full.SideEffects.Add(refParam.ScaledValue.WriteValueLine(refParam.ScaledValue.Default));
                        }
                        continue;
                    }

                   
                    // A port whose module id changes has its references checked against the new
                    // module's parameter list; a port whose id is unchanged keeps them as they
                    // are.
                    if (change.NewId.IsNotNull() && (ModuleId)change.NewId != (ModuleId)change.OriginalId)
                    {
                        //assigned different ids
                        var validIds = (DpiId)change.NewId;
                        var newIds = DpiExtensions.GetIdsFromDpiId((DpiId)change.NewId, (DpiId)full.Data.Ports[0]);
                        if (newIds.IsNotNull())
                            validIds = newIds.Item2 ?? newIds.Item1;

                        List<ushort> validSlotInstances;
                        //calulate valid instances again
                        if (!rawIdToParameterInformation.TryGetValue(validIds, out validSlotInstances))
                        {
                            if (!ModuleData.TryGetDatabaseInfo(validIds, typeof(IDpiParametersClass).GUID, out info))
                            {
                                continue;
                            }
                            validSlotInstances = new List<ushort>(((ParameterDefinitionData)info).Parameters.Keys);
                            // Sorted so the BinarySearch below can test membership.
                            validSlotInstances.Sort();
                            rawIdToParameterInformation[validIds] = validSlotInstances;
                        }

                        //Go through all of the parameters that reference the port
                        foreach (var refParam in refParams)
                        {
                            //only worry about parameter in our list of valid instances
                            if (!validInstances.Contains(refParam.Instance))
                                continue;

                            // A reference whose parameter number is absent from the new module's
                            // sorted list is reset; BinarySearch returns a negative value for a
                            // missing entry.
                            var value = refParam.InternalValue.Data.Value.GetUIntToWrite();
                            var indirect = new DpiIndirect(null, value, refParam.IsDigitalIndirect, String.Empty);

                            //if the referenced parameter does not exist, reset to default
                            if (validSlotInstances.BinarySearch(indirect.Parameter) < 0)
                            {
                                full.SideEffects.Add(refParam.ScaledValue.WriteValueLine(refParam.ScaledValue.Default));
                            }
                        }
                    }
                    
                }
            }
        }


        /// <summary>
        /// Queues link resets for responses in which this module's port is vacated and its assigned
        /// id differs from the port's basic id. A link whose target is not among the instances
        /// defined for the new id is reset to that instance's DefaultLink. Items without a live
        /// link, outside the new definition, or with a link of 0 are skipped.
        /// </summary>
        private void ValidateParameterLinks(ValidateValueEventArgs e, ParameterLiveData compareData)
        {
            if (!IsLinksSupported)
                return;

            var rawIdToParameterInformation = new Dictionary<DraroVioId, List<ushort>>();
            foreach (var response in e.ToValidate)
            {
                var full = (ValidateResponse<FullPortArrangement>)response;
                if (!full.Data.Changes.FirstOrDefault(c => (int?)c.OriginalPort == Port.Number && (int?)c.NewPort == null).IsNotNull())
                    continue;
                var id = full.Data.Ports[Port.Number];
                if ((ModuleId)id == (ModuleId)Port.BasicId)
                    continue;


                //find the valid parameter instances
                RecordInfo info;
                if (!ModuleData.TryGetDatabaseInfo(id, typeof(IDpiParametersClass).GUID, out info))
                    continue;
                var container = (ParameterDefinitionData)info;
                var liveContainer = compareData.Parameters;
                var validInstances = new HashSet<ushort>(container.Parameters.Keys);

                foreach (var param in Items.Values)
                {
                    if (!param.Link.IsSupported)
                        continue;
                    var linkedItem = liveContainer.TryGetValueOrDefault(param.Instance);
                    if (linkedItem == null || linkedItem.Link == null)
                        continue;

                    if (!validInstances.Contains(param.Instance))
                        continue;
                    var link = param.Link.Data.Value;
                    if (link == 0)
                        continue;

                    if (!validInstances.Contains(link))
                    {
                        full.SideEffects.Add(param.Link.WriteValueLine(container.Parameters[param.Instance].DefaultLink));
                    }
                }
            }
        }



        /// <summary>
        /// Reacts only when the rating-management element is in the update set and its data
        /// changed, and passes that element's timestamp on.
        /// </summary>
        void Rating_Update(object sender, EventArgs<UpdatedDataSet> e)
        {
            
            bool newRating = false;
            UpdateInfo info;
            var timestamp = DateTime.MinValue;
            if (e.Value.TryGetValue(m_ratingTable.RatingManagement, out info))
            {
                if (info.IsDataChanged)
                {
                    newRating = true;
                    timestamp = info.Data.UtcTimeStamp;
                }
            }

            if (!newRating)
                return;

            UpdateForRating(timestamp, e.Value);
        }

        /// <summary>
        /// Updates the parameters to match the new rating
        /// </summary>
        /// <param name="timestamp"></param>
        /// <param name="updater"></param>
        public void UpdateForRating(DateTime timestamp, UpdatedDataSet updater)
        {
            // Nothing happens without a supported rating table.
            if (m_ratingTable.IsNull() || !m_ratingTable.IsSupported)
                return;

            var prop = new PropagateData(timestamp, updater);
            BasePropagateVisitor visitor;
            // The offline and online visitors differ in how rating values are applied; the visitor
            // is attached to prop before any item is visited.
            if (Connection.IsOffline())
                visitor = new OfflineRatingPropagationVisitor(prop, this);
            else
                visitor = new OnlineRatingPropagationVisitor(prop, this);
            prop.Visitor = visitor;

            //calculate default value changes
            var defaultValueChanges = GenerateRatingParameterChanges();
            // Every parameter gets all three overrides set: values from the rating table when its
            // instance appears there, otherwise null.
            foreach (var item in m_parameters.Values)
            {
                RatingParameterData parameter;
                if (defaultValueChanges.TryGetValue(item.Instance, out parameter))
                {
                    visitor.SetDefaultOfflineRating(item, parameter.DefaultValue);
                    visitor.SetMinOfflineRating(item, parameter.MinValue);
                    visitor.SetMaxOfflineRating(item, parameter.MaxValue);
                }
                else
                {
                    visitor.SetDefaultOfflineRating(item, null);
                    visitor.SetMinOfflineRating(item, null);
                    visitor.SetMaxOfflineRating(item, null);
                }
                
            }

            // UpdateAll applies what the visitor collected. A config change is reported to
            // DeviceInfo, and each updated instance value is pushed to its item, skipping
            // instances not in Items.
            prop.UpdateAll();
            if (prop.ConfigValueChanged)
            {
                DeviceInfo.ConfigValueChanged(updater, prop.TimeStamp);
            }
            foreach (var kvp in prop.UpdatedInstances)
            {
                IDpiParameterItem item;
                if (Items.TryGetValue(kvp.Key, out item))
                    item.AnyInstanceData.InstanceValueUpdated(kvp.Value, prop.TimeStamp, updater);
            }
        }

        /// <summary>
        /// Returns rating defaults and limits keyed by parameter instance for the current rating
        /// code and options. If the rating table XML has no entry for the code, or that entry has
        /// no matching options, the result is empty, even when a peripheral frame rating table
        /// exists.
        /// </summary>
        private Dictionary<ushort, RatingParameterData> GenerateRatingParameterChanges()
        {
            RatingInfoSet info;
            RatingOption opt;
            if (m_ratingTable.RatingTableXml.RatingInfos.TryGetValue(m_ratingTable.RatingManagement.Data.Value.RatingCode, out info))
            {
                if (info.RatingOptions.TryGetValue(m_ratingTable.RatingManagement.Data.Value.RatingOptions, out opt))
                {
                }
                else
                {
                    return new Dictionary<ushort, RatingParameterData>();
                }
            }
            else
            {
                return new Dictionary<ushort, RatingParameterData>();
            }

            var result = new Dictionary<ushort, RatingParameterData>();
            // When a peripheral frame rating table is present, it supplies the parameters instead
            // of the XML option set.
            if (m_peripheralFrameRatingTable.IsNotNull())
            {
                var currentRating = (int)m_ratingTable.RatingManagement.Data.Value.RatingCode;
                var currentOptions = m_ratingTable.RatingManagement.Data.Value.RatingOptions;
                return m_peripheralFrameRatingTable.FindRatingParameters(currentRating, currentOptions);
            }

            // Keys are parameter numbers cast to ushort; ToDictionary throws if two entries share
            // a number.
            return opt.Parameters.ToDictionary(d=>(ushort)d.ParameterNumber);
        }

    }
}

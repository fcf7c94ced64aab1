/*
 * Tracks how a node's ports are rearranged. Each occupied port maps to a PortInfo recording where
 * the device started and where it ends, and every edit is appended to Changes. Create builds the
 * starting state from a live node and snapshots it as OriginalArrangement. Edits go through
 * Delete, Add and ChangeDeviceId; moves use TemporaryRemove, then RestoreDevice, then
 * DeleteRemainder; ChangeToArrangement applies everything at once. ChangedPorts and
 * CurrentArrangement turn the edits back into an arrangement, and they refuse while a removed
 * device still waits in RemainderPorts.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.Node
{
    internal class NodeInfo
    {
        /// <summary>
        /// The node this state was built from; ChangeToArrangement casts it to IStdDriveNode to
        /// reach its Utility.
        /// </summary>
        private IDpiNode m_owner;

        /// <summary>
        /// The PortInfo of the node's primary module, or null once that device is deleted; Clone
        /// redirects it to the matching copy.
        /// </summary>
        public PortInfo PrimaryModule { get; private set; }

        public PortInfo ConnectedModule { get; private set; }

        public List<PortInfo> Changes { get; private set; }

        /// <summary>
        /// Port-to-device map in which several ports can share one PortInfo when its driver claims
        /// additional slots, so the same object appears under each of those keys.
        /// </summary>
        public ManyToOneDictionary<byte, PortInfo> CurrentCondition { get; private set; }

        public Dictionary<byte, PortInfo> DeletedPorts { get; private set; }

        /// <summary>
        /// Devices lifted out by TemporaryRemove, keyed by original port, until RestoreDevice or
        /// DeleteRemainder takes them; it must be empty before ChangedPorts is read.
        /// </summary>
        public Dictionary<byte, PortInfo> RemainderPorts { get; private set; }

        public FullPortArrangement OriginalArrangement { get; private set; }

        /// <summary>
        /// Per-port driver data read by AddAdditionalSlots, so it has to be assigned before any
        /// device is placed.
        /// </summary>
        public IDictionary<byte, PortInstanceData> PeripheralInfo { get; set; }

        /// <summary>
        /// Deep copy that keeps sharing intact: each PortInfo is cloned once, every key that
        /// pointed at it points at that same clone, and PrimaryModule, ConnectedModule and Changes
        /// are redirected to the clones. PeripheralInfo and OriginalArrangement are shared with the
        /// source.
        /// </summary>
        public NodeInfo Clone()
        {
            NodeInfo ret = new NodeInfo()
            {
                m_owner = m_owner,
                PeripheralInfo = PeripheralInfo,
                OriginalArrangement = OriginalArrangement,
            };
            CloneManyToOnePortInfoCollection(ret, ret.CurrentCondition, CurrentCondition);

            ClonePortInfo(ret, ret.DeletedPorts, DeletedPorts);
            ClonePortInfo(ret, ret.RemainderPorts, RemainderPorts);

            // Changes entries point at the cloned PortInfo objects; a repeated entry reuses the
            // same clone.
            for (int i = 0; i < Changes.Count; i++)
            {
                // FindIndex returns the first matching entry, so first < i means this object
                // already got a clone at an earlier position and that clone is reused.
                int first = Changes.FindIndex(c => c.RefEquals(Changes[i]));
                ret.Changes.Add(first < i ? ret.Changes[first] : FindClonedPortInfo(ret, Changes[i]));
            }
            return ret;
        }

        /// <summary>
        /// Finds the clone already made for a PortInfo by locating it in the source collections and
        /// reading the same key from the copy. A PortInfo held only in Changes, such as a delete
        /// record built by ChangeToArrangement, gets a fresh clone.
        /// </summary>
        private PortInfo FindClonedPortInfo(NodeInfo ret, PortInfo change)
        {
            foreach (KeyValuePair<PortInfo, ICollection<byte>> kvp in CurrentCondition.ValueKeys)
            {
                // Every key of this PortInfo leads to the same clone, so the first key is enough.
                if (kvp.Key.RefEquals(change)) return ret.CurrentCondition[kvp.Value.First()];
            }
            foreach (KeyValuePair<byte, PortInfo> kvp in DeletedPorts)
            {
                if (kvp.Value.RefEquals(change)) return ret.DeletedPorts[kvp.Key];
            }
            foreach (KeyValuePair<byte, PortInfo> kvp in RemainderPorts)
            {
                if (kvp.Value.RefEquals(change)) return ret.RemainderPorts[kvp.Key];
            }
            return change.Clone();
        }

        /// <summary>
        /// Walks each distinct PortInfo with all of its keys, so a device covering several ports is
        /// cloned once and shared by all of them in the copy.
        /// </summary>
        private void CloneManyToOnePortInfoCollection(NodeInfo ret, ManyToOneDictionary<byte, PortInfo> retPortInfoSet, ManyToOneDictionary<byte, PortInfo> thisPortInfoSet)
        {
            PortInfo thisPortInfo;
            PortInfo retPortInfo;
            foreach (KeyValuePair<PortInfo, ICollection<byte>> kvp in thisPortInfoSet.ValueKeys)
            {
                thisPortInfo = kvp.Key;
                retPortInfo = thisPortInfo.Clone();
                
                foreach(byte port in kvp.Value)
                {
                    retPortInfoSet.Add(port, retPortInfo);
                }

                if (PrimaryModule.RefEquals(thisPortInfo)) ret.PrimaryModule = retPortInfo;

                if (ConnectedModule.RefEquals(thisPortInfo)) ret.ConnectedModule = retPortInfo;
            }

        }

        /// <summary>
        /// Same as above for dictionaries holding one key per PortInfo.
        /// </summary>
        private void ClonePortInfo<T>(NodeInfo ret, IDictionary<T, PortInfo> retPortInfoSet, IDictionary<T, PortInfo> thisPortInfoSet)
        {
            PortInfo thisPortInfo;
            PortInfo retPortInfo;
            foreach (KeyValuePair<T, PortInfo> kvp in thisPortInfoSet)
            {
                thisPortInfo = kvp.Value;
                retPortInfo = thisPortInfo.Clone();
                retPortInfoSet.Add(kvp.Key, retPortInfo);

                if (PrimaryModule.RefEquals(thisPortInfo)) ret.PrimaryModule = retPortInfo;

                if (ConnectedModule.RefEquals(thisPortInfo)) ret.ConnectedModule = retPortInfo;
            }
        }

        private NodeInfo()
        {
            Changes = new List<PortInfo>();
            CurrentCondition = new ManyToOneDictionary<byte, PortInfo>();
            DeletedPorts = new Dictionary<byte, PortInfo>();
            RemainderPorts = new Dictionary<byte, PortInfo>();
        }

        internal static NodeInfo Create(IDpiNode startingPoint, IDictionary<byte, PortInstanceData> drivers)
        {
            NodeInfo ret = new NodeInfo();

            ret.m_owner = startingPoint;
            // PeripheralInfo is assigned before the ports loop because AddToCurrentCondition reads
            // it to claim additional slots.
            ret.PeripheralInfo = drivers;

            foreach (var kvp in startingPoint.Ports)
            {
                PortInfo pi = new PortInfo(kvp.Key, kvp.Value);
                ret.AddToCurrentCondition(kvp.Key, pi);

                // The primary and connected modules are recognised by matching each port's default
                // module object.
                if (startingPoint.PrimaryModule.RefEquals(kvp.Value.DefaultModule))
                    ret.PrimaryModule = pi;
                if (startingPoint.ConnectedModule.RefEquals(kvp.Value.DefaultModule))
                    ret.ConnectedModule = pi;
            }

            // At this point NewPort and NewId still equal the original values, so the dictionary
            // is a snapshot of the starting layout.
            Dictionary<byte, DraroVioId> ports = new Dictionary<byte, DraroVioId>();
            foreach(PortInfo pi in ret.CurrentCondition.Values)
            {
                ports.Add((byte)pi.NewPort, (DraroVioId)pi.NewId);
            }

            // The primary and connected ports are null when the node has no such module.
            ret.OriginalArrangement = new FullPortArrangement(ports, ret.PrimaryModule?.OriginalPort, ret.ConnectedModule?.OriginalPort);
            return ret;
        }

        /// <summary>
        /// Builds driver data from the primary module's peripheral ports, sorted by port instance.
        /// A node with no primary module gets an empty list, so none of its devices claims
        /// additional slots. The result is stamped with the current UTC time.
        /// </summary>
        public static Response<NodeInfo> Create(IDpiNode startingPoint)
        {
            IDictionary<byte, PortInstanceData> drivers = new SortedList<byte, PortInstanceData>();
            if (startingPoint.PrimaryModule.IsNotNull())
            {
                PortInstanceData itemData;
                foreach (var p in startingPoint.PrimaryModule.PeripheralPorts.PeripheralPorts.Values)
                {
                    itemData = new PortInstanceData();
                    itemData.Port = (byte)p.PortInstance;
                    foreach (var d in p.CompatibleDrivers)
                    {
                        // A driver code repeated on one port keeps its later entry, while a
                        // repeated port instance makes Add throw.
                        itemData.DriverInfo[d.DriverCode] = d;
                    }
                    drivers.Add(itemData.Port, itemData);
                }
            }

            return new Response<NodeInfo>(Create(startingPoint, drivers), DateTime.UtcNow);
        }

        private void AddToCurrentCondition(byte port, PortInfo portInfo)
        {
            // The indexer replaces whatever device was at this port before its extra slots are
            // added.
            CurrentCondition[port] = portInfo;
            AddAdditionalSlots(port, portInfo);
        }

        public void Delete(byte port)
        {
            PortInfo pi;
            // An empty port is ignored.
            if (CurrentCondition.TryGetValue(port, out pi) == false) return;

            // An added device has a null original port, so HasPortChange is true for it and this
            // check stops it before the byte cast below.
            if (pi.HasPortChange)
                throw new InvalidOperationException("Attempting to delete a device/port that has already been modified");

            pi.UpdatePortToDelete();
            // Removal is by the PortInfo value, not by the port key.
            CurrentCondition.Remove(pi);
            DeletedPorts.Add((byte)pi.OriginalPort, pi);
            Changes.Add(pi);

            if (pi.RefEquals(PrimaryModule))
                PrimaryModule = null;

            if (pi.RefEquals(ConnectedModule))
                ConnectedModule = null;
        }

        /// <summary>
        /// Called after the RestoreDevice calls of a move: whatever is still lifted out is deleted.
        /// DeletedPorts.Add throws if the same original port was already deleted.
        /// </summary>
        public void DeleteRemainder()
        {
            foreach (PortInfo pi in RemainderPorts.Values)
            {
                pi.UpdatePortToDelete();
                DeletedPorts.Add((byte)pi.OriginalPort, pi);
                Changes.Add(pi);

                if (pi.RefEquals(PrimaryModule))
                    PrimaryModule = null;

                if (pi.RefEquals(ConnectedModule))
                    ConnectedModule = null;
            }
            RemainderPorts.Clear();
        }

        /// <summary>
        /// Lifts a device out without recording a change, as the first half of a move. An empty
        /// port returns null.
        /// </summary>
        public PortInfo TemporaryRemove(byte port)
        {
            PortInfo pi;
            if (CurrentCondition.TryGetValue(port, out pi) == false) return null;

            CurrentCondition.Remove(pi);
            RemainderPorts.Add((byte)pi.OriginalPort, pi);
            return pi;
        }

        /// <summary>
        /// Example: a device lifted from port 3 and restored to 5 is recorded in Changes; restored
        /// to 3 it is not. An original port absent from RemainderPorts throws KeyNotFoundException.
        /// </summary>
        public void RestoreDevice(byte originalPort, byte newPort)
        {
            PortInfo pi = RemainderPorts[originalPort];
            if (pi.HasPortChange)
                throw new InvalidOperationException("Attempting to start of move of a device/port that has already been modified");

            RemainderPorts.Remove(originalPort);
            pi.UpdatePort(newPort);
            AddToCurrentCondition(newPort, pi);
            if (pi.NewPort != pi.OriginalPort)
                Changes.Add(pi);
        }

        /// <summary>
        /// Each Changes entry becomes one PortChange, so a PortInfo entered twice, for example by a
        /// move and an ID change, yields two.
        /// </summary>
        public List<PortChange> ChangedPorts
        {
            get
            {
                if (RemainderPorts.Count > 0)
                    throw new InvalidOperationException("Cannot modify a partially solved port change");

                List<PortChange> ret = new List<PortChange>();
                foreach(var pi in Changes)
                {
                    ret.Add(new PortChange(pi.OriginalPort, (DraroVioId)pi.OriginalId, pi.NewPort, (DraroVioId)pi.NewId));
                }
                return ret;
            }
        }

        public IDictionary<int, SubElement> PortsLoadBuffer { get; set; }

        public FullPortArrangement CurrentArrangement
        {
            get
            {
                // A node that started with no ports has no baseline to apply changes to, so the
                // arrangement is read straight from CurrentCondition, extra-slot keys included.
                if (OriginalArrangement.Ports.Count == 0)
                {
                    return new FullPortArrangement(CurrentCondition.ToDictionary(a => a.Key, a => (DraroVioId)a.Value.NewId),
                        PrimaryModule?.NewPort,
                        ConnectedModule?.NewPort);
                }
                // Otherwise it is the original arrangement plus ChangedPorts, which throws while
                // RemainderPorts is not empty.
                return new FullPortArrangement(OriginalArrangement, PrimaryModule?.NewPort, ConnectedModule?.NewPort, ChangedPorts);
            }
        }

        public void Add(byte port, PortInfo info)
        {
            // A fresh PortInfo passes; after UpdatePort below, its port change is what marks it as
            // added.
            if (info.HasPortChange)
                throw new InvalidOperationException("Attempting to add a device/port that has already been modified");

            info.UpdatePort(port);
            AddToCurrentCondition(port, info);
            Changes.Add(info);
        }

        /// <summary>
        /// Claims the neighbouring ports a driver needs. This happens only when the port has
        /// peripheral data, the device has a driver code, and that code is listed for the port.
        /// Example: port 4 with AdditionalSlots -2 also maps ports 3 and 2 to this PortInfo.
        /// </summary>
        private void AddAdditionalSlots(byte port, PortInfo info)
        {
            PortInstanceData portInfo;

            if (PeripheralInfo.TryGetValue(port, out portInfo) == false)
                return;

            if (info.DriverCode == null) return;
            DriverInfo driverInfo;
            if (portInfo.DriverInfo.TryGetValue((ushort)info.DriverCode, out driverInfo) == false)
                return;


            if (driverInfo.AdditionalSlots == 0) return;

            int direction = driverInfo.AdditionalSlots > 0 ? 1 : -1;

            // AdditionalSlots is signed; its sign gives the direction and its magnitude gives the
            // count of extra ports.
            sbyte kvp_Value = Math.Abs(driverInfo.AdditionalSlots);
            byte additionalPort;
            for (int kvp_Key = 1; kvp_Key <= kvp_Value; kvp_Key++)
            {
                // For a negative direction (byte)(-1) is 255 in the default unchecked context, and
                // 4 + 255 = 259 truncates to 3, one port below.
                additionalPort = (byte)(port + (byte)(kvp_Key * direction));
                // A port that already holds a device keeps it.
                if (CurrentCondition.ContainsKey(additionalPort) == false)
                    CurrentCondition.Add(additionalPort, info);
            }
        }

        /// <summary>
        /// Takes the device through any of its keys, including extra slots; a port with no device
        /// throws KeyNotFoundException.
        /// </summary>
        public void ChangeDeviceId(byte port, DpiId newId)
        {
            PortInfo pi = CurrentCondition[port];
            if (pi.IsAdded || pi.HasIdChange)
                throw new InvalidOperationException("Attempting to change the ID of a device/port that has already been modified");

            pi.UpdateId(newId);
            Changes.Add(pi);

            if (pi.RefEquals(PrimaryModule))
                UpdateRatingInformation();
        }

        /// <summary>
        /// Applies a whole target arrangement in three passes over its changes: remove, place, then
        /// rebuild Changes. It is only allowed before any other edit.
        /// </summary>
        public void ChangeToArrangement(FullPortArrangement arrangement)
        {
            if (Changes.Count > 0)
                throw new InvalidOperationException("Cannot change to arrangement if modifications already exist");

            DpiId primaryModuleId = PrimaryModule?.NewId;

            // The new primary module ID is used to resolve drivers for every PortInfo built below.
            DpiId primaryModuleIdNew = (DpiId)arrangement.Ports[(byte)arrangement.PrimaryPort];

            // A partial arrangement is merged into the original one; a full one must already start
            // from the original layout.
            if (arrangement.HasFullUpdate == false)
            {
                arrangement = new FullPortArrangement(OriginalArrangement, arrangement, ((IStdDriveNode)m_owner).Utility);
            }
            else if (arrangement.StartsAtArrangement(OriginalArrangement) == false)
            {
                throw new InvalidOperationException("Cannot change ports unless start at current setup");
            }

            // All removals happen before any placement, so a port vacated by one change can be
            // filled by another, as when two devices swap ports.
            foreach (PortChange pc in arrangement.Changes)
            {
                if (pc.IsDelete)
                {
                    Delete((byte)pc.OriginalPort);
                }
                else if (pc.HasPortMove)
                {
                    TemporaryRemove((byte)pc.OriginalPort);
                }
            }
            // Moved devices are rebuilt from their PortChange below, so the lifted PortInfos are
            // dropped; this also keeps ChangedPorts from throwing.
            RemainderPorts.Clear();

            foreach (PortChange pc in arrangement.Changes)
            {
                if (pc.IsAdd)
                {
                    AddToCurrentCondition((byte)pc.NewPort, new PortInfo(pc, primaryModuleIdNew));
                }
                else
                {
                    if (pc.HasPortMove)
                    {
                        AddToCurrentCondition((byte)pc.NewPort, new PortInfo(pc, primaryModuleIdNew));
                    }
                    if (pc.HasIdChange)
                    {
                        // For a moved device this reaches the PortInfo just built; for a device
                        // that stays put it updates the existing object in place.
                        CurrentCondition[(byte)pc.NewPort].UpdateId((DpiId)pc.NewId);
                    }
                }
            }
            // Entries added by the Delete calls above are discarded, and Changes is rebuilt in the
            // arrangement's own order.
            Changes.Clear();

            foreach (PortChange pc in arrangement.Changes)
            {
                if (pc.IsDelete)
                {
                    // A deleted device is no longer in CurrentCondition, so a new record is made
                    // from its original port and ID, with drivers resolved against the primary
                    // module ID from before the change.
                    PortInfo pi = new PortInfo(pc.OriginalPort, (DpiId)pc.OriginalId, primaryModuleId);
                    pi.UpdatePortToDelete();
                    Changes.Add(pi);
                }
                else
                    Changes.Add(CurrentCondition[(byte)pc.NewPort]);
            }

            if (PrimaryModule.IsNotNull())
            {
                if (PrimaryModule.HasIdChange)
                    UpdateRatingInformation();
            }
        }

        private void UpdateRatingInformation()
        {
        }

        /// <summary>
        /// Update RatingInformation without peripherals information
        /// </summary>
        public void UpdateRatingInformation2()
        {
            // Rebuilds PeripheralInfo from the database record of the primary module's current ID.
            // With no primary module or no record, it becomes an empty dictionary.
            Dictionary<byte, PortInstanceData> ret = new Dictionary<byte, PortInstanceData>();
            if (PrimaryModule.IsNull())
            {
                PeripheralInfo = ret;
                return;
            }
            if (ModuleData.TryGetDatabaseInfo((ModuleId)PrimaryModule.NewId, typeof(IDpiPeripheralPortsClass).GUID, out RecordInfo peripheralRecordInfo) == false)
            {
                PeripheralInfo = ret;
                return;
            }

            foreach (PeripheralPortsDefinitionItemData itemData in ((PeripheralPortsDefinitionData)peripheralRecordInfo).PeripheralPortItems)
            {
                PortInstanceData data = new PortInstanceData();
                data.Port = (byte)itemData.Instance;
                foreach (DriverInfo info in itemData.CompatibleDrivers)
                {
                    data.DriverInfo[info.DriverCode] = info;
                }
                // A repeated port instance keeps the later item.
                ret[data.Port] = data;
            }

            // CurrentCondition is not revisited, so extra slots already claimed stay as they were.
            PeripheralInfo = ret;
        }
    }
}

/*
 * Tracks a proposed rearrangement of a node's ports as PortInfo records, each keeping its original
 * and new port and id. Create snapshots the node: each port becomes a record in CurrentCondition,
 * and the starting layout is stored as OriginalArrangement. The edit methods move records between
 * CurrentCondition, DeletedPorts and RemainderPorts and append them to Changes. Most of them
 * refuse a record that is already modified, so each port is edited once. TemporaryRemove parks
 * ports in RemainderPorts, which RestoreDevice or DeleteRemainder must empty before ChangedPorts
 * or CurrentArrangement can be read.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.DSI.HostInfo;

namespace LORLEVEX.Model.DSI.Node
{
    class NodeInfo
    {
        public PortInfo PrimaryModule { get; private set; }
        public PortInfo ConnectedModule { get; private set; }
        public List<PortInfo> Changes { get; private set; }
        /// <summary>
        /// Keyed by the port a record now occupies, its NewPort, while DeletedPorts and
        /// RemainderPorts are keyed by OriginalPort.
        /// </summary>
        public Dictionary<byte, PortInfo> CurrentCondition { get; private set; }
        public Dictionary<byte, PortInfo> DeletedPorts { get; private set; }
        public Dictionary<byte, PortInfo> RemainderPorts { get; private set; }
        public IDsiHostInfoClass HostInfo { get; private set; }
        public FullPortArrangement OriginalArrangement { get; private set; }


        /// <summary>
        /// HostInfo and OriginalArrangement are shared with the copy, while each record in the
        /// three dictionaries is cloned.
        /// </summary>
        public NodeInfo Clone()
        {
            var ret = new NodeInfo()
                {
                    HostInfo = HostInfo,
                    OriginalArrangement = OriginalArrangement,
                };

            ret.Changes.AddRange(Changes);
            ClonePortInfo(ret, ret.CurrentCondition, CurrentCondition);
            ClonePortInfo(ret, ret.DeletedPorts, DeletedPorts);
            ClonePortInfo(ret, ret.RemainderPorts, RemainderPorts);

            return ret;
        }

        /// <summary>
        /// Each clone keeps its key. When the source record is this instance's primary or connected
        /// module, the copy's reference is pointed at the clone, so it stays inside the copy's own
        /// dictionaries. A primary or connected record found in none of the three dictionaries
        /// leaves the copy's reference null.
        /// </summary>
        private void ClonePortInfo<T>(
            NodeInfo ret,
            IDictionary<T, PortInfo> retPortInfoSet,
            IDictionary<T, PortInfo> thisPortInfoSet)
        {
            foreach (var portInfoPair in thisPortInfoSet)
            {
                var nextPortInfo = portInfoPair.Value.Clone();
                retPortInfoSet.Add(portInfoPair.Key, nextPortInfo);

                if (PrimaryModule.RefEquals(portInfoPair.Value))
                {
                    ret.PrimaryModule = nextPortInfo;
                }

                if (ConnectedModule.RefEquals(portInfoPair.Value))
                {
                    ret.ConnectedModule = nextPortInfo;
                }
            }

        }

        private NodeInfo()
        {
            Changes = new List<PortInfo>();
            CurrentCondition = new Dictionary<byte, PortInfo>();
            DeletedPorts = new Dictionary<byte, PortInfo>();
            RemainderPorts = new Dictionary<byte, PortInfo>();
        }

        /// <summary>
        /// A primary module without host info ends with a failure response. With no primary module,
        /// HostInfo stays null and creation still succeeds.
        /// </summary>
        public static Response<NodeInfo> Create(IDsiNode startingPoint)
        {
            var ret = new NodeInfo();

            if (startingPoint.PrimaryModule.IsNotNull())
            {
                IDsiHostInfoClass primaryData;
                if (!startingPoint.PrimaryModule.Data.TryGetValue<IDsiHostInfoClass>(out primaryData))
                {
                    return new Response<NodeInfo>(
                        new Result(
                            "no host info in primary module",
                            Properties.Resources.IllegalConfiguration_Header,
                            Properties.Resources.NoHost_Message));
                }


                ret.HostInfo = startingPoint.PrimaryModule.Data.GetValue<IDsiHostInfoClass>();
            }

            foreach (var module in startingPoint.Ports)
            {
                var nextPort = new PortInfo(module.Key, module.Value.ModuleId);
                ret.CurrentCondition.Add(module.Key, nextPort);

                // The primary and connected modules are matched against the node's port modules,
                // so each resolves to the record built for that same module.
                if (startingPoint.PrimaryModule.RefEquals(module.Value))
                {
                    ret.PrimaryModule = nextPort;
                }

                if (startingPoint.ConnectedModule.RefEquals(module.Value))
                {
                    ret.ConnectedModule = nextPort;
                }
            }

            // Right after construction each record's NewId still equals its OriginalId, so these
            // ids describe the node as it was found.
            var currentIds = new Dictionary<byte, DraroVioId>();
            foreach (var port in ret.CurrentCondition)
            {
                currentIds.Add(port.Key, (DraroVioId)port.Value.NewId);
            }

            ret.OriginalArrangement = new FullPortArrangement(
                currentIds, 
                ret.PrimaryModule.IsNotNull() ? ret.PrimaryModule.OriginalPort : (byte?)null,
                ret.ConnectedModule.IsNotNull() ? ret.ConnectedModule.OriginalPort : (byte?)null);

            return new Response<NodeInfo>(ret, DateTime.UtcNow);
        }

        /// <summary>
        /// -1 clears the reference; any other value must be a key in CurrentCondition, or the
        /// dictionary lookup throws.
        /// </summary>
        public void SetConnectedModule(int port)
        {
            if (port == -1)
            {
                ConnectedModule = null;
            }
            else
            {
                ConnectedModule = CurrentCondition[(byte)port];
            }
        }

        public void SetPrimaryModule(int port)
        {
            if (port == -1)
            {
                PrimaryModule = null;
            }
            else
            {
                PrimaryModule = CurrentCondition[(byte)port];
            }
        }

        public void Delete(byte port)
        {
            var removePort = CurrentCondition[port];

            // Ports created by Add have a null OriginalPort but already count as modified, so this
            // check rejects them before the nullable cast to byte below.
            if (removePort.IsModified)
            {
                throw new InvalidOperationException("Attempting to delete a device/port that has already been modified");
            }

            removePort.UpdatePortToDelete();
            CurrentCondition.Remove(port);
            DeletedPorts.Add((byte)removePort.OriginalPort, removePort);
            Changes.Add(removePort);

            if(removePort.RefEquals(PrimaryModule))
            {
                PrimaryModule = null;
            }
            if (removePort.RefEquals(ConnectedModule))
            {
                ConnectedModule = null;
            }

        }

        /// <summary>
        /// Returns null for an empty port. Otherwise the record is parked without being marked
        /// modified or listed in Changes.
        /// </summary>
        public PortInfo TemporaryRemove(byte port)
        {
            PortInfo removePort;

            if (!CurrentCondition.TryGetValue(port, out removePort))
            {
                return null;
            }

            CurrentCondition.Remove(port);
            RemainderPorts.Add((byte)removePort.OriginalPort, removePort);

            return removePort;
        }

        /// <summary>
        /// Restoring original port 3 to port 3 records nothing, while restoring it to port 5 adds a
        /// move to Changes; newPort must be free in CurrentCondition.
        /// </summary>
        public void RestoreDevice(byte originalPort, byte newPort)
        {
            var removePort = RemainderPorts[originalPort];

            if (removePort.IsModified)
            {
                throw new InvalidOperationException("Attempting to start of move of a device/port that has already been modified");
            }

            RemainderPorts.Remove(originalPort);

            removePort.UpdatePort(newPort);

            CurrentCondition.Add(newPort, removePort);
            if (((int?)removePort.NewPort) != ((int?)removePort.OriginalPort))
            {
                Changes.Add(removePort);
            }
        }

        /// <summary>
        /// The modified check ensures NewPort still equals OriginalPort, which is the
        /// RemainderPorts key, so the record returns to that same key with only its id replaced.
        /// This case is added to Changes even when the new id matches the old one.
        /// </summary>
        public void RestoreDevice(byte oldPort, Module newModule)
        {
            var remPort = RemainderPorts[oldPort];

            if (remPort.IsModified)
            {
                throw new InvalidOperationException("Attempting to start of move of a device/port that has already been modified");
            }

            remPort.UpdateId((DsiId)newModule.ModuleId);
            RemainderPorts.Remove(oldPort);
            CurrentCondition.Add(oldPort, remPort);
            Changes.Add(remPort);
        }

        public void DeleteRemainder()
        {
            // Unlike Delete, this loop makes no modified check.
            foreach (var removePort in RemainderPorts.Values)
            {
                // Update the port indicate to delete
                removePort.UpdatePortToDelete();
                DeletedPorts.Add((byte)removePort.OriginalPort, removePort);
                Changes.Add(removePort);

                if (removePort.RefEquals(PrimaryModule))
                {
                    PrimaryModule = null;
                }
                if (removePort.RefEquals(ConnectedModule))
                {
                    ConnectedModule = null;
                }

            }

            // The dictionary is cleared after the loop because removing entries while enumerating
            // it would throw.
            RemainderPorts.Clear();
        }

        /// <summary>
        /// The record starts with a null port and equal ids, so it passes the modified check in
        /// Add(byte, PortInfo) and becomes modified once UpdatePort gives it a port.
        /// </summary>
        public PortInfo Add(byte port, DsiId id)
        {
            var ret = new PortInfo(null, id);
            Add(port, ret);
            return ret;
        }

        public PortInfo Add(byte port, Module module)
        {
            var ret = new PortInfo(null, module);
            Add(port, ret);
            return ret;
        }

        public void Add(byte port, PortInfo info)
        {
            if (info.IsModified)
            {
                throw new InvalidOperationException("Attempting to add a device/port that has already been modified");
            }

            info.UpdatePort(port);
            // port must be free in CurrentCondition, or Dictionary.Add throws.
            CurrentCondition.Add(port, info);
            Changes.Add(info);
        }

        public void MoveToEmptyPort(byte oldPort, byte newPort)
        {
            var inputPort = CurrentCondition[oldPort];

            if (inputPort.IsModified)
            {
                throw new InvalidOperationException("Attempting to move a device/port that has already been modified");
            }

            // The old key is removed before the new one is added, so newPort must be free unless
            // it equals oldPort.
            CurrentCondition.Remove(oldPort);
            inputPort.UpdatePort(newPort);
            CurrentCondition.Add(newPort, inputPort);
            Changes.Add(inputPort);
        }

        public void ChangeDeviceId(byte port, DsiId newId)
        {
            var originalPort = CurrentCondition[port];

            if (originalPort.IsModified)
            {
                throw new InvalidOperationException("Attempting to change the ID of a device/port that has already been modified");
            }

            originalPort.UpdateId(newId);
            Changes.Add(originalPort);
        }

        /// <summary>
        /// Lists the record unaltered, so its PortChange has matching original and new values; no
        /// modified check or duplicate check is made.
        /// </summary>
        public void NonChange(byte port)
        {
            Changes.Add(CurrentCondition[port]);
        }

        public List<PortChange> ChangedPorts
        {
            get
            {
                // A non-empty RemainderPorts means a temporary removal is still unresolved, so the
                // change list would be incomplete.
                if (RemainderPorts.Count != 0)
                {
                    throw new InvalidOperationException("Cannot modify a partially solved port change");
                }
                // A new list is built on each read, so edits to it leave Changes untouched.
                var ret = new List<PortChange>();

                foreach(var nextPort in Changes)
                {
                    ret.Add(
                        new PortChange(
                            nextPort.OriginalPort, 
                            (DraroVioId)nextPort.OriginalId,
                            nextPort.NewPort, 
                            (DraroVioId)nextPort.NewId));
                }

                return ret;

            }
        }

        public FullPortArrangement CurrentArrangement
        {
            // Reads ChangedPorts, so this throws in the same case. A deleted or cleared primary or
            // connected module is passed as null.
            get
            {
                return new FullPortArrangement(
                    OriginalArrangement, 
                    PrimaryModule.IsNotNull() ? PrimaryModule.NewPort : (byte?)null, 
                    ConnectedModule.IsNotNull() ? ConnectedModule.NewPort : (byte?)null,
                    ChangedPorts);
            }
        }
    }


}

namespace LORLEVEX.Model.DSI.Node
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using LORLEVEX;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.Iuxml;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Adapter that caches the port arrangement of a DSI node in Xml.
    /// </summary>
    public class DsiNodeCacheIuuxAdapter : NodeCacheIuxmlAdapter
    {
        #region Xml Nodes

        #region Attributes

        /// <summary>
        /// Name of Xml tag for ports
        /// </summary>
        private const string XmlPorts = "Ports";

        /// <summary>
        /// Name of Xml tag for a single port
        /// </summary>
        private const string XmlPortX = "PortX";

        /// <summary>
        /// Name of Xml tag for port number
        /// </summary>
        private const string XmlPortNum = "PortNum";

        /// <summary>
        /// Name of Xml tag for the real port index
        /// </summary>
        private const string XmlRealIndex = "RealIndex";

        #endregion

        #region Elements

        #region Device Information

        /// <summary>
        /// Name of primary port
        /// </summary>
        private const string XmlPrimaryPort = "PrimaryPort";

        /// <summary>
        /// Name of Xml tag for the connected port
        /// </summary>
        private const string XmlConnectedPort = "ConnectedPort";

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// This function returns an object that can contain the Node data
        /// for the purposes of caching.  This is dependent on the type of 
        /// Node.  Generally this should wrap all the variable.
        /// </summary>
        /// <returns>NodeLiveData Instance</returns>
        public override RecordInfo CreateEmptyData()
        {
            return new NodeLiveData();
        }

        /// <summary>
        /// Get the maximum version of data that is handled by this adapter.
        /// </summary>
        public override Version MaxSupportedVersion
        {
            get { return DsiModuleData.Version1; }
        }

        /// <summary>
        /// This function saves the node cache to an Xml writer.
        /// </summary>
        /// <param name="databaseData">Data from node</param>
        /// <param name="writer">node to write to</param>
        public override void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            // The cast always runs, so a record of another type throws even when it is not live
            // data.
            var data = (NodeLiveData)databaseData;
            // Only live-data records write anything; for any other record type the element is left
            // empty.
            if (databaseData.RecordType.HasFlag(RecordTypes.AllConfig))
            {
                writer.WriteStartElement(XmlPorts);
                foreach (var port in data.Ports)
                {
                    writer.WriteStartElement(XmlPortX);
                    // Both the port number and the module index are written as hex text; ReadPorts
                    // parses them back with TryParseHex.
                    writer.WriteAttributeString(XmlPortNum, Math2.ToHexString(port.Key));
                    writer.WriteAttributeString(XmlRealIndex, Math2.ToHexString(port.Value));
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

                // A primary port of 0 is never written, and LoadData then leaves the property at
                // its default.
                if (data.PrimaryPort != 0)
                {
                    writer.WriteElementString(XmlPrimaryPort, Math2.ToHexString(data.PrimaryPort));
                }

                // A null connected port writes no element at all, so reloading gives null rather
                // than a value.
                if (data.ConnectedPort.HasValue)
                {
                    writer.WriteElementString(XmlConnectedPort, Math2.ToHexString(data.ConnectedPort.Value));
                }
            }
        }

        /// <summary>
        /// Reads the Xml at the provided element and returns a data object
        /// from it.
        /// </summary>
        /// <param name="reader">reader to read from</param>
        /// <returns>Data Object from it.</returns>
        public override RecordInfo LoadData(XmlReaderEx reader)
        {
            var nodeData = new NodeLiveData();
            // Each pass positions the reader on the next child; unknown element names fall through
            // the switch and are ignored.
            foreach (string child in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case XmlPorts:
                        ReadPorts(reader, nodeData.Ports);
                        break;

                    case XmlPrimaryPort:
                        // Parsed as a single hex byte to match the ToHexString output written by
                        // SaveData.
                        nodeData.PrimaryPort = Math2.ParseHexByte(reader.ReadElementContentAsString());
                        break;

                    case XmlConnectedPort:
                        nodeData.ConnectedPort = Math2.ParseHexByte(reader.ReadElementContentAsString());
                        break;
                }
            }

            return nodeData;
        }

        /// <summary>
        /// This function gets the data from the node and puts it in an opaque object.
        /// </summary>
        /// <param name="target">Node to put data in.</param>
        /// <param name="recordData">node data</param>
        /// <param name="utcTimeStamp">
        /// The timestamp of this data in UTC.
        /// </param>
        /// <param name="updater">Updater being used.</param>
        protected override void SetNodeData(INode target, NodeRecordInfo recordData, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // Both casts throw if the node is not a DSI node or the record is not node live data.
            var node = (IDsiNode)target;
            var data = (NodeLiveData)recordData;
            var ports = new Dictionary<byte, DraroVioId>();
            foreach (var port in data.Ports)
            {
                // The saved index selects a module record; an index outside Modules throws here
                // rather than skipping the port.
                DsiId newModuleId = (DsiId)node.Utility.GetProperId(data.Modules[port.Value].ModuleId);

                // Hidden devices are dropped from the arrangement, so the resulting ports can be
                // fewer than those saved.
                if (node.IsDeviceHidden(newModuleId))
                {
                    continue;
                }

                // Add throws on a duplicate key, but the keys come from a dictionary so each port
                // appears once.
                ports.Add(port.Key, newModuleId);
            }

            var newValue = new FullPortArrangement(ports, data.PrimaryPort, data.ConnectedPort);
            node.PortManagement.SetData(newValue, utcTimeStamp, updater);
        }

        /// <summary>
        /// Gets the data for this node that is to be serialized.
        /// </summary>
        /// <param name="target">node</param>
        /// <param name="modulePaths">list of paths to modules</param>
        /// <returns>node data</returns> 
        protected override NodeRecordInfo GetNodeData(INode target, out List<string> modulePaths)
        {
            var node = (IDsiNode)target;

            modulePaths = new List<string>();
            var recordInfo = new NodeLiveData();
            // Value is read without a check, so a primary module with no port throws here.
            recordInfo.PrimaryPort = node.GetPort(node.PrimaryModule).Value;
            // The connected port stays nullable; a missing connected module is kept as null.
            recordInfo.ConnectedPort = node.GetPort(node.ConnectedModule);

            var allPorts = node.Ports.ToList();
            // Sorting by port number makes the record index follow port order: ports 3, 1, 5 get
            // indices 1, 0, 2.
            allPorts.Sort((x, y) => x.Key.CompareTo(y.Key));

            for (int i = 0; i < allPorts.Count; i++)
            {
                // The index i must line up with modulePaths[i], since both are filled in the same
                // pass.
                recordInfo.Ports[allPorts[i].Key] = i;
                modulePaths.Add(node.GetPathToModule(allPorts[i].Value));
            }

            return recordInfo;
        }

        /// <summary>
        /// This function reads the ports from the file.
        /// </summary>
        /// <param name="reader">Xml Reader</param>
        /// <param name="ports">ports to change.</param>
        private void ReadPorts(XmlReaderEx reader, IDictionary<byte, int> ports)
        {
            byte portNum;
            int realPortIndex;

            // Read tags within.
            foreach (string _ in reader.ChildNodes)
            {
                if (reader.Name == XmlPortX)
                {
                    if (!reader.MoveToAttribute(XmlPortNum))
                    {
                        // A PortX element without both attributes aborts the whole load instead of
                        // skipping that port.
                        throw new Exception("Port # doesn't exist in list of ports");
                    }

                    if (!Math2.TryParseHex(reader.Value, out portNum))
                    {
                        throw new Exception("Unable to parse port # from file: " + reader.Value);
                    }

                    // Retrieve real index.
                    if (!reader.MoveToAttribute(XmlRealIndex))
                    {
                        throw new Exception("Real Port Index doesn't exist in list of ports");
                    }

                    if (!Math2.TryParseHex(reader.Value, out realPortIndex))
                    {
                        throw new Exception("Unable to parse real port index from file: " + reader.Value);
                    }

                    // The indexer lets a repeated port number overwrite the earlier entry instead
                    // of throwing.
                    ports[portNum] = realPortIndex;
                }
            }
        }

        /// <summary>
        /// This function merges two sets of node record data.
        /// </summary>
        /// <param name="originalValue">What the values were before modification</param>
        /// <param name="modifiedValue">The live data values.</param>
        /// <param name="importingValue">Data being imported.</param>
        /// <returns>merged data for the node.</returns>
        public override NodeRecordInfo MergeData(NodeRecordInfo originalValue, NodeRecordInfo modifiedValue, NodeRecordInfo importingValue)
        {
            var newData = new NodeLiveData();

            var original = (NodeLiveData)originalValue;
            var modified = (NodeLiveData)modifiedValue;
            var importing = (NodeLiveData)importingValue;
            // The merged version is the lowest of the two inputs and this adapter's limit, so the
            // result is never newer than either side can read.
            newData.Version = Math2.Min(modified.Version, importing.Version, this.MaxSupportedVersion);
            // The flags are intersected, so a record type is kept only when both modified and
            // imported data carry it.
            newData.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            // Merge device-level data
            newData.ApplicationName = DataExtensions.MergeDataClass(original.ApplicationName, modified.ApplicationName, importing.ApplicationName);
            newData.CustomXmlTag = DataExtensions.MergeDataClass(original.CustomXmlTag, modified.CustomXmlTag, importing.CustomXmlTag);
            newData.LastConnection = DataExtensions.MergeDataClass(original.LastConnection, modified.LastConnection, importing.LastConnection);

            // Find a compatible mapping of modules
            newData.NodeRecords = ModuleRecordInfo.Merge(original.NodeRecords, modified.NodeRecords, importing.NodeRecords);

            // The utility for the empty id is used only to check id compatibility across all three
            // data sets.
            INodeUtility utility = ObjectCatalog.Default.GetNodeUtility(DsiId.EmptyABId).Data;

            var allData = new NodeLiveData[] { original, modified, importing };
            // The three entries follow the order original, modified, importing, which
            // MergeDataClass relies on.
            var portInfos = new AllPortsInfo[3];
            for (int i = 0; i < 3; i++)
            {
                var data = allData[i];
                portInfos[i] = new AllPortsInfo
                {
                    BootModePorts = new HashSet<int>(),
                    ConnectedPort = data.ConnectedPort,
                    PrimaryPort = data.PrimaryPort,
                    ModuleRecords = data.Modules,
                    Ports = data.Ports,
                };
            }

            // The whole port layout is merged as one value using AllPortsInfo.Equals, not port by
            // port.
            var mergedPorts = DataExtensions.MergeDataClass(portInfos[0], portInfos[1], portInfos[2]);
            newData.ConnectedPort = mergedPorts.ConnectedPort;
            newData.PrimaryPort = mergedPorts.PrimaryPort;
            newData.Ports.AddRange(mergedPorts.Ports);
            // Modules is pre-filled with nulls so records can be placed by index below; indices
            // never reached stay null.
            newData.Modules.AddRange(Enumerable.Repeat<ModuleRecordInfo>(null, mergedPorts.ModuleRecords.Count));

            foreach (var port in mergedPorts.Ports)
            {
                var moduleData = new ModuleRecordInfo[3];
                var mergedRecord = mergedPorts.TryGetModuleRecord(port.Key);
                // A port whose index has no record in the merged layout keeps a null module.
                if (mergedRecord.IsNull())
                {
                    continue;
                }

                ModuleId mergedId = mergedRecord.ModuleId;
                for (int i = 0; i < 3; i++)
                {
                    var record = portInfos[i].TryGetModuleRecord(port.Key);
                    moduleData[i] = record;

                    // Skip, since we aren't sure it should be there
                    if (record.IsNotNull() && !utility.AreIdsCompatible(mergedId, record.ModuleId))
                    {
                        moduleData[i] = null;
                    }
                }

                // The merged record goes to the index the merged layout assigns, not to the port
                // number.
                newData.Modules[port.Value] = ModuleRecordInfo.Merge(moduleData[0], moduleData[1], moduleData[2]);
            }

            return newData;
        }

        public override uint GetProgressRatio(IModule module)
        {
            // The cast result is not checked, so a module whose node is not a DSI node throws when
            // IsDrive is called.
            IDsiNode node = module.Node as IDsiNode;
            if (node.IsDrive(module.ModuleId) == true)
            {
                // Drive modules are weighted 100 against 20 for other modules in the progress
                // figures.
                return 100;
            }
            else
            {
                return 20;
            }
        }

        /// <summary>
        /// Port arrangement of one set of node data, used for merging.
        /// </summary>
        private class AllPortsInfo
        {
            /// <summary>
            /// Gets or sets the ports in boot mode.
            /// </summary>
            public HashSet<int> BootModePorts
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the connected port.
            /// </summary>
            public byte? ConnectedPort
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets a value indicating whether the connected port is real.
            /// </summary>
            public bool ConnectedPortIsReal
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the primary port.
            /// </summary>
            public byte PrimaryPort
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the module records.
            /// </summary>
            public IList<ModuleRecordInfo> ModuleRecords
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the mapping of port numbers to module record indices.
            /// </summary>
            public IDictionary<byte, int> Ports
            {
                get;
                set;
            }

            public override int GetHashCode()
            {
                // All instances share one hash, so hashed lookups fall back entirely on Equals.
                return 0;
            }

            public override bool Equals(object obj)
            {
                var other = obj as AllPortsInfo;
                if (other.IsNull())
                {
                    return false;
                }

                if (!this.BootModePorts.SetEquals(other.BootModePorts)
                    || this.ConnectedPort != other.ConnectedPort
                    || this.ConnectedPortIsReal != other.ConnectedPortIsReal
                    || this.PrimaryPort != other.PrimaryPort)
                {
                    return false;
                }

                // With equal counts, checking only this instance's ports is enough, since a port
                // missing on the other side gives a null record.
                if (this.Ports.Count != other.Ports.Count)
                {
                    return false;
                }

                foreach (var port in this.Ports)
                {
                    var mine = this.TryGetModuleRecord(port.Key);
                    var theirs = other.TryGetModuleRecord(port.Key);
                    if (mine.IsNull() != theirs.IsNull())
                    {
                        return false;
                    }

                    // Only module ids are compared; other contents of the records do not affect
                    // equality.
                    if (mine.IsNotNull() && mine.ModuleId != theirs.ModuleId)
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Gets the module record at the given port, if any.
            /// </summary>
            /// <param name="port">Port number.</param>
            /// <returns>The module record, or null.</returns>
            public ModuleRecordInfo TryGetModuleRecord(byte port)
            {
                int index;
                ModuleRecordInfo record;
                if (!this.Ports.TryGetValue(port, out index))
                {
                    return null;
                }

                // An index outside the list returns null rather than throwing.
                if (!this.ModuleRecords.TryGetAt(index, out record))
                {
                    return null;
                }

                return record;
            }
        }
    }
}

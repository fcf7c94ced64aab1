/*
 * Persists and restores the port layout of a DPI node as XML, and merges three versions of that
 * layout. GetNodeData takes a snapshot of the live node as a NodeLiveData record plus a parallel
 * list of module paths, and the record's real and virtual indexes point at positions in that list.
 * SaveData writes the record as hex-valued elements, and LoadData reads them back through
 * ReadPorts and ReadBootModePorts. SetNodeData turns a loaded record into a FullPortArrangement
 * and hands it to the node's port management. MergeData combines original, modified and importing
 * records, using the private AllPortsInfo class to compare the three layouts and to look up module
 * records by port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using System.Diagnostics;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.Model.DPI.Node
{
    /// <summary>
    /// A cache adapter for a DPI %Node.
    /// </summary>
    public class DpiNodeCacheIuxmlAdapter : NodeCacheIuxmlAdapter
    {
        /// <summary>
        /// Caps the version that MergeData gives a merged record, as the third operand of the
        /// Math2.Min there.
        /// </summary>
        public override System.Version MaxSupportedVersion
        {
            [DebuggerStepThrough]
            get
            {
                return DpiModuleData.Version1;
            }
        }

        /// <inheritdoc />
        public override RecordInfo CreateEmptyData()
        {
            return new NodeLiveData() ;
        }

        /// <inheritdoc />
        public override void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            // The cast assumes the record came from this adapter, as CreateEmptyData and LoadData
            // produce; any other RecordInfo type throws InvalidCastException.
            NodeLiveData data = (NodeLiveData) databaseData ;
            // Port data is written only when the record type carries the AllConfig flag; otherwise
            // nothing is written at all.
            if (databaseData.RecordType.HasFlag(RecordTypes.AllConfig))
            {
                // The Ports element is written even when there are no ports, giving an empty
                // element; each entry becomes a PortX holding the port number and its real and
                // virtual module indexes, all as hex.
                writer.WriteStartElement(XmlPorts) ;
                foreach (KeyValuePair<Int32, Tuple<Int32, Int32>> Port in data.Ports)
                {
                    writer.WriteStartElement(XmlPortX) ;
                    writer.WriteAttributeString(XmlPortNum, Port.Key.ToHexString()) ;
                    writer.WriteAttributeString(XmlRealIndex, Port.Value.Item1.ToHexString()) ;
                    writer.WriteAttributeString(XmlVirtIndex, Port.Value.Item2.ToHexString()) ;
                    writer.WriteEndElement() ;
                }

                writer.WriteEndElement() ;

                // Optional elements are skipped at their neutral values: an empty boot-mode list,
                // primary port 0 and connected port -1.
                if (data.BootModePorts.Count > 0)
                {
                    writer.WriteElementString(XmlBootModePorts, data.BootModePorts.ToHexList()) ;
                }

                if (data.PrimaryPort != 0)
                {
                    writer.WriteElementString(XmlPrimaryPort, data.PrimaryPort.ToHexString()) ;
                }

                if (data.ConnectedPort != -1)
                {
                    writer.WriteElementString(XmlConnectedPort, data.ConnectedPort.ToHexString()) ;
                }

                // Whenever this block runs, ConnectedPortIsReal is written as the literal TRUE or
                // FALSE, which LoadData compares against exactly.
                writer.WriteElementString(XmlConnectedPortIsReal, data.ConnectedPortIsReal ? "TRUE" : "FALSE") ;
            }
        }

        /// <inheritdoc />
        public override RecordInfo LoadData(XmlReaderEx reader)
        {
            NodeLiveData data = new NodeLiveData() ;
            // Each child element is dispatched by name and elements with other names are passed
            // over; a field whose element is absent keeps the value of a new NodeLiveData.
            foreach (String node in reader.ChildNodes)
            {
                String name = reader.Name ;
                switch (name)
                {
                    case XmlPorts:
                        // Deprecated tag for standard drives
                        ReadPorts(reader, data) ;
                        break ;
                    case XmlBootModePorts:
                        ReadBootModePorts(reader, data) ;
                        break ;
                    case XmlPrimaryPort:
                        data.PrimaryPort = reader.ReadElementContentAsString().ParseHexInt() ;
                        break ;
                    case XmlConnectedPort:
                        data.ConnectedPort = reader.ReadElementContentAsString().ParseHexInt() ;
                        break ;
                    case XmlConnectedPortIsReal:
                        String isReal = reader.ReadElementContentAsString() ;
                        // Any text other than exactly TRUE, including lower case, yields false.
                        data.ConnectedPortIsReal = isReal == "TRUE" ;
                        break ;
                }
            }

            return data ;
        }

        /// <inheritdoc />
        protected override void SetNodeData(INode target, NodeRecordInfo recordData, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            NodeLiveData data = (NodeLiveData)recordData;
            IDpiNode node = (IDpiNode)target ;

            // Check that the primary module has the legal brand code
            if (data.Ports.ContainsKey(data.PrimaryPort))
            {
                // Item1 is the real module index, and a negative value means the port has no real
                // module, so the brand check is skipped. Otherwise the module's ID, resolved
                // through the node utility, must carry the node's legal brand, or loading stops
                // with an exception.
                Int32 port = data.Ports[data.PrimaryPort].Item1 ;
                if (port >= 0 && ((DpiId)node.Utility.GetProperId(recordData.Modules[port].ModuleId)).BrandCode != node.LegalBrand)
                {
                    throw new ArgumentException("ID of PrimaryModule must have proper brand code: " + node.LegalBrand, "loadObject");
                }
            }

            // Maps each kept port number to its module ID, with the port keys narrowed to Byte for
            // the arrangement.
            Dictionary<Byte, DraroVioId> modules = new Dictionary<Byte, DraroVioId>() ;
            foreach (KeyValuePair<Int32, Tuple<Int32, Int32>> pair in data.Ports)
            {
                // The module 0 port is always kept
                // We exclude a module if it is in boot mode since we're not actually online anyway
                if (pair.Key == 0 || !data.BootModePorts.Contains(pair.Key) || !node.Connection.IsOffline())
                {
                    // The real module is preferred, and the virtual index is used only when the
                    // real index is negative. Example: a port stored as (-1, 2) takes the ID of
                    // Modules[2].
                    Int32 mod = pair.Value.Item1 ;
                    if (mod < 0)
                    {
                        mod = pair.Value.Item2 ;
                    }

                    DpiId modId = (DpiId)node.Utility.GetProperId(data.Modules[mod].ModuleId) ;
                    modId = modId.AsDpiId() ;
                    modules.Add((Byte)pair.Key, modId) ;
                }
            }

            Dictionary<Byte, DraroVioId> loadedModules = modules ;
            // Negative primary or connected port numbers, such as the -1 that GetNodeData writes
            // when no port was found, become null in the arrangement.
            FullPortArrangement arrangement = new FullPortArrangement(loadedModules,
                data.PrimaryPort >= 0 ? (Byte?)data.PrimaryPort : (Byte?)null,
                data.ConnectedPort >= 0 ? (Byte?)data.ConnectedPort : (Byte?)null) ;

            node.PortManagement.SetData(arrangement, utcTimeStamp, updater) ;
        }

        /// <inheritdoc />
        protected override NodeRecordInfo GetNodeData(INode target, out List<String> modulePaths)
        {
            // Prepare the arrangement data
            IDpiNode node = (IDpiNode) target ;
            // Builds the record from the live node. modulePaths is filled in step with it, and
            // each index stored in Ports is a position in that list.
            NodeLiveData databaseData = new NodeLiveData() ;
            modulePaths = new List<string>() ;
            FullPortArrangement arrangement = node.PortManagement.Data.Value ;

            // Lookup the primary and connected port numbers, if any
            Boolean exists ;
            // Both lookups share one out variable, so after the second call exists holds the
            // result for the connected module, and that is what ConnectedPortIsReal receives.
            IDpiPort primaryPort = node.GetPort(node.PrimaryModule, out exists) ;
            IDpiPort connectedPort = node.GetPort(node.ConnectedModule, out exists) ;

            // -1 stands for no primary or connected port, and SetNodeData turns it into null.
            Int32 primaryNumber = -1 ;
            Int32 connectedNumber = -1 ;
            if (primaryPort != null)
            {
                primaryNumber = primaryPort.Number ;
            }

            if (connectedPort != null)
            {
                connectedNumber = connectedPort.Number ;
            }

            // Transfer the arrangement to the database data
            databaseData.PrimaryPort = primaryNumber ;
            databaseData.ConnectedPort = connectedNumber ;
            databaseData.ConnectedPortIsReal = exists ;
            foreach (Byte portNumber in arrangement.Ports.Keys)
            {
                IDpiPort dpiPort ;
                // A port that is in the arrangement but not in the node's port table is logged and
                // left out of the record, rather than failing the save.
                node.Ports.TryGetValue(portNumber, out dpiPort) ;
                if (dpiPort.IsNull())
                {
                    Logger.Instance.Error("Device is changing while saving") ;
                    continue ;
                }
                
                // Get the real and virtual indexes of the port
                Int32 enteredRealIndex, enteredVirtualIndex ;
                // -1 marks a side with no module; a present module's index is the modulePaths
                // position its path is appended at. Example: if port 0 with only a real module
                // comes first, it records (0, -1), and a following port 2 with both modules
                // records (1, 2).
                enteredRealIndex = enteredVirtualIndex = -1 ;
                
                if (dpiPort.Real.IsNotNull())
                {
                    enteredRealIndex = modulePaths.Count ;
                    modulePaths.Add(node.GetPathToModule(dpiPort.Real)) ;
                    IDpiDeviceInfoClass deviceInfoClass ;

                    // The port is marked as in boot mode only when this module's device info is
                    // already available, initialised successfully and reports boot mode; the real
                    // and virtual sides are checked independently.
                    if (dpiPort.Real.Data.TryGetValue_NoInitialize(out deviceInfoClass) 
                        && deviceInfoClass.InitResult.InitAmount == InitializedAmount.Succeeded
                        && deviceInfoClass.SupportBits.Data.Value.IsInBootMode())
                    {
                        databaseData.BootModePorts.Add(portNumber) ;
                    }
                }
                if (dpiPort.Virtual.IsNotNull())
                {
                    enteredVirtualIndex = modulePaths.Count ;
                    modulePaths.Add(node.GetPathToModule(dpiPort.Virtual)) ;
                    IDpiDeviceInfoClass deviceInfoClass ;

                    if (dpiPort.Virtual.Data.TryGetValue_NoInitialize(out deviceInfoClass)
                        && deviceInfoClass.InitResult.InitAmount == InitializedAmount.Succeeded
                        && deviceInfoClass.SupportBits.Data.Value.IsInBootMode())
                    {
                        databaseData.BootModePorts.Add(portNumber) ;
                    }
                }

                // Ports with neither a real nor a virtual module are not recorded at all.
                if (enteredRealIndex != -1 || enteredVirtualIndex != -1)
                {
                    databaseData.Ports.Add(portNumber, new Tuple<Int32, Int32>(enteredRealIndex, enteredVirtualIndex)) ;
                }
            }

            return databaseData ;
        }

        /// <summary>
        /// Reads every PortX child into data.Ports and skips children with other names. Each PortX
        /// must carry all three attributes or reading fails, and a repeated port number overwrites
        /// the earlier entry.
        /// </summary>
        private static void ReadPorts(XmlReaderEx reader, NodeLiveData data)
        {
            Int32 portNum, realIndex, virtualIndex;
            foreach (String childNode in reader.ChildNodes)
            {
                if (reader.Name == XmlPortX)
                {
                    if (!reader.MoveToAttribute(XmlPortNum))
                    {
                        throw new Exception("Port # doesn't exist in list of ports");
                    }
                    portNum = reader.Value.ParseHexInt();

                    if (!reader.MoveToAttribute(XmlRealIndex))
                    {
                        throw new Exception("Real Port Index doesn't exist in list of ports");
                    }
                    realIndex = reader.Value.ParseHexInt();

                    if (!reader.MoveToAttribute(XmlVirtIndex))
                    {
                        throw new Exception("Virtual Port Index doesn't exist in list of ports");
                    }
                    virtualIndex = reader.Value.ParseHexInt();
                    data.Ports[portNum] = new Tuple<Int32, Int32>(realIndex, virtualIndex);
                }
            }
        }

        private static void ReadBootModePorts(XmlReaderEx reader, NodeLiveData data)
        {
            // Reads the whole element text as a hex list and appends each byte-sized port number.
            String hexList = reader.ReadElementContentAsString() ;
            foreach(Byte port in hexList.ParseHexListByte())
            {
                data.BootModePorts.Add(port) ;
            }
        }

        /// <inheritdoc />
        public override NodeRecordInfo MergeData(NodeRecordInfo originalValue, NodeRecordInfo modifiedValue, NodeRecordInfo importingValue)
        {
            // Three-way merge of the records: scalar fields are merged one by one, then the port
            // layout as a whole, then the module records for each port side.
            NodeLiveData mergedValue = new NodeLiveData() ;
            NodeLiveData originalData = (NodeLiveData)originalValue ;
            NodeLiveData modifiedData = (NodeLiveData)modifiedValue ;
            NodeLiveData importingData = (NodeLiveData)importingValue ;

            // The merged version is the lowest of the modified version, the importing version and
            // MaxSupportedVersion; the original's version plays no part.
            mergedValue.Version = Math2.Min(modifiedData.Version, importingData.Version, this.MaxSupportedVersion);
            // Bitwise AND keeps only the record type flags present in both the modified and the
            // importing record.
            mergedValue.RecordType = modifiedValue.RecordType & importingValue.RecordType ;
            mergedValue.ApplicationName = originalData.ApplicationName.MergeDataClass(modifiedData.ApplicationName, importingData.ApplicationName) ;
            mergedValue.CustomXmlTag = originalData.CustomXmlTag.MergeDataClass(modifiedData.CustomXmlTag, importingData.CustomXmlTag) ;
            mergedValue.LastConnection = originalData.LastConnection.MergeDataClass(modifiedData.LastConnection, importingData.LastConnection) ;
            mergedValue.NodeRecords = ModuleRecordInfo.Merge(originalData.NodeRecords, modifiedData.NodeRecords, importingData.NodeRecords) ;

            // Gather the port data
            INodeUtility nodeUtility = ObjectCatalog.Default.GetNodeUtility(DpiId.EmptyABId).Data;
            NodeLiveData[] allValues = new NodeLiveData[] { originalData, modifiedData, importingData };
            // Each input's port data is packed into an AllPortsInfo that shares its Modules and
            // Ports objects; only BootModePorts is copied into a new set.
            AllPortsInfo[] allInfo = new AllPortsInfo[3];
            for (Int32 i = 0; i < 3; i++)
            {
                NodeLiveData data = allValues[i] ;
                allInfo[i] = new AllPortsInfo() { BootModePorts = new HashSet<Int32>(data.BootModePorts), ConnectedPort = data.ConnectedPort,
                    ConnectedPortIsReal = data.ConnectedPortIsReal, PrimaryPort = data.PrimaryPort,
                    ModuleRecords = data.Modules, Ports = data.Ports
                };
            }

            // Merge the all information
            AllPortsInfo allMergedInfo = allInfo[0].MergeDataClass(allInfo[1], allInfo[2]) ;

            // Copy the data back
            mergedValue.BootModePorts.AddRange(allMergedInfo.BootModePorts) ;
            mergedValue.ConnectedPort = allMergedInfo.ConnectedPort ;
            mergedValue.ConnectedPortIsReal = allMergedInfo.ConnectedPortIsReal ;
            mergedValue.PrimaryPort = allMergedInfo.PrimaryPort ;
            // The merged Ports table refers to indexes in the merged ModuleRecords list, so
            // Modules is next padded with that many nulls and filled slot by slot below.
            mergedValue.Ports.AddRange(allMergedInfo.Ports) ;
            // Ensure once its merged that the modules are properly sized to
            // match the number of modules
            mergedValue.Modules.AddRange(Enumerable.Repeat((ModuleRecordInfo)null, allMergedInfo.ModuleRecords.Count));

            // Enumerate the merged modules, and merge each module
            foreach (Int32 port in allMergedInfo.Ports.Keys)
            {
                // For each port, the real side and then the virtual side are merged separately,
                // and oldRecords is refilled for all three inputs on every side.
                ModuleRecordInfo newRecord;
                ModuleRecordInfo[] oldRecords = new ModuleRecordInfo[3] ;
                // Perform the merging on the real and virtual independently
                foreach (Boolean isReal in new Boolean[] {true, false})
                {
                    // A side that has no record in the merged layout is skipped, leaving its slot
                    // in Modules null.
                    newRecord = allMergedInfo.TryGetModuleRecord(port, isReal);
                    if (newRecord.IsNotNull())
                    {
                        // Fetch the ID we need for this group of modules
                        ModuleId properId = newRecord.ModuleId ;
                        // Each input contributes its record for the same port and side. A record
                        // whose ID is not compatible with the merged record's ID is replaced by
                        // null, so only matching modules are merged.
                        for (Int32 i = 0; i < 3; i++)
                        {
                            ModuleRecordInfo compatible = allInfo[i].TryGetModuleRecord(port, isReal); 
                            oldRecords[i] = compatible ;
                            if (compatible.IsNotNull() && !nodeUtility.AreIdsCompatible(properId, compatible.ModuleId))
                            {
                                oldRecords[i] = null;
                            }
                        }

                        // Get the index the module is stored in
                        Int32 moduleIndex = isReal ? allMergedInfo.Ports[port].Item1 : allMergedInfo.Ports[port].Item2;
                        // The index comes from the same Ports entry that TryGetModuleRecord just
                        // resolved successfully, so it lies within the padded Modules list.
                        mergedValue.Modules[moduleIndex] = ModuleRecordInfo.Merge(oldRecords[0], oldRecords[1], oldRecords[2]) ;
                    }
                }
            }

            return mergedValue;
        }

        /// <inheritdoc />
        public override UInt32 GetProgressRatio(IModule module)
        {
            // Port 0 returns 100 and every other port returns 20; the cast with as assumes the
            // module is a DPI module.
            if ((module as IDpiModule).PortNumber == 0)
            {
                return 100 ;
            }

            return 20 ;
        }

        #region Constants

        /// <summary>
        /// Element and attribute names shared by SaveData, LoadData and ReadPorts; renaming one
        /// stops previously written XML from being read back.
        /// </summary>
        private const String XmlPorts = "Ports" ;
        private const String XmlPortX = "PortX" ;
        private const String XmlPortNum = "PortNum" ;
        private const String XmlRealIndex = "RealIndex" ;
        private const String XmlVirtIndex = "VirtIndex" ;
        private const String XmlBootModePorts = "BootModePorts" ;
        private const String XmlPrimaryPort = "PrimaryPort" ;
        private const String XmlConnectedPort = "ConnectedPort";
        private const String XmlConnectedPortIsReal = "ConnectedPortIsReal";

        /// <summary>
        /// Snapshot of one input's port layout, which MergeData uses to combine the three inputs
        /// and to find module records by port and side.
        /// </summary>
        private class AllPortsInfo
        {
            public HashSet<Int32> BootModePorts { get; set; }
            public Int32 ConnectedPort { get; set; }
            public Boolean ConnectedPortIsReal { get; set; }
            public Int32 PrimaryPort { get; set; }
            public IList<ModuleRecordInfo> ModuleRecords { get; set; }
            public IDictionary<Int32, Tuple<Int32, Int32>> Ports { get; set; }

            public override int GetHashCode()
            {
                // A constant hash keeps instances that Equals treats as equal hashing alike, since
                // equality depends on contents.
                return 0;
            }

            public override Boolean Equals(object obj)
            {
                AllPortsInfo other = obj as AllPortsInfo;
                if (other.IsNull())
                {
                    return false;
                }
                // The boot-mode sets and the scalar fields must match first; the sets are compared
                // with SetEquals, so their order is irrelevant.
                if (!this.BootModePorts.SetEquals(other.BootModePorts) || this.ConnectedPort != other.ConnectedPort ||
                    this.ConnectedPortIsReal != other.ConnectedPortIsReal || this.PrimaryPort != other.PrimaryPort)
                {
                    return false ;
                }

                if (this.Ports.Count != other.Ports.Count)
                {
                    return false;
                }

                // Now enumerate the ports and ensure the records are all the same
                // We already checked that indexes are the same by the count of the ports
                foreach (KeyValuePair<Int32, Tuple<Int32, Int32>> port in this.Ports)
                {
                    ModuleRecordInfo myModuleRealRecord, otherModuleRealRecord ;
                    foreach (Boolean isReal in new Boolean[] {true, false})
                    {
                        // Records are compared by presence and ModuleId, not by index. A port
                        // missing from other yields null there, which counts as a difference only
                        // when this side has a record.
                        myModuleRealRecord = this.TryGetModuleRecord(port.Key, isReal);
                        otherModuleRealRecord = other.TryGetModuleRecord(port.Key, isReal);
                        if (myModuleRealRecord.IsNull() != otherModuleRealRecord.IsNull())
                        {
                            return false;
                        }

                        if (myModuleRealRecord.IsNotNull() && myModuleRealRecord.ModuleId != otherModuleRealRecord.ModuleId)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// Resolves a port and side to a module record; it returns null when the port is
            /// unknown or when TryGetAt finds nothing at the stored index.
            /// </summary>
            public ModuleRecordInfo TryGetModuleRecord(Int32 port, Boolean isReal)
            {
                Tuple<Int32, Int32> moduleIndexes ;
                if (!this.Ports.TryGetValue(port, out moduleIndexes))
                {
                    return null;
                }

                Int32 validIndex = isReal ? moduleIndexes.Item1 : moduleIndexes.Item2;
                ModuleRecordInfo record ;
                if (!this.ModuleRecords.TryGetAt(validIndex, out record))
                {
                    return null;
                }

                return record;
            }
        }

        #endregion  
    }
}

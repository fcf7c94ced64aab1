/*
 * Converts a load-device data file into a drive node that is ready to use. Import opens the file
 * with CsfReader and checks its connection protocol. It then uses the first port's family and
 * configuration codes to choose the DSI or the DPI path, and requires a host port to be present.
 * Each path first collects one device id per port in port order. It gets the node from
 * ObjectCatalog using the host port's id, and stops with an error listing every port whose device
 * has no database. Only after those checks does it write the port arrangement and then each port's
 * live data from the file, using one capture of the current UTC time for both.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive.Connections.Properties;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

/* For DPI, the file stream is structured like this:
    1. file signature
    2. one "filecore object" 
    3. one "fileconnection object", containing the connection protocol
    Now for each port with a device on it, there will be: 
        3. one "fileoffsetarray_portnumber" object
        4. one "fileinstanceheaderinfo_port" object for each device
        5. one "fileconfigdataset_port" object for each device

    For DSI, the file stream is like this:
        1. file signature (portnumber = 0)
        2. one "filecore" object (portnumber = 0)
        3. one "fileconnection" object, containing the connection protocol (portnumber = 0) 
        4. if host device on port 5: one "fileoffsetarray_5" object; one "fileinstanceheaderinfo 5" object ; one "fileconfigdataset_5" object
        5. if drive on port 0: one "fileoffset_array 0" object ; one "fileinstanceheaderinfo_0" object; one "fileconfigdataset_0" object
     */

namespace LORLEVEX.Model.StdDrive.Connections.DriveExplorer
{
    /// <summary>
    /// Implementation to import device object from file
    /// </summary>
    internal class ImportCsf : IFileImport
    {
        /// <summary>
        /// (this is required by IFileImport) ".CSF" is the extension used for Load Device Data files
        /// </summary>
        public string FileExtension { get { return ".csf"; } }

        public string FileExtensionDescription { get { return Resources.DriveExplorerConfigStorageFiles; } }

        /// <summary>
        /// A null module means a whole node is being loaded, so only Node compatibility is
        /// reported; otherwise the result depends on the module's id type.
        /// </summary>
        public FileCompatibility CanImportTo(IModule module)
        {
            if (module.IsNull()) return FileCompatibility.Node;
            return IsCompatibleModule(module);
        }

        /// <summary>
        /// The result is either an error response or the imported node stamped with the import
        /// time. nodeInitialized is passed on to ObjectCatalog.GetNode on both paths.
        /// </summary>
        public Response<INode> Import(string filePath, Action<INode> nodeInitialized)
        {
            var reader = new CsfReader();
            var response = reader.Open(filePath);

            // A failed open is wrapped and returned as is, before the reader's protocol or ports
            // are looked at.
            if (!response.IsSuccess())
                return new Response<INode>(response);

            switch (reader.ConnectionProtocol)
            {
                case ConnectionProtocol.DPIConnection:
                    // Even under DPIConnection, the first port entry alone decides whether the
                    // whole file is treated as DSI. Its family and configuration codes are tested
                    // against the known DSI codes.
                    var firstPort = reader.PortsInfo.Values[0];

                    if (DsiId.IsKnownDsiCode(firstPort.InstanceHeaderInfo.FamilyCode, firstPort.InstanceHeaderInfo.ConfigurationCode))
                    {
                        // A DSI file may have its host on port 0 or port 5. ImportDsiNode prefers
                        // port 5 when both are present.
                        if (!reader.PortsInfo.ContainsKey(0) && !reader.PortsInfo.ContainsKey(5))
                        {
                            return new Response<INode>(new Result("no port 0 or port 5 device",
                                Resources.NoHostDevice, Resources.NoDeviceExistsAtPort0OrPort5));
                        }

                        return ImportDsiNode(reader, nodeInitialized);
                    }

                    // DPI accepts only port 0 as host, because ImportDpiNode looks up the node
                    // with portIds[0].
                    if (!reader.PortsInfo.ContainsKey(0))
                    {
                        return new Response<INode>(new Result("no port 0 device",
                            Resources.NoHostDevice, Resources.NoDeviceExistsAtPort0));
                    }

                    return ImportDpiNode(reader, nodeInitialized);
                // SCANport and any other protocol value are refused. The header resource is
                // formatted with 0 as its argument.
                case ConnectionProtocol.SCANportConnection:
                default:
                    return new Response<INode>(new Result("Cannot import SCANport data.",
                        string.Format(CultureInfo.CurrentCulture, Resources.NoLoadDevInfo_Header, 0),
                        string.Empty));
            }
        }

        /// <summary>
        /// Returns Node alone or Node plus Module, based only on whether the module id is a
        /// DraroVioId.
        /// </summary>
        private FileCompatibility IsCompatibleModule(IModule module)
        {
            // Only modules identified by an DraroVioId can take this data; any other module is
            // treated as a different file type.
            if (module.ModuleId as DraroVioId == null)
                return FileCompatibility.Node;

            return FileCompatibility.Node | FileCompatibility.Module;
        }

        private Response<INode> ImportDpiNode(CsfReader reader, Action<INode> nodeInitialized)
        {
            // Captured once so the port arrangement update and the returned response carry the
            // same time.
            var now = DateTime.UtcNow;

            var getPortIdResponse = GetDpiPortIds(reader);
            if (!getPortIdResponse.Result.IsSuccess())
                return new Response<INode>(getPortIdResponse.Result);

            var portIds = getPortIdResponse.Data;
            // portIds[0] is the host device's id. Import has already made sure the file has port
            // 0, and GetDpiPortIds would have failed if that port had no parsed data.
            var getResponse = ObjectCatalog.Default.GetNode(portIds[0], nodeInitialized);

            if (!getResponse.Result.IsSuccess())
                return new Response<INode>(getResponse.Result);

            var node = (IDpiNode) getResponse.Data;

            // Port 0 is passed as the host of the arrangement, matching the id used to fetch the
            // node.
            var fullArrangement = new FullPortArrangement(portIds, 0, null);
            var dpiExactArrangement = new DpiExactArrangement(fullArrangement);
            // Each exact port adds two entries, Item1 and Item2, so a port can be checked twice.
            // Entries whose id is null are skipped below.
            var exactIds = new List<KeyValuePair<byte, DraroVioId>>();
            foreach (var exactPort in dpiExactArrangement.ExactIds)
            {
                exactIds.Add(new KeyValuePair<byte, DraroVioId>(exactPort.Key, exactPort.Value.Item1));
                exactIds.Add(new KeyValuePair<byte, DraroVioId>(exactPort.Key, exactPort.Value.Item2));
            }

            var sb = new StringBuilder();
            foreach (var portId in exactIds)
            {
                // A port is listed when its id is present but has no database. If both ids of one
                // port lack a database, that port appears twice in the message.
                if (portId.Value.IsNotNull() && !DatabasesV2.DoesDatabaseExist(portId.Value))
                {
                    var port = portId.Key;
                    // The device name and version shown to the user come from the first data
                    // store's header block of that port.
                    var headerBlock = reader.PortsInfo[port].ParsedData.DataStores[0].HeaderBlock1;
                    var name = headerBlock.Name.TrimNullWhite();
                    var version = headerBlock.DeviceId.Version.ToStdDriveString();

                    sb.AppendFormat(CultureInfo.CurrentCulture, "\t• " + Resources.PortWithDeviceNameAndVersionText + Environment.NewLine, name, version, port);
                }
            }

            // Any missing database ends the import before SetData or the live update runs.
            if (sb.Length > 0)
            {
                return new Response<INode>(new Result(
                    Resources.PortDatabasesMissing,
                    Resources.PortDatabasesMissingHeader,
                    Resources.PortDatabasesMissing + Environment.NewLine + Environment.NewLine + sb.ToString(),
                    null,
                    new List<string>() { Resources.PortDatabasesMissingSuggestion }));
            }

            // The arrangement is written in its own update set, which is closed before the second
            // block enumerates node.Ports to load live data.
            using (var updateSet = new UpdatedDataSet(node))
            {
                //Port arrangement
                node.PortManagement.SetData(fullArrangement, now, updateSet);
            }

            using (var updateSet = new UpdatedDataSet(node))
            {
                foreach (var port in node.Ports.Values)
                {
                    // Each port of the node must have an entry in the file's PortsInfo, looked up
                    // by port number; the live data for its default module comes from that entry.
                    var portInfo = reader.PortsInfo[port.Number];
                    var defaultModule = port.DefaultModule;
                    CsfLiveDpiAdapter.UpdateLiveFromCsf(defaultModule, portInfo, updateSet);
                }
            }

            return new Response<INode>(node, now);
        }

        [SuppressMessage("Microsoft.VisualStudio.Coverage", "CodeCoverage_WorkItem_147907", Justification = "<Pending>")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "moved code from UDC base")]
        private Response<SortedList<byte, DraroVioId>> GetDpiPortIds(CsfReader reader)
        {
            // Keyed by port number, so ids come out in ascending port order. A repeated port
            // number would overwrite the earlier id.
            var portIds = new SortedList<byte, DraroVioId>();
            var sbIllegals = new StringBuilder();

            foreach (var portInfo in reader.PortsInfo.Values)
            {
                DpiId dpiId = null;

				// A port without parsed data is recorded and skipped, not failed at once, so one
				// message can list every such port.
				if (portInfo.ParsedData.IsNull())
				{
					sbIllegals.AppendFormat(CultureInfo.CurrentCulture, Environment.NewLine + "\t•" + Resources.PortTxtOnly, portInfo.CurrentPort);
					continue;
				}

                dpiId = portInfo.ParsedData.DataStores[0].HeaderBlock1.DeviceId;
				// The port number is cast to byte to match the list's key, and the device id is
				// stored as read.
				portIds[(byte)portInfo.CurrentPort] = dpiId;
            }

            // Any port without data fails the whole lookup. The short text puts the list directly
            // after the base message, with no line break.
            if (sbIllegals.Length > 0)
            {
                return new Response<SortedList<byte, DraroVioId>>(new Result(
                    Resources.CsfFileMissingData + sbIllegals.ToString(),
                    Resources.CsfFileMissingDataHeader,
                    Resources.CsfFileMissingData + Environment.NewLine + sbIllegals.ToString(),
                    null,
                    new List<string>() { Resources.CsfFileMissingDataSuggestion }));
            }

            var getPortIdsResponse = new Response<SortedList<byte, DraroVioId>>();
            getPortIdsResponse.Result = Result.GetSuccessResult();
            getPortIdsResponse.Data = portIds;
            return getPortIdsResponse;
        }

        [SuppressMessage("Microsoft.VisualStudio.Coverage", "CodeCoverage_WorkItem_147907", Justification = "<Pending>")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "moved code from UDC base")]
        private Response<INode> ImportDsiNode(CsfReader reader, Action<INode> nodeInitialized)
        {
            var now = DateTime.UtcNow;

            // Get ports info
            var getPortIdResponse = GetDsiPortIds(reader);
            if (!getPortIdResponse.Result.IsSuccess())
                return new Response<INode>(getPortIdResponse.Result);

            var portIds = getPortIdResponse.Data;
            // The host defaults to port 0 and switches to 5 when port 5 has an id. For example,
            // ports {0, 5} give 5, and ports {0, 2} give 0.
            var idOfPortToUse = (byte) 0;

            if (portIds.ContainsKey(5))
            {
                idOfPortToUse = 5;
            }

            var firstId = portIds[idOfPortToUse];
            var getResponse = ObjectCatalog.Default.GetNode(firstId, nodeInitialized);

            if (!getResponse.Result.IsSuccess())
                return new Response<INode>(getResponse.Result);

            var newNode = (IDsiNode) getResponse.Data;

            // The chosen host port, 0 or 5, is passed into the arrangement so it agrees with the
            // node fetched above.
            var fullArrangement = new FullPortArrangement(portIds, idOfPortToUse, null);

            var sbDbSelection = new StringBuilder();
            // Check all devices for database existence
            foreach (var portId in fullArrangement.Ports)
            {
                // Every port in the arrangement is checked, not only the host.
                if (!DatabasesV2.DoesDatabaseExist(portId.Value))
                {
                    var portNumber = portId.Key;
                    var parsedData = reader.PortsInfo[portNumber].ParsedData.DataStores[0];
				    // descrip holds the device name and name holds the version string. They fill
				    // the first two format slots, in the same order as the DPI path.
				    var descrip = parsedData.HeaderBlock1.Name.TrimNullWhite();
				    var name = parsedData.HeaderBlock1.DeviceId.Version.ToStdDriveString();

                    // 25-COMM devices are imported even without a database.
                    if (descrip != "25-COMM") 
                    {
                        sbDbSelection.AppendFormat(CultureInfo.CurrentCulture, 
										"\t• " + Resources.PortWithDeviceNameAndVersionText + Environment.NewLine, 
											descrip, 
											name,
											portNumber);
                    }
                }
            }

            // Any port left in the list stops the import before the node's arrangement or live
            // data is changed.
            if (sbDbSelection.Length > 0)
            {
                return new Response<INode>(new Result(
                    Resources.PortDatabasesMissing,
                    Resources.PortDatabasesMissingHeader,
                    Resources.PortDatabasesMissing + Environment.NewLine + Environment.NewLine + sbDbSelection.ToString(),
                    null,
                    new List<string>() { Resources.PortDatabasesMissingSuggestion }));
            }

            using (var updateSet = new UpdatedDataSet(newNode))
            {
                newNode.PortManagement.SetData(fullArrangement, now, updateSet);
            }

            using (var updateSet = new UpdatedDataSet(newNode))
            {
                // Ports are enumerated as pairs: the key is the port number used to find the file
                // entry, and the value is what receives the live data.
                foreach (var port in newNode.Ports)
                {
                    var portInfo = reader.PortsInfo[port.Key];
                    CsfLiveDsiAdapter.UpdateLiveFromCsf(port.Value, portInfo, updateSet);
                }
            }

            return new Response<INode>(newNode, now);
        }

        [SuppressMessage("Microsoft.VisualStudio.Coverage", "CodeCoverage_WorkItem_147908", Justification = "<Pending>")]
        [SuppressMessage("Microsoft.MaintainabilityRules", "SA1502:ElementMustNotBeOnASingleLine", Justification = "Reviewed")]
        private Response<SortedList<byte, DraroVioId>> GetDsiPortIds(CsfReader reader)
        {
            var portIds = new SortedList<byte, DraroVioId>();
            var sbIllegals = new StringBuilder();

            foreach (var portInfo in reader.PortsInfo.Values)
            {
				// Note: on a load device file, this really shouldn't happen for DSI.
				// It is used to detect the Parameters Only files from DPI.
                if (portInfo.ParsedData.IsNull())
                {
                    sbIllegals.AppendFormat(CultureInfo.CurrentCulture, "\t• " + Resources.PortTxtOnly + Environment.NewLine, portInfo.CurrentPort);
                    continue;
                }

				// We have data, let's build an DSI id and add it to the collection.
                // Note: this has to change if the assumption of only a single HeaderBlock
				// and ConfigDataset model in the 'DataStores' changes.
                var portId = portInfo.ParsedData.DataStores[0].HeaderBlock1.DeviceId;
                // Unlike the DPI path, which stores DeviceId directly, each id is rebuilt as a
                // DsiId from its version, brand, family and configuration codes.
                var modulePortId = new DsiId(portId.Version, portId.BrandCode, portId.FamilyCode, portId.ConfigCode);
                portIds[(byte) portInfo.CurrentPort] = modulePortId;
            }

            // Unlike GetDpiPortIds, the short text here puts a line break between the base message
            // and the port list.
            if (sbIllegals.Length > 0)
            {
                return new Response<SortedList<byte, DraroVioId>>(new Result(
                    Resources.CsfFileMissingData + Environment.NewLine + sbIllegals.ToString(),
                    Resources.CsfFileMissingDataHeader,
                    Resources.CsfFileMissingData + Environment.NewLine + Environment.NewLine + sbIllegals.ToString(),
                    null,
                    new List<string>() { Resources.CsfFileMissingDataSuggestion }));
            }

            var getPortIdsResponse = new Response<SortedList<byte, DraroVioId>>();
            getPortIdsResponse.Result = Result.GetSuccessResult();
            getPortIdsResponse.Data = portIds;

            return getPortIdsResponse;
        }
    }
}

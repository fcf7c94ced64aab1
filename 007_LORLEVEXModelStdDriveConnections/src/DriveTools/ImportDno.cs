/*
 * Imports a DNO device-node file as a new node. Import opens a DnoReader, parses the row for port
 * 0, or for port 0xFF when the reader asks for a port correction, and gets the matching node from
 * the object catalog. DPI nodes then go through InitDpiNode and DSI nodes through InitDsiNode.
 * Each of these initializes ports from the reader, creates their databases and stores the port
 * arrangement in the node's port management; only then does it walk the node's ports, applying
 * each port's parsed DNO data as live values. A failure at any step is returned in the Response
 * instead of the node.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Connections.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// Class ImportDno.
    /// </summary>
    internal class ImportDno : IFileImport
    {
        #region Properties

        /// <summary>
        /// Gets .dno FileExtension.
        /// </summary>
        public string FileExtension { get { return ".dno"; } }

        /// <summary>
        /// Gets FileExtensionDescription for this file type.
        /// </summary>
        public string FileExtensionDescription { get { return Resources.DriveToolsDeviceNodeFiles; } }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public FileCompatibility CanImportTo(IModule module)
        {
            // A null module gets Node alone, never Module.
            if (module.IsNull())
            {
                return FileCompatibility.Node;
            }

            return IsCompatibleModule(module);
        }

        /// <inheritdoc/>
        public Response<INode> Import(string filePath, Action<INode> nodeInitialized)
        {
            try
            {
                using (var reader = new DnoReader())
                {
                    var rdrResult = reader.Open(filePath);
                    if (!rdrResult.IsSuccess())
                    {
                        return new Response<INode>(rdrResult);
                    }

                    byte port = 0;

                    // SIs (and cables) can't be detected, so the *.dno file gets dumped onto port *.
                    // correct the port to *.
                    if (reader.NeedsToCorrectPort)
                    {
                        port = 0xFF;
                    }

                    // parse port row header in file
                    Response<DnoPortInfo> portRow = reader.ParseDnoPort(port);
                    // A port-row parse failure ends the import before any node is created.
                    if (!portRow.Result.IsSuccess())
                    {
                        return new Response<INode>(portRow.Result);
                    }

                    // make module
                    Response<INode> mod = LORLEVEX.Utilities.ObjectCatalog.Default.GetNode(portRow.Data.ID, nodeInitialized);
                    if (!mod.Result.IsSuccess())
                    {
                        return new Response<INode>(mod.Result);
                    }

                    // The node type decides the initializer; a node that is neither DPI nor DSI
                    // gives an invalid-ID error.
                    if (mod.Data is LORLEVEX.Model.DPI.Node.IDpiNode)
                    {
                        return InitDpiNode(reader, (LORLEVEX.Model.DPI.Node.IDpiNode)mod.Data);
                    }

                    if (mod.Data is LORLEVEX.Model.DSI.Node.IDsiNode)
                    {
                        return InitDsiNode(reader, (LORLEVEX.Model.DSI.Node.IDsiNode)mod.Data);
                    }

                    return new Response<INode>(new Result(
                        "main ID isn't DSI or DPI", Resources.InvalidId_Header, Resources.InvalidId_Message));
                }
            }
            catch (Exception e)
            {
                // Exceptions are returned inside the Response, and the using block still disposes
                // the reader.
                return new Response<INode>(e.GetAsResult());
            }
        }

        private FileCompatibility IsCompatibleModule(IModule module)
        {
            // module must implement IModuleNode for this cast; a ModuleId that is not a DraroVioId
            // gives Node alone.
            if ((((IModuleNode)module).ModuleId as DraroVioId).IsNull())
            {
                return FileCompatibility.Node;
            }

            return FileCompatibility.Node | FileCompatibility.Module;
        }

        private Response<INode> InitDsiNode(DnoReader reader, LORLEVEX.Model.DSI.Node.IDsiNode node)
        {
            // initialize ports
            var dict = DriveToolsDatabaseHelper.InitializeDsiPortsFromReader(reader);
            if (!dict.Result.IsSuccess())
            {
                return new Response<INode>(dict);
            }

            // create databases
            var islandPorts = dict.Data;
            DriveToolsDatabaseHelper.CreateDsiDatabases(reader, islandPorts);

            // update port management
            var ts = DateTime.UtcNow;
            // Port 5 becomes the primary port when the island has it; otherwise port 0 is used,
            // and no secondary port is set.
            byte primaryPort = 0;
            byte? secondaryPort = null;
            if (islandPorts.ContainsKey((byte)5))
            {
                primaryPort = 5;
            }

            var arrangement = new LORLEVEX.Model.StdDrive.Node.FullPortArrangement(islandPorts, primaryPort, secondaryPort);
            // The arrangement is set in its own update set, which is disposed before node.Ports is
            // read, so ports are arranged first and live data is applied second.
            using (var us = new UpdatedDataSet(node))
            {
                node.PortManagement.SetData(arrangement, ts, us);
            }

            // update each node port with live data
            using (var us = new UpdatedDataSet(node))
            {
                // Each port is parsed again from the reader by its key; the first port that fails
                // stops the import and its error is returned.
                foreach (var port in node.Ports)
                {
                    var pObj = reader.ParseDnoPort(port.Key);
                    if (!pObj.Result.IsSuccess())
                    {
                        return new Response<INode>(pObj.Result);
                    }

                    DdbLiveDsiAdapter.UpdateLiveFromDdb(port.Value, pObj.Data, us);
                }
            }

            // The node is returned with the same timestamp used for the arrangement.
            return new Response<INode>(node, ts);
        }

        private Response<INode> InitDpiNode(DnoReader reader, LORLEVEX.Model.DPI.Node.IDpiNode node)
        {
            // initialize ports
            var dict = DriveToolsDatabaseHelper.InitializeDpiPortsFromReader(reader);
            if (!dict.Result.IsSuccess())
            {
                return new Response<INode>(dict);
            }

            // create databases
            var ports = dict.Data;
            DriveToolsDatabaseHelper.CreateDpiDatabases(reader, ports);

            // update port management
            byte primaryPort = 0;
            // The DPI arrangement uses port 0 as primary and no secondary, wrapped in a Datum with
            // an empty string and the current UTC time.
            Datum<DPI.Node.DpiExactArrangement> portInfo = new Datum<DPI.Node.DpiExactArrangement>(
                new DPI.Node.DpiExactArrangement(ports, primaryPort, null),
                string.Empty,
                DateTime.UtcNow);
            // Unlike the DSI path, SetData here also takes a TaskToken, created and disposed
            // around the call.
            using (var us = new UpdatedDataSet(node))
            using (var token = new LORLEVEX.Utilities.TaskToken())
            {
                node.PortManagement.SetData(portInfo, token, us);
            }

            // update each node port with live data
            using (var us = new UpdatedDataSet(node))
            {
                // A port may carry a real and a virtual module; both are fed from the same parsed
                // port data, with false passed for Real and true for Virtual.
                foreach (var port in node.Ports.Values)
                {
                    var pObj = reader.ParseDnoPort(port.Number);
                    if (!pObj.Result.IsSuccess())
                    {
                        return new Response<INode>(pObj.Result);
                    }

                    if (port.Real.IsNotNull())
                    {
                        DdbLiveDpiAdapter.UpdateLiveFromDdb(port.Real, pObj.Data, false, us);
                    }

                    if (port.Virtual.IsNotNull())
                    {
                        DdbLiveDpiAdapter.UpdateLiveFromDdb(port.Virtual, pObj.Data, true, us);
                    }
                }
            }

            return new Response<INode>(node, DateTime.UtcNow);
        }
        #endregion
    }
}

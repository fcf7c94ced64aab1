/*
 * Builds drive databases from DDB files. CreateDatabaseFromFile opens a DdbReader, parses the row
 * of the corrected port and asks the object catalog for the node matching that row's ID. Depending
 * on whether the node is a DPI or a DSI node, it then initializes that family's ports from the
 * reader and creates their databases. Any other node type, a failed step or an exception ends in a
 * failed Result. UpdateDatabases repeats this for each port of an arrangement, using the first
 * database path that exists on disk.
 */
using System;
using System.IO;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Connections.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// This class imports *.ddb files to Udc tree.
    /// </summary>
    public class DdbDatabaseCreator
    {
        #region Properties

        /// <summary>
        /// Gets .ddb FileExtension.
        /// </summary>
        public static string FileExtension { get { return ".ddb"; } }

        /// <summary>
        /// Gets FileExtensionDescription for this file type.
        /// </summary>
        public static string FileExtensionDescription { get { return Resources.DriveToolsDDBFilesddb; } }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public FileCompatibility CanImportTo(Module module)
        {
            // A null module gets Node alone, never Module.
            if (module.IsNull())
            {
                return FileCompatibility.Node;
            }

            return IsCompatibleModule(module);
        }

        /// <summary>
        /// Creates a database from the file at the given file path
        /// </summary>
        /// <param name="filePath">Path to .ddb file.</param>
        /// <param name="nodeInitialized">Delegate to deposit nodeInitialized.</param>
        /// <returns>A result.</returns>
        public Result CreateDatabaseFromFile(string filePath, Action<LORLEVEX.Model.Core.INode> nodeInitialized)
        {
            try
            {
                // parse the DDB.
                using (var reader = new DdbReader())
                {
                    var rdrResult = reader.Open(filePath);
                    if (!rdrResult.IsSuccess())
                    {
                        return rdrResult;
                    }

                    // most devices only support overlapped database files (device and PnP params),
                    // so correct the given port number
                    byte port = reader.GetCorrectedPort(0);

                    // parse port row header in file
                    var portRow = reader.ParsePort(port);
                    // A failure parsing the port row is returned as is, before any node is
                    // created.
                    if (!portRow.Result.IsSuccess())
                    {
                        return portRow.Result;
                    }

                    // make module
                    Response<INode> mod = LORLEVEX.Utilities.ObjectCatalog.Default.GetNode(portRow.Data.ID, nodeInitialized);
                    // The node's type, chosen by the catalog from the port row ID, decides which
                    // of the two branches below runs.
                    if (!mod.Result.IsSuccess())
                    {
                        return mod.Result;
                    }

                    var dpiNode = mod.Data as LORLEVEX.Model.DPI.Node.IDpiNode;
                    if (dpiNode != null)
                    {
                        // Databases are created only after port initialization succeeds, and its
                        // port dictionary feeds CreateDpiDatabases.
                        var initResult = DriveToolsDatabaseHelper.InitializeDpiPortsFromReader(reader);
                        if (!initResult.Result.IsSuccess())
                        {
                            return initResult.Result;
                        }

                        DriveToolsDatabaseHelper.CreateDpiDatabases(reader, initResult.Data);
                    }
                    else
                    {
                        var dsiNode = mod.Data as LORLEVEX.Model.DSI.Node.IDsiNode;
                        if (dsiNode != null)
                        {
                            var initResult = DriveToolsDatabaseHelper.InitializeDsiPortsFromReader(reader);
                            if (!initResult.Result.IsSuccess())
                            {
                                return initResult.Result;
                            }

                            DriveToolsDatabaseHelper.CreateDsiDatabases(reader, initResult.Data);
                        }
                        else
                        {
                            return new Result(
                                "main ID isn't DSI or DPI", Resources.InvalidId_Header, Resources.InvalidId_Message);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the reader or from database creation are returned as a Result;
                // the using block still disposes the reader.
                return e.GetAsResult();
            }

            return Result.GetSuccessResult();
        }

        private FileCompatibility IsCompatibleModule(Module module)
        {
            // A module whose id is not a DraroVioId can still take the file, but only with a
            // warning.
            if ((module.ModuleId as DraroVioId).IsNull())
            {
                return FileCompatibility.Node;
            }

            return FileCompatibility.Node | FileCompatibility.Module;
        }

        /// <summary>
        /// Guard checks reject a null arrangement or PrimaryPort before any work, and one creator
        /// instance serves all ports.
        /// </summary>
        public static void UpdateDatabases(Model.StdDrive.Node.FullPortArrangement arrangement, StdDriveLanguage language)
        {
            Guard.ArgumentNotNull(arrangement, "arrangement");
            Guard.ArgumentNotNull(arrangement.PrimaryPort, "PrimaryPort");
            var creator = new DdbDatabaseCreator();
            foreach (DraroVioId id in arrangement.Ports.Values)
            {
                DraroVioId fixedUpId = id;
                // A DPI id accepted by IsRhinoPeripheral is combined with the primary port's id
                // into a DpiSiId, so the path lookup uses the combined id; the primary port's id
                // must itself be a DpiId for the cast to succeed.
                if (fixedUpId is DpiId && DriveToolsDatabaseHelper.IsRhinoPeripheral(fixedUpId))
                {
                    fixedUpId = new DpiSiId((DpiId)fixedUpId, (DpiId)arrangement.Ports[arrangement.PrimaryPort.Value]);
                }
                foreach (string path in DriveToolsDatabaseHelper.GetDatabasePaths(fixedUpId, language))
                {
                    if (System.IO.File.Exists(path))
                    {
                        // Only the first existing path for each port is used, and the empty
                        // callback passes nothing back to the caller.
                        creator.CreateDatabaseFromFile(path, n => { });
                        break;
                    }
                }
            }
        }

        #endregion
    }
}

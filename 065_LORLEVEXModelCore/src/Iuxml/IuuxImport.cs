/*
 * Reads a .iuux package back into a model node. Import copies the file into memory and passes it
 * to LoadFromMemStream, which opens the package read-only and updates databases from it. It then
 * reads the header to create an empty node for the stored module id, and reads the header again
 * with the adapter for that node's data type. Finally it populates modules and applies the record
 * to the node. Exceptions and node-creation failures come back inside the Response.
 */
using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.IO;

using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.Iuxml
{
    public class IuuxImport : Model.Core.IFileImport
    {
        /// <summary>
        /// Standard file extension for Iuxml files
        /// </summary>
        public const string NativeFileExtension = ".iuux";

        #region IFileImport Members

        public string FileExtension
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return "*.iuux"; }
        }

        public string FileExtensionDescription
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return Resources.AllNativeFiles; }
        }

        /// <summary>
        /// A null module allows node import only; any other module also allows module import.
        /// </summary>
        public FileCompatibility CanImportTo(IModule module)
        {
            if (module.IsNull())
            {
                return FileCompatibility.Node;
            }

            return FileCompatibility.Node | FileCompatibility.Module;
        }

        /// <summary>
        /// The file is read fully into memory and closed before parsing, so it is not held open
        /// while the package is processed.
        /// </summary>
        public Response<INode> Import(string file, Action<INode> nodeInitialized)
        {
            try
            {
                using (Stream stream = new ChunkedMemoryStream())
                {
                    using (Stream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        fileStream.CopyTo(stream);
                    }

                    // Rewound because CopyTo left the memory stream at its end.
                    stream.Position = 0;

                    return LoadFromMemStream(stream, nodeInitialized);
                }
            }
            catch (Exception e)
            {
                return new Response<INode>(e);
            }
        }

        /// <summary>
        /// Returns Node for any module, the same answer as IuuxExport.CanExport.
        /// </summary>
        public FileCompatibility CanExport(IModule module)
        {
            return FileCompatibility.Node;
        }

        public Response<INode> LoadFromMemStream(Stream stream, Action<INode> nodeInitialized)
        {
            try
            {
                // The package is opened read-only over the caller's stream and is not registered
                // as a shared package.
                var packageManager = PackageManager2.GetPackageForReading(stream);
                var nodeStore = new NodeStore(packageManager);

                // update database if necessary
                DatabasesV2.UpdateAllDbFromPackage(nodeStore);

                // Captured before the node is created and passed to both SetData and the returned
                // Response as the load time.
                DateTime startTime = DateTime.UtcNow;

                // there is a required up-link to load the types of devices contained
                // so get an empty node first
                UdcStoreHeader header;
                UdcHeaderStoreNodeCore nodeHeader;
                // This first read, without an adapter, is only used for the header's ModuleId.
                nodeStore.GetHeaderFile(out header, out nodeHeader);

                // nodeInitialized goes to the catalog together with the module id; on failure the
                // result log is annotated and that failed Response is returned as is.
                var nodeResult = ObjectCatalog.Default.GetNode(header.ModuleId, nodeInitialized);
                if (!nodeResult.Result.IsSuccess())
                {
                    nodeResult.Result.AppendLog("could not create offline node");
                    return nodeResult;
                }

                var node = nodeResult.Data;

                // now load the actual module and device data
                var iuxmlAdapter = IuxmlAdapters.IuuxNodeAdapters[node.DataGuid];
                // The second read uses the adapter chosen by the new node's DataGuid to build the
                // full node record; header and nodeHeader are overwritten.
                var nodeRecord = nodeStore.GetHeaderFile(iuxmlAdapter, out header, out nodeHeader);

                // populate the newly created modules
                nodeStore.PopulateModules(nodeRecord);
                // SetData runs inside a using block on an UpdatedDataSet for this node, which is
                // disposed as soon as SetData returns.
                using (Model.Core.UpdatedDataSet updatedSet = new UpdatedDataSet(node))
                {
                    iuxmlAdapter.SetData(node, nodeRecord, SetLiveDataOptions.None, startTime, updatedSet);
                }

                return new Response<INode>(node, startTime);
            }
            catch (Exception e)
            {
                return new Response<INode>(e);
            }
        }

        #endregion IFileImport Members
    }
}

/*
 * Imports a .pf5 file into a DSI node. Import reads the file with Pf5Reader and builds a port
 * arrangement with the drive on port 0 and any peripheral on port 2. It then fetches the node for
 * the drive's ID from ObjectCatalog.Default, gives it that arrangement, and pushes each module's
 * parameters and custom groups into the node's ports through UsbAppLiveAdapter. A failed open or
 * node lookup is returned as the Result before any data is applied.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DSI._520UsbApp
{
    /// <summary>
    /// Class to support importing a 520 USB app file
    /// </summary>
    class ImportPf5 : IFileImport
    {
        public string FileExtension
        {
            get
            {
                return ".pf5";
            }
        }

        public string FileExtensionDescription
        {
            get
            {
                return LORLEVEX.Model.DSI.Properties.Resources.Export_Pf5_File_Ext_Desc;
            }
        }

        public LORLEVEX.Model.Core.FileCompatibility CanImportTo(IModule module)
        {
            // With no target module there is nothing to check, so the file is reported as
            // importable at node level.
            if (module.IsNull())
            {
                return FileCompatibility.Node;
            }
            return IsCompatibleModule(module);
        }

        private FileCompatibility IsCompatibleModule(IModule module)
        {
            // A module whose ID is not a DraroVioId casts to null and is rejected below. So is any
            // module whose node is not a DSI node or does not report IsPf52x.
            DraroVioId driveID = module.ModuleId as DraroVioId;
            bool isDsiNode = module.Node is LORLEVEX.Model.DSI.Node.IDsiNode;
            bool isPf52x = false;
            if (isDsiNode)
            {
                isPf52x = ((LORLEVEX.Model.DSI.Node.IDsiNode)module.Node).IsPf52x;
            }
            if(!isDsiNode)
            {
                return FileCompatibility.Incompatible;
            }
            if(driveID.IsNull() || !isPf52x)
            {
                return FileCompatibility.Incompatible;
            }
            return FileCompatibility.Node;
        }

        public Response<INode> Import(string filePath, Action<INode> nodeInitialized)
        {
            Pf5Reader reader = new Pf5Reader();
            Result openResult = reader.Open(filePath);
            if(!openResult.IsSuccess())
            {
                return new Response<INode>(openResult);
            }
            // The arrangement is built first because InitializeNode writes it into the node before
            // any live data is applied to its ports.
            FullPortArrangement portArrangement = InitializePortArrangement(reader.FileData);
            Response<INode> nodeResult = InitializeNode(portArrangement, reader.FileData, nodeInitialized);
            if (!nodeResult.Result.IsSuccess())
            {
                return new Response<INode>(nodeResult.Result);
            }
            IDsiNode node = (IDsiNode)nodeResult.Data;
            SetConfigurationData(reader.FileData, portArrangement, node);
            return new Response<INode>(node, DateTime.UtcNow);
        }

        private void SetConfigurationData(UsbAppFileData fileData, FullPortArrangement portArrangement, IDsiNode node)
        {
            //Portarrangement data
            using (UpdatedDataSet updater = new UpdatedDataSet(node))
            {
                // The port arrangement is set in its own update scope, which closes before the
                // scope that applies live data opens.
                node.PortManagement.SetData(portArrangement, DateTime.UtcNow,updater);
            }
            using (UpdatedDataSet updater = new UpdatedDataSet(node))
            {
                //Update each module's live data
                UsbAppLiveAdapter.UpdateLiveFromUsbApp(node.Ports[0], fileData.Drive,updater);
                // The drive always goes to port 0. The peripheral's values go to port 2, the key
                // InitializePortArrangement gives it, and only when the node has more than one
                // port.
                if (node.Ports.Count > 1)
                {
                    UsbAppLiveAdapter.UpdateLiveFromUsbApp(node.Ports[2], fileData.Peripheral,updater);
                }
            }
        }

        private Response<INode> InitializeNode(FullPortArrangement portArrangement, UsbAppFileData fileData, Action<INode> nodeInitialized)
        {
            DraroVioId id = fileData.Drive.ID;
            // The drive's DsiId is the catalog key, and nodeInitialized is passed through to the
            // catalog unchanged.
            Response<INode> nodeInitResult = ObjectCatalog.Default.GetNode(id, nodeInitialized);
            if (!nodeInitResult.Result.IsSuccess())
            {
                return new Response<INode>(nodeInitResult.Result);
            }
            //Initialize the port data
            using (UpdatedDataSet updater = new UpdatedDataSet(nodeInitResult.Data))
            {
                ((IDsiNode)nodeInitResult.Data).PortManagement.SetData(portArrangement, DateTime.UtcNow, updater);
            }
            return nodeInitResult;
        }

        /// <summary>
        /// Initializes the file data to a port arrangement
        /// </summary>
        /// <param name="fileData">The data from the file</param>
        /// <returns>The parsed full port arrangement</returns>
        private FullPortArrangement InitializePortArrangement(UsbAppFileData fileData)
        {
            SortedList<Byte, DraroVioId> list = new SortedList<byte, DraroVioId>();
            // Example: a file with a drive and a peripheral gives {0: drive ID, 2: peripheral ID},
            // and a drive-only file gives just {0: drive ID}. The keys differ, so Add never meets
            // a duplicate.
            list.Add(0, fileData.Drive.ID);
            if (fileData.Peripheral.IsNotNull())
            {
                list.Add(UsbAppFileData.PeripheralPort, fileData.Peripheral.ID);
            }
            return new FullPortArrangement(list, 0, null);
        }
    }
}

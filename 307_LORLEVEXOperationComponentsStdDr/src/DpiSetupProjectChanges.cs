/*
 * Workflow step that refreshes an online DPI node from the device and then copies its
 * configuration into the configured node. It needs an OnlineWorkflowConfiguration; when there is
 * no online node it only completes its progress. For each online port it reads the device info
 * record, plus router, rating table and dynamic peripheral records where the default module
 * supports them, each on an equal share of the port's progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.DynamicPeripheral;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Router;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DpiSetupProjectChanges : Workflow
    {
        public override uint GetProgressRatio()
        {
            // Fixed progress weight for this workflow.
            return 100;
        }

        public override void Run(TaskToken token)
        {
            OnlineWorkflowConfiguration myOnlineConfiguration = WorkflowConfiguration as OnlineWorkflowConfiguration;
            // Any other kind of configuration ends the task through the token with an error
            // result.
            if (myOnlineConfiguration.IsNull()) { token.ThrowIfEnding(new Result("Use this subroutine if you are using a Online Workflow Configuration.", 52, "C:\\Agent2\\_work\\6\\s\\UDC_Devices_Common\\Source\\OperationComponents\\LORLEVEX.OperationComponents.StdDrive\\Helpers\\DPI\\DpiSetupProjectChanges.cs", "Run"));}
            if (myOnlineConfiguration.OnlineNode is null)
            {
                token.Progress.Report(1.0);
                return;
            }
            IDpiNode configuredNode = (IDpiNode)myOnlineConfiguration.ConfiguredNode;
            IDpiNode onlineNode = (IDpiNode)myOnlineConfiguration.OnlineNode;
            // One token per port; Zip pairs ports and tokens in the same order.
            List<TaskToken> portTokenList = token.Split(onlineNode.Ports.Values.Count());
            foreach (var portPair in onlineNode.Ports.Values.Zip(portTokenList))
            {
                IDpiPort currentPort = portPair.Item1;
                List<Guid> recordsToDownload = new List<Guid>();
                // The device info record is always read; the other three records depend on module
                // support.
                recordsToDownload.Add(typeof(IStdDriveDeviceInfoClass).GUID);
                if (currentPort.DefaultModule.TryGetRouter(out IDpiRouterClass router) && router.IsSupported)
                {
                    recordsToDownload.Add(router.DataGuid);
                }
                if (currentPort.DefaultModule.RatingTable.IsSupported)
                {
                    recordsToDownload.Add(typeof(IDpiRatingTableClass).GUID);
                }
                if (currentPort.DefaultModule.DynamicPeripheral.IsSupported)
                {
                    recordsToDownload.Add(typeof(IDpiDynamicPeripheralClass).GUID);
                }
                // Example: a port with a supported router and rating table reads three records,
                // each on one third of the port's token.
                List<TaskToken> recordsTokens = portPair.Item2.Split(recordsToDownload.Count);
                foreach (var recordPair in recordsToDownload.Zip(recordsTokens))
                {
                    ((IStdDriveUploadPort)currentPort.DefaultModule.DeviceInfo.UploadPort).Read(recordPair.Item2, recordPair.Item1, RecordTypes.AllConfig);
                }
            }
            // Runs only after every port has been read, so the configured node receives the fresh
            // device configuration.
            onlineNode.PushToNode(configuredNode, RecordTypes.AllConfig);
        }
    }
}

/*
 * Compares a configured DPI node with an actual one port by port and turns each differing record
 * into a difference selection grouped under a per-port difference. Initialize has to run first,
 * because GetMismatchPortDifferences reads the stored workflow configuration to stamp header text
 * on the selections. AddMismatchDifferences walks the ports, GetMismatchDifferences handles each
 * port's Real and Virtual parts separately, and MismatchHelper turns the configured-versus-actual
 * record triples into DpiBaseDifferenceSelection objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Router;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// This class will be translating node data into device MismathUiControls in one place
    /// </summary>
    public class DpiActiveConfiguredValues : IActiveConfiguredValues
    {
        /// <summary>
        /// Backing field for the subroutine configuration settings.
        /// </summary>
        private IWorkflowConfiguration m_workflowConfiguration;

        /// <inheritdoc />
        public InitResult InitializeResult { get; private set; } = InitResult.GetUnstartedResult();

        /// <inheritdoc />
        public void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            m_workflowConfiguration = workflowConfiguration;
            // InitializeResult moves from the unstarted result to a success result; this method
            // has no failure path.
            InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        /// <inheritdoc />
        public List<IPortDifference> GetMismatchPortDifferences(TaskToken token, INode configuredDataNode, INode actualDataNode = null)
        {
            var differenceList = new List<IPortDifference>();
            // Only ports with at least one differing record come back from AddMismatchDifferences,
            // so this list can be empty.
            differenceList.AddRange(AddMismatchDifferences(token, configuredDataNode, actualDataNode));

            // The header text is read once and applied to every selection of every non-null port
            // difference.
            string compareOptionsText = this.m_workflowConfiguration.WorkflowInfo.GetCompareTargetHeaderText();

            differenceList.Where(x => x != null).ForEach(x => x.DifferenceSelections.ForEach(y => y.SetCompareTargetHeaderText(compareOptionsText)));

            // Sort the mismatched port list by port number
            return differenceList.OrderBy(x => x.Port).ToList();
        }

        /// <summary>
        /// Finds mismatched ports between the configured and actual node and adds them to the mismatched diffrences list.
        /// </summary>
        /// <param name="token">TaskToken for async read/write calls.</param>
        /// <param name="configuredDataNode">The configured data node.</param>
        /// <param name="actualDataNode">The actual data node.</param>
        private List<IPortDifference> AddMismatchDifferences(TaskToken token, INode configuredDataNode, INode actualDataNode = null)
        {
            var mismatchList = new List<IPortDifference>();
            var dataNode = (IDpiNode)configuredDataNode;
            // With no actual node, the configured node is compared with itself.
            IDpiNode otherDataNode = actualDataNode.IsNotNull() ? (IDpiNode)actualDataNode : dataNode;

            // split the token into smaller chunks for each of the node's ports
            foreach (var portTokenTuple in token.Split(dataNode.Ports.Count).Zip(dataNode.Ports))
            {
                // skip over if other port doesn't exist or if they aren't the same module
                if (!otherDataNode.Ports.ContainsKey(portTokenTuple.Item2.Key) || otherDataNode.AreModulesCompatible(dataNode.Ports[portTokenTuple.Item2.Key].DefaultModule, otherDataNode.Ports[portTokenTuple.Item2.Key].DefaultModule) == false)
                {
                    // A port missing on the other node, or whose default modules the other node
                    // reports as incompatible, adds no difference at all.
                    continue;
                }

                var configChannelPort = dataNode.Ports[portTokenTuple.Item2.Key];
                var actualChannelPort = otherDataNode.Ports[portTokenTuple.Item2.Key];
                // Each port uses its own slice of the token from the Split above.
                var differenceCompareList = this.GetMismatchDifferences(portTokenTuple.Item1, configChannelPort, actualChannelPort);

                // A port whose records all match adds no PortDifference. If ports 3 and 1 differ,
                // the caller's OrderBy returns them as 1 then 3.
                if (differenceCompareList.Count <= 0)
                {
                    continue;
                }

                // property for retrieving the text to use when generating the ParamCompareOption's Text
                var configuredDeviceInfoData = configChannelPort.DefaultModule.DeviceInfo;

                // create the port difference
                mismatchList.Add(new PortDifference(((IStdDriveDeviceInfoClass)configuredDeviceInfoData).FamilyText, configChannelPort.Number, differenceCompareList));
            }

            return mismatchList;
        }

        private List<IDifferenceSelection> GetMismatchDifferences(TaskToken token, IDpiPort configuredDataPort, IDpiPort actualDataPort)
        {
            var differenceList = new List<IDifferenceSelection>();

            // Real and Virtual are compared separately, so one port can add selections from both.
            // The lambda decides which DpiCompareInfo slot carries the records: Real goes in the
            // second argument, Virtual in the third.
            if (configuredDataPort.Real.IsNotNull())
            {
                var onlineMismatches = ModelExtensions.GetConfigActualDifferences(token, configuredDataPort.Real, actualDataPort.Real);
                MismatchHelper(differenceList, configuredDataPort, onlineMismatches, (p, r) => new DpiCompareInfo(p, r, null));
            }

            if (configuredDataPort.Virtual.IsNotNull())
            {
                var onlineMismatches = ModelExtensions.GetConfigActualDifferences(token, configuredDataPort.Virtual, actualDataPort.Virtual);
                MismatchHelper(differenceList, configuredDataPort, onlineMismatches, (p, r) => new DpiCompareInfo(p, null, r));
            }

            return differenceList;
        }

        private static void MismatchHelper(List<IDifferenceSelection> differenceListToUpdate, IDpiPort configuredDataPort, IEnumerable<Tuple<Guid, RecordInfo, RecordInfo>> onlineMismatches, Func<IDpiPort, ModuleRecordInfo, DpiCompareInfo> createCompareInfo)
        {
            // Two parallel record sets keyed by the same Guid: Item2 of each triple is the
            // configured record and Item3 the actual one.
            var configuredRecordDictionary = new ModuleRecordInfo();
            var actualRecordDictionary = new ModuleRecordInfo();

            foreach (var item in onlineMismatches)
            {
                configuredRecordDictionary.ModuleDataRecords.Add(item.Item1, item.Item2);
                actualRecordDictionary.ModuleDataRecords.Add(item.Item1, item.Item3);
            }

            // add the differences for these record infos
            OperationsCatalog.GetDifferencesViewModels(ObjectCatalog.Default, configuredDataPort.DefaultModule.ModuleId).Result.ThrowIfNotSuccess();
            // Both compare infos use the configured port and differ only in which record set they
            // carry.
            var compareInfo = createCompareInfo(configuredDataPort, configuredRecordDictionary);
            var compareInfoActual = createCompareInfo(configuredDataPort, actualRecordDictionary);

            // Iterates a copy of the configured records, giving one selection per Guid.
            foreach (var desiredRecord in new Dictionary<Guid, RecordInfo>(configuredRecordDictionary.ModuleDataRecords))
            {
                var difference = new DpiBaseDifferenceSelection(desiredRecord.Key, DeviceSources.Device, DeviceSources.Device);

                if (desiredRecord.Value is RouterLiveData routerLiveData)
                {
                    // A configured address whose FullAddress is 0 sets the flag to true. A null
                    // address gives null == 0, which is false, so the flag stays false.
                    difference.ConfigIpAddressEmpty = routerLiveData.ConfigIpAddress?.FullAddress == 0;
                }

                // Each selection receives both the configured and the actual compare info.
                difference.InitializeConfiguredActualMismatch(compareInfo, compareInfoActual);

                differenceListToUpdate.Add(difference);
            }
        }
    }
}

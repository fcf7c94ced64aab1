using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Router;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
	/// <summary> An OC to get actual and configured device value
	/// </summary>
	public class DsiActiveConfiguredValues : IActiveConfiguredValues
	{
		/// <summary> The workflow configuration.
		/// </summary>
		private IWorkflowConfiguration m_workflowConfiguration;

		/// <summary> Get the initialization status of the OC.
		/// </summary>
		public InitResult InitializeResult { get; private set; } =
			InitResult.GetUnstartedResult();

		/// <summary> Initializes OC configurations.
		/// </summary>
		/// <param name="workflowConfiguration">The workflow configuration.</param>
		public void Initialize(IWorkflowConfiguration workflowConfiguration)
		{
			m_workflowConfiguration = workflowConfiguration;
			this.InitializeResult = new InitResult(Result.GetSuccessResult());
		}

		/// <summary> Gets the mismatch port differences between config and actual node.
		/// </summary>
		/// <param name="token">The task token.</param>
		/// <param name="configuredDataNode">The configured data node.</param>
		/// <param name="actualDataNode">The actual data node.</param>
		/// <returns>The port differences ordered by port.</returns>
		public List<IPortDifference> GetMismatchPortDifferences(TaskToken token, INode configuredDataNode,
			INode actualDataNode = null)
		{
			List<IPortDifference> portDifferences = new List<IPortDifference>();
			portDifferences.AddRange(AddMismatchDifferences(token, configuredDataNode, actualDataNode));
			string compareOptionsText = m_workflowConfiguration.WorkflowInfo.GetCompareTargetHeaderText();
			// The header text is stamped on every selection so the views show which targets were
			// compared.
			portDifferences.Where(x => x is object).ForEach((x) =>
			{
				x.DifferenceSelections.ForEach((y) => { y.SetCompareTargetHeaderText(compareOptionsText); });
			});
			// Results are sorted by port number, independent of the node's port order.
			return portDifferences.OrderBy(x => x.Port).ToList();
		}

		/// <summary> Add missing port differences using the device model port numbers
		/// </summary>
		/// <param name="token">The task token.</param>
		/// <param name="configuredDataNode">The configured data node.</param>
		/// <param name="actualDataNode">The actual data node.</param>
		/// <returns>The port differences.</returns>
		private List<IPortDifference> AddMismatchDifferences(TaskToken token, INode configuredDataNode,
			INode actualDataNode = null)
		{
			var portDifferences = new List<IPortDifference>();

			IDsiNode configNode = (IDsiNode)configuredDataNode;
			// With no actual node the configured node is compared with itself.
			IDsiNode actualNode = actualDataNode.IsNotNull() ? (IDsiNode)actualDataNode : configNode;

			foreach (var port in configNode.Ports)
			{
				// Ports missing from the actual node, or holding an incompatible module, are
				// skipped rather than reported.
				if (actualNode.Ports.ContainsKey(port.Key) &&
				actualNode.AreModulesCompatible(configNode.Ports[port.Key], actualNode.Ports[port.Key]))
				{
					var configDataPort = configNode.Ports[port.Key];
					var actualDataPort = actualNode.Ports[port.Key];

					List<IDifferenceSelection> differenceSelections = GetMismatchDifferences(token,
																   configDataPort, actualDataPort);

					// Ports with no differences are left out, so an empty list means every
					// compared port matched.
					if (differenceSelections.Count > 0)
					{
						var coreInfo = configDataPort.DeviceInfo;
						portDifferences.Add(new PortDifference(coreInfo.FamilyText,
									  configDataPort.PortNumber,
									  differenceSelections));
					}
				}
			}

			return portDifferences;
		}

		/// <summary> Get port mismatch differences for programmer (DSI) online comparison
		/// </summary>
		/// <param name="token">The task token of the main thread.</param>
		/// <param name="configuredDataPort">Configured version of the port to compare.</param>
		/// <param name="actualDataPort">Actual version of the port to compare.</param>
		/// <returns>A list of differences.</returns>
		private List<IDifferenceSelection> GetMismatchDifferences(TaskToken token, IDsiModule configuredDataPort, IDsiModule actualDataPort)
		{

			List<IDifferenceSelection> selections = new List<IDifferenceSelection>();

			var configActualDifferences = ModelExtensions.GetConfigActualDifferences(token, configuredDataPort, actualDataPort);

			ModuleRecordInfo configuredRecords = new ModuleRecordInfo();
			ModuleRecordInfo actualRecords = new ModuleRecordInfo();

			foreach (var convertedDifference in configActualDifferences)
			{
				// Both record sets share one key per difference; a repeated key in the differences
				// makes Add throw.
				configuredRecords.ModuleDataRecords.Add(convertedDifference.Item1, convertedDifference.Item2);
				actualRecords.ModuleDataRecords.Add(convertedDifference.Item1, convertedDifference.Item3);
			}

			// The copy allows iteration independent of the record set passed to InitializeCompare
			// below.
			Dictionary<Guid, RecordInfo> dataDictionary = new Dictionary<Guid, RecordInfo>(configuredRecords.ModuleDataRecords);

			foreach (var originalRecord in dataDictionary)
			{
				IDsiDifferenceViewModel baseRecord = new DsiBaseDifferenceSelection(originalRecord.Key,
									 DeviceSources.Project, DeviceSources.Device);

				// A record is kept only when InitializeCompare accepts it.
				if (baseRecord.InitializeCompare(actualRecords,
												configuredRecords,
												actualDataPort,
												configuredDataPort))
				{
					if (originalRecord.Value is RouterLiveData routerRecord)
					{
						// A missing configured address counts as not empty, since the null
						// comparison with 0 gives false.
						baseRecord.ConfigIpAddressEmpty = routerRecord.ConfigIpAddress?.FullAddress == 0;
					}

					selections.Add(baseRecord);
				}
			}

			return selections;
		}
	}
}

/*
 * Commits an edited drive configuration and, when the device is online, downloads only the
 * configuration that differs from the project. Run first finds ports whose configured and online
 * values differ, since those need a power cycle, and asks the user to confirm. It then builds a
 * record set holding only the configured values that differ from the project.
 * GetIncompatibleRecords marks module records that cannot go through the normal download, and
 * DownloadChangesToDevice writes the rest. The node it returns is pushed back into the project
 * node unless the base node is a TempNode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;

namespace LORLEVEX.OperationComponents.StdDrive
	{
	public class DpiCommitProjectChanges : Workflow
		{
		public override uint GetProgressRatio()
			{
			return 100;
			}

		public override void Run(TaskToken token)
			{
			OnlineWorkflowConfiguration configuration = WorkflowConfiguration as OnlineWorkflowConfiguration;
			if (configuration.IsNull())
				{
				// Without an online configuration the workflow stops here, because every later
				// step reads OnlineNode or ConfiguredNode from this cast.
				token.ThrowIfEnding(new Result("Use this subroutine if you are using a Online Workflow Configuration."));
				}

			// The pause wraps every device access below. When there is no online node, using on
			// null is allowed and nothing is paused.
			using (configuration.OnlineNode.IsNotNull() ? TranslatorConnection.GetConnectionPause(configuration.OnlineNode.Connection) : null)
				{
				// The result is a lazy LINQ query, so each Any() call below evaluates it again.
				IEnumerable<IPortDifference> portsRequiringReset = IsPowerCycleNeededToMakeActive(token.GetZeroChild(), configuration);

				if (portsRequiringReset.Any() )
					{
					ImageStringMessage message = new ImageStringMessage(Resources.PowerCycle_Header, Resources.PowerCycle_Message, MessageInputButtonData.GetOkCancel());
					// Cancels only when the prompt was shown and answered with something other
					// than OK. If RequestInput returns false, the commit goes on.
					if (token.UserInput.RequestInput(message) && message.Response != MessageInputButtons.OK)
						{
						token.ThrowCancel();
						}
					}

				// A TempNode has no project of its own, so the online node serves as the baseline
				// for the comparison and the final push is skipped.
				INode projectNode = WorkflowConfiguration.BaseNode is TempNode ? configuration.OnlineNode : WorkflowConfiguration.BaseNode;
				NodeRecordInfo recordToDownload = GetRecordsToDownload(projectNode, WorkflowConfiguration.ConfiguredNode);

				INode rootDevice = WorkflowConfiguration.ConfiguredNode;
				if (configuration.OnlineNode.IsNotNull())
					{
					IEnumerable<ModuleRecordInfo> incompatibleRecords = GetIncompatibleRecords(projectNode as IDpiNode, WorkflowConfiguration.ConfiguredNode as IDpiNode, recordToDownload, portsRequiringReset);
					rootDevice = DownloadChangesToDevice(token, incompatibleRecords, configuration, recordToDownload, portsRequiringReset);
					}

				//If its not a temp node then push this node to disk.
				if (!(WorkflowConfiguration.BaseNode is TempNode))
					{
					// Pushes the device node that was actually used, which may be the freshly
					// created one, so the project matches what the device now holds.
					rootDevice.PushToNode(projectNode, RecordTypes.AllConfig);
					}
				}
			}

		/// <summary>
		/// Collects records for ports that are missing from the project or have incompatible
		/// default modules, plus every port that needs a reset.
		/// </summary>
		private IEnumerable<ModuleRecordInfo> GetIncompatibleRecords(IDpiNode projectNode, IDpiNode configuredNode, NodeRecordInfo recordToDownload, IEnumerable<IPortDifference> portsNeedReset)
			{
			List<ModuleRecordInfo> incompatibleRecords = new List<ModuleRecordInfo>();
			//First figure out which modules you do not have in your offline project.
			foreach (IDpiPort port in configuredNode.Ports.Values)
				{
				if(!projectNode.Ports.ContainsKey(port.Number) || !projectNode.AreModulesCompatible(port.DefaultModule, projectNode.Ports[port.Number].DefaultModule))
					{
					RemoveRecordFromPort(recordToDownload, incompatibleRecords, port);
					}
				}

			foreach(IPortDifference diff in portsNeedReset)
				{
				// The indexer assumes each differing port also exists on the configured node.
				IDpiPort port = configuredNode.Ports[diff.Port];
				RemoveRecordFromPort(recordToDownload, incompatibleRecords, port);
				}

			return incompatibleRecords;
			}

		/// <summary>
		/// Adds records to the list and does not remove anything. A dual port contributes both its
		/// real and virtual module, and any other port contributes its default module.
		/// </summary>
		private void RemoveRecordFromPort(NodeRecordInfo recordToDownload, List<ModuleRecordInfo> incompatibleRecords, IDpiPort port)
			{
			if (port.IsDual)
				{
				AddRecordToIncompatibleList(recordToDownload, incompatibleRecords, port, port.Real);
				AddRecordToIncompatibleList(recordToDownload, incompatibleRecords, port, port.Virtual);
				}
			else
				{
				AddRecordToIncompatibleList(recordToDownload, incompatibleRecords, port, port.DefaultModule);
				}
			}

		private static void AddRecordToIncompatibleList(NodeRecordInfo recordToDownload, List<ModuleRecordInfo> incompatibleRecords, IDpiPort port, IDpiModule moduleToRemove)
			{
			// Matches on the module's node path. A module with no changed record has nothing to
			// add.
			ModuleRecordInfo moduleRecord = recordToDownload.Modules.FirstOrDefault(x => x.NodePath == port.Node.GetPathToModule(moduleToRemove));
			if (moduleRecord.IsNotNull())
				{
				incompatibleRecords.Add(moduleRecord);
				}
			}

		/// <summary>
		/// Offline commits never need a reset, so they return no differences.
		/// </summary>
		private IEnumerable<IPortDifference> IsPowerCycleNeededToMakeActive(TaskToken token, OnlineWorkflowConfiguration configuration)
			{
			if (configuration.OnlineNode.IsNull())
				{
				return Enumerable.Empty<IPortDifference>();
				}

			List<IPortDifference> portDifferences = base.WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IActiveConfiguredValues>().GetMismatchPortDifferences(token, configuration.ConfiguredNode, configuration.OnlineNode);

			if (portDifferences.IsNotNull())
				{
				// Keeps only the ports where at least one selection differs between the configured
				// and online nodes.
				return portDifferences.Where(x => x.DifferenceSelections.Any(y => !y.IsEqual));
				}
			else
				{
				return Enumerable.Empty<IPortDifference>();
				}
			}

		private bool IsActualConfiguredDifferenceFound(TaskToken token, IDpiParameterItem offlineConfigurationParameter, IDpiParameterItem onlineActualParameter)
			{
			// Reads the online value with retries first, so the comparison uses current device
			// data rather than a cached value.
			onlineActualParameter.OnlineReadFull.ReadRetry(token, false);

			if (offlineConfigurationParameter.InternalValue.Data.Value != onlineActualParameter.InternalValue.Data.Value)
				{
				return true;
				}
			return false;
			}

		private NodeRecordInfo GetRecordsToDownload(INode projectNode, INode configuredNode)
			{
			INodeIuxmlAdapter adapter = IuxmlAdapters.IuuxNodeAdapters[configuredNode.DataGuid];

			NodeRecordInfo full = adapter.GetData(projectNode, RecordTypes.AllConfig, GetLiveDataOptions.None);
			NodeRecordInfo recordInfo = adapter.GetData(configuredNode, RecordTypes.AllConfig, GetLiveDataOptions.None);

			// remove any information that is identical in both.
			adapter.RemoveIdenticalInformation(recordInfo, configuredNode, full, projectNode);
			return recordInfo;
			}

		private INode DownloadChangesToDevice(TaskToken token, IEnumerable<ModuleRecordInfo> incompatibleRecords, OnlineWorkflowConfiguration workflowConfiguration, NodeRecordInfo recordInfo, IEnumerable<IPortDifference> portsRequiringReset)
			{
			IDpiNode configuredNode = WorkflowConfiguration.ConfiguredNode as IDpiNode;
			INode rootDevice = workflowConfiguration.OnlineNode;
			INodeIuxmlAdapter iuxmlAdapter = IuxmlAdapters.IuuxNodeAdapters[workflowConfiguration.OnlineNode.DataGuid];
			
			// With resets there are three subtasks: create the node, do the CIP write, then
			// download. Without resets the single subtask goes to the final download.
			List<TaskToken> tasks = token.Split(portsRequiringReset.Any() ? 3 : 1);

			IDpiNode nodeToDownload = (IDpiNode)WorkflowConfiguration.ConfiguredNode;

			if (portsRequiringReset.Any())
				{
				// Builds a separate node from the saved connection, so the reset write goes to a
				// fresh copy seeded from the online state.
				nodeToDownload = workflowConfiguration.OnlineNode.SavedConnection.Data.Value.CreateNode(tasks.First(), workflowConfiguration.OnlineNode.InitCallback) as IDpiNode;

				workflowConfiguration.OnlineNode.PushToNode(nodeToDownload, RecordTypes.AllConfig);

				using (UpdatedDataSet dataSet = new UpdatedDataSet(nodeToDownload))
					{
					configuredNode.PrimaryModule.PushToModule(nodeToDownload.PrimaryModule, RecordTypes.AllConfig, dataSet);
					}

				// Writes only the ports that need a reset. The port state is then read back before
				// later steps use this node.
				nodeToDownload.DownloadNode.SynchronousCipWrite(tasks[1], DpiDownloadOptions.None, portsRequiringReset.Select(x => x.Port));
				nodeToDownload.PortManagement.SynchronousRead();
				rootDevice = nodeToDownload;
				}

			using (UpdatedDataSet uDataSet = new UpdatedDataSet(rootDevice))
				{
				// Applies every differing record to the node in memory, including the incompatible
				// ones.
				iuxmlAdapter.SetData(rootDevice, recordInfo, SetLiveDataOptions.None, DateTime.UtcNow, uDataSet);
				}

			foreach (ModuleRecordInfo info in incompatibleRecords)
				{
				// Incompatible records are taken out after SetData, so they stay in the node but
				// are left out of the record download.
				recordInfo.Modules.Remove(info);
				}

			DataToConnectionId connectionId = new DataToConnectionId(rootDevice.DataGuid, rootDevice.Connection.PrimaryConnectionType);
			// The adapter is chosen by device data type and primary connection type.
			LORLEVEX.Model.Core.Adapters.RecordDownloadAdapters[connectionId].Download(tasks.Last(), rootDevice, recordInfo);
			return rootDevice;
			}
		}
	}

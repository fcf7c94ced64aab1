using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DPI;
using LORLEVEX.OperationComponents.StdDrive.Properties;

namespace LORLEVEX.OperationComponents.StdDrive
{
	/// <summary> An OC to validate a DPI configuration.
	/// </summary>
	public class DpiValidateConfiguration : StdDrivePortDifferences, IValidateConfiguration
	{
		/// <summary> The base node.
		/// </summary>
		private IDpiNode m_baseNode;

		/// <summary> The configured node.
		/// </summary>
		private IDpiNode m_configuredNode;

		/// <summary> Get the initialization status of the configuration.
		/// </summary>
		public InitResult InitializeResult { get; private set; } =
			InitResult.GetUnstartedResult();

		/// <summary> Initializes the configuration with the workflowConfiguration information.
		/// </summary>
		public override void Initialize(IWorkflowConfiguration workflowConfiguration)
		{
			base.Initialize(workflowConfiguration);
			// Both nodes are cast directly, so a workflow whose nodes are not DPI nodes fails here
			// with an invalid cast.
			m_baseNode = (IDpiNode)workflowConfiguration.BaseNode;
			m_configuredNode = (IDpiNode)workflowConfiguration.ConfiguredNode;
			this.InitializeResult = new InitResult(Result.GetSuccessResult());
		}

		/// <summary> Verify configuration.
		/// </summary>
		/// <param name="token">The task token.</param>
		public void VerifyConfiguration(TaskToken token)
		{
			// ThrowIfEnding raises when the revision check result is an ending one, stopping the
			// workflow before any write.
			DpiIdentityViewModel.VerifyRevisionAvailable(m_baseNode.PrimaryModule.DeviceInfo,
				m_configuredNode.PrimaryModule.DeviceInfo).ThrowIfEnding(token);
		}

		/// <summary> Send port configuration to device.
		/// </summary>
		/// <param name="differences">Differences between configured and actual data.</param>
		/// <param name="clonedNode">The cloned node.</param>
		public Result WritePortConfiguration(List<IPortDifference> differences, INode clonedNode,
			TaskToken taskToken)
		{
			Response<FullPortArrangement> response =
				CreateFullPortArrangement(differences, clonedNode as IDpiNode, taskToken);
			// A failed arrangement is returned as is, so nothing is written to the device unless
			// the whole layout was built.
			if (!response.Result.IsSuccess())
			{
				return response.Result;
			}

			return TrySetPortConfiguration(response.Data, clonedNode as IStdDriveNode);
		}

		/// <summary> Create the whole port arrangement based on the differences passed.
		/// </summary>
		/// <param name="differences">Differences between configured and actual data.</param>
		/// <param name="clonedNode">The cloned node.</param>
		/// <param name="token">The task token.</param>
		private Response<FullPortArrangement> CreateFullPortArrangement(List<IPortDifference> differences,
			IDpiNode clonedNode, TaskToken token)
		{
			var desiredArrangement = GetSelectedPorts(differences, clonedNode);
			// The host id comes from the base node's connected module; with no connected module
			// null is passed, and virtual ids are then adjusted for the host id.
			return DpiExtensions.FixVirtualIdsForHostId(GetNewPortArrangement(clonedNode, desiredArrangement, m_baseNode.ConnectedModule?.ModuleId.AsDpiId()));
		}

		/// <summary> Finds the node communication with the host, if one exists.
		/// </summary>
		/// <param name="baseNode">The base node.</param>
		/// <param name="desiredArrangement">The desired arrangement.</param>
		/// <returns>The node communication with the host.</returns>
		public override byte? FindNewConnectedComm(IStdDriveNode baseNode, Dictionary<byte, DraroVioId> desiredArrangement)
		{
			var dpiNode = (IDpiNode)baseNode;
			// Without a connected module there is no host link to keep, so null is returned.
			if (dpiNode.ConnectedModule.IsNotNull())
			{
				foreach (var item in desiredArrangement)
				{
					// The first compatible entry wins, so the dictionary's enumeration order
					// decides which port is chosen when several match.
					if (baseNode.Utility.AreIdsCompatible(dpiNode.ConnectedModule.ModuleId.AsDpiId(), item.Value))
					{
						return item.Key;
					}
				}
			}

			return null;
		}
	}
}

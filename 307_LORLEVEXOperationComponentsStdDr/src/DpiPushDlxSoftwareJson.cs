using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
	/// <summary> An OC to send the DPI software.json file to the device.
	/// </summary>
	public class DpiPushDlxSoftwareJson : IOfflineOnlyPushToOnline
	{
		/// <summary> The base node.
		/// </summary>
		private IDpiNode m_baseNode;

		/// <summary> The configured node.
		/// </summary>
		private IDpiNode m_configuredNode;

		/// <summary> Get the initialization status for the OC.
		/// </summary>
		public InitResult InitializeResult { get; private set; } =
			InitResult.GetUnstartedResult();

		/// <summary> Initializes OC configuration.
		/// </summary>
		/// <param name="workflowConfiguration">The workflow configuration.</param>
		public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
		{
			// The base node may be absent or not a DPI node; the push then copies nothing.
			m_baseNode = workflowConfiguration.BaseNode as IDpiNode;
			m_configuredNode = (IDpiNode)workflowConfiguration.ConfiguredNode;
			this.InitializeResult = new InitResult(Result.GetSuccessResult());
		}

		/// <summary> Push offline device changes to online device.
		/// </summary>
		public void PushToOnline()
		{
			foreach (var item in m_configuredNode.Ports)
			{
				IDpiPort basePort = null;
				// Only ports present in both nodes are copied, matched by port number.
				if (m_baseNode?.Ports.TryGetValue(item.Key, out basePort) == true)
				{
					// The file is copied only when both sides support it, so a port that cannot
					// hold it is left unchanged.
					if (basePort.DefaultModule.DeviceLogix.SoftwareJson.IsSupported &&
						item.Value.DefaultModule.DeviceLogix.SoftwareJson.IsSupported)
					{
						// Disposing the data set ends the update on the configured node, so each
						// port's change is finished before the next one starts.
						using (UpdatedDataSet updatedDataSet = new UpdatedDataSet(m_configuredNode))
						{

							item.Value.DefaultModule.DeviceLogix.SoftwareJson.SetData(
								basePort.DefaultModule.DeviceLogix.SoftwareJson.Data,
								updatedDataSet);
						}
					}
				}
			}
		}
	}
}

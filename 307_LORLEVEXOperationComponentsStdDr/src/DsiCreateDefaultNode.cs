using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
	/// <summary> An OC to create a default DSI node.
	/// </summary>
	public class DsiCreateDefaultNode : Workflow
	{ 
		/// <summary> Gets the progress ratio of the OC.
		/// </summary>
		/// <returns>The progress ratio.</returns>
		public override uint GetProgressRatio()
		{
			// This step weighs one unit in the overall progress.
			return 1;
		}

		/// <summary> Runs the OC to create a default DSI node.
		/// </summary>
		/// <param name="token">The task token.</param>
		public override void Run(TaskToken token)
		{
			token.Progress.Report(Resources.Subroutine_CreateDefaultNode);
			// A clone needs a base node; failing early gives a clear message instead of a null
			// reference inside the clone.
			if (WorkflowConfiguration.BaseNode.IsNull())
			{
				throw new Exception("Cannot create default node - base node is null");
			}

			// The clone is set up offline, then gets the base node's port management so the
			// default keeps the actual port layout.
			var defaultNode = (IDsiNode)WorkflowConfiguration.BaseNode.CloneAndInitOffline();
			var baseNode = (IDsiNode)WorkflowConfiguration.BaseNode;
			using (UpdatedDataSet updatedDataSet = new UpdatedDataSet(defaultNode))
			{
				defaultNode.PortManagement.SetData(
					baseNode.PortManagement.Data,
					updatedDataSet);
			}

			// The configured node is replaced only after the port data is set and the update set
			// disposed.
			WorkflowConfiguration.ConfiguredNode = defaultNode;
			token.Progress.Report(1d);
		}
	}
}

namespace LORLEVEX.OperationComponents.StdDrive
{
    using Model.Core;
    using Model.StdDrive;
    using Model.StdDrive.Node;
    using Model.DPI.Node;
    using OperationComponents.StdDrive.Properties;
    using Utilities;

    /// <summary>
    /// A DPI specific subroutine that creates a configured node 
    /// </summary>
    public class DpiCreateDefaultNode : Workflow
    {
        public override uint GetProgressRatio()
        {
            return 1;
        }

        /// <summary>
        /// Overrides the base method to create and store a default node in the workflow configuration
        /// </summary>
        /// <param name="token"></param>
        public override void Run(TaskToken token)
        {
            token.Progress.Report(Resources.Subroutine_CreateDefaultNode);

            if (WorkflowConfiguration.BaseNode.IsNull())
                throw new System.Exception("Cannot create default node - base node is null");


            // The node is cloned offline from the base node, and its port arrangement and rating
            // table are then copied over explicitly inside a single change batch.
            var node = (IDpiNode) WorkflowConfiguration.BaseNode.CloneAndInitOffline();
            var baseNode = (IDpiNode)WorkflowConfiguration.BaseNode;
            using (var data = new UpdatedDataSet(node))
            {
                ((IChangingData) node.PortManagement).SetData(((IChangingData<FullPortArrangement>) baseNode.PortManagement).Data, data);
                //This is here to cleanup new vs old nodes where the old node didn't contain rating information!
                if (baseNode.PrimaryModule?.RatingTable.RatingManagement.IsSupported == true)
                {
                    var supportedRatingTable = baseNode.PrimaryModule?.RatingTable.RatingManagement.Data;
                    node.PrimaryModule?.RatingTable.RatingManagement.SetData(supportedRatingTable, data);
                }
            }
            WorkflowConfiguration.ConfiguredNode = node;
            token.Progress.Report(1.0);
        }
    }
}

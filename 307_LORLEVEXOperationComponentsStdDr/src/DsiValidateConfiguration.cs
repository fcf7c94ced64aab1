using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DSI;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Checks the revision compatibility of a DSI node and writes the port arrangement the user
    /// accepted in the difference list.
    /// </summary>
    public class DsiValidateConfiguration : StdDrivePortDifferences, IValidateConfiguration
    {
        private IDsiNode m_baseNode;
        private IDsiNode m_configuredNode;

        public override void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            base.Initialize(workflowConfiguration);
            // The base and configured nodes must be DSI nodes. Any other node type throws
            // InvalidCastException here.
            m_baseNode = (IDsiNode)workflowConfiguration.BaseNode;
            m_configuredNode = (IDsiNode)workflowConfiguration.ConfiguredNode;

            // Replaces the result set by the base initialization, so this class reports its own
            // InitializeResult.
            InitializeResult = new InitResult(Result.GetSuccessResult());
        }

        public void VerifyConfiguration(TaskToken token)
        {
            // Compares the revisions of the base and configured primary modules. Passing null for
            // the third argument leaves that input unset.
            var result = DsiIdentityViewModel.VerifyRevisionAvailable(m_baseNode.PrimaryModule.DeviceInfo, m_configuredNode.PrimaryModule.DeviceInfo, null);
            // Throws when the revision check result ends the operation, which stops the download
            // before any port is written.
            result.ThrowIfEnding(token);
        }

        /// <summary>
        /// Writes the port configuration to the DSI device.
        /// </summary>
        /// <param name="differences"> The list of differences between the node intended for writing and what is in the project file. </param>
        /// <param name="clonedNode"> A deep clone of the configured node. </param>
        /// <param name="token"> A token used in the download operation. </param>
        /// <returns> The result of all possible write operations. </returns>
        public Result WritePortConfiguration(List<IPortDifference> differences, INode clonedNode, TaskToken token)
        {
            var newPortArrangement = CreateFullPortArrangement(differences, clonedNode as IDsiNode);
            // If clonedNode is not a DSI or StdDrive node, the as-casts pass null on to the
            // helpers.
            return TrySetPortConfiguration(newPortArrangement, clonedNode as IStdDriveNode);
        }

        /// <summary>
        /// Creates an arrangement of ports that the user has agreed to write to the device.
        /// </summary>
        /// <param name="differences"> The list of differences between the base, project, and online connected node. </param>
        /// <param name="clonedNode"> A clone of the configured node. </param>
        private FullPortArrangement CreateFullPortArrangement(List<IPortDifference> differences, IDsiNode clonedNode)
        {
            var acceptedPorts = GetSelectedPorts(differences, clonedNode);

            // The connected module is optional. A missing one passes a null module id, and the
            // arrangement is still built.
            return GetNewPortArrangement(clonedNode, acceptedPorts, m_configuredNode.ConnectedModule?.ModuleId);
        }

        public InitResult InitializeResult
        {
            get;
            private set;
        } = InitResult.GetUnstartedResult();
    }
}

/*
 * Builds connection-related workflows for one node. It builds connect or disconnect depending on
 * the node's current connection state, plus the commit and setup project-changes workflows. Each
 * subroutine comes from a named composite routine in the default object catalog, and a failed
 * lookup throws before any workflow is created. Connect uses an auto-complete workflow with full
 * blocking. Disconnect and the project-change workflows use online workflows with an auto-complete
 * presentation builder.
 */
using LORLEVEX.Comm;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.OperationComponents
{
    public class ConnectionBuilder
    {
        private IWorkflowConfiguration m_configuration;
        private INode m_node;
        public ConnectionBuilder(INode node, IWorkflowConfiguration configuration)
        {
            m_node = node;
            m_configuration = configuration;
        }

        /// <summary>
        /// The state is read when the workflow is built. The caller's subroutine is used only for
        /// connecting; when the node is online it is ignored and the Disconnect routine is always
        /// looked up.
        /// </summary>
        public IWorkflow GetConnectionWorkflow(bool isEnabled, IWorkflowSubroutine subroutine = null)
        {
			if ( m_node.Connection.IsOffline() )
			{
				return CreateConnectWorkflow( isEnabled, subroutine );
			}
            return CreateDisconnectWorkflow(isEnabled);
        }

		public IWorkflow GetCommitProjectChanges( bool isEnabled )
		{
			// Uses the node's own module id, while connect and disconnect use the configuration's
			// base node.
			var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "CommitProjectChanges", m_node.ModuleId, m_configuration);
			response.Result.ThrowIfNotSuccess();
			var subroutine = response.Data;
			var presentationBuilder = new AutoCompletePresentationBuilder();
			return new OnlineGenericWorkflow( OperationAttributes.CommitProjectChanges, isEnabled, subroutine, m_configuration, BlockingType.FullBlock, presentationBuilder);
		}

		public IWorkflow GetSetupProjectChanges( bool isEnabled )
		{
			var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "SetupProjectChanges", m_node.ModuleId, m_configuration);
			response.Result.ThrowIfNotSuccess();
			var subroutine = response.Data;
			var presentationBuilder = new AutoCompletePresentationBuilder();
			return new OnlineGenericWorkflow( OperationAttributes.SetupProjectChanges, isEnabled, subroutine, m_configuration, BlockingType.FullBlock, presentationBuilder);
		}

        /// <summary>
        /// A null subroutine falls back to the catalog's Connect routine.
        /// </summary>
        private IWorkflow CreateConnectWorkflow(bool isEnabled, IWorkflowSubroutine subroutine)
        {
            if ( subroutine.IsNull() )
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "Connect", m_configuration.BaseNode.ModuleId, m_configuration );
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }

            return new AutoCompleteGenericWorkflow( OperationAttributes.Connect, isEnabled, subroutine, m_configuration, BlockingType.FullBlock );
        }


        private IWorkflow CreateDisconnectWorkflow(bool isEnabled)
        {
			var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "Disconnect", m_configuration.BaseNode.ModuleId, m_configuration);
			response.Result.ThrowIfNotSuccess();
			var presentationBuilder = new AutoCompletePresentationBuilder();
			// Disconnect uses Unblock, whereas the other workflows built here fully block.
			return new OnlineGenericWorkflow( OperationAttributes.Disconnect, isEnabled, response.Data, m_configuration, BlockingType.Unblock, presentationBuilder);
        }
    }
}

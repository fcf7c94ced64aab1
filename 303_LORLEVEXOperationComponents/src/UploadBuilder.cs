/*
 * Builds upload workflows for one node. Device-details upload picks an offline or online routine
 * from the node's connection state at build time, while device-definition upload has a single
 * routine. Each path uses the caller's subroutine when given; otherwise it looks up a named
 * composite routine for the configuration's base node and throws if that fails. All paths report
 * the Upload operation but differ in workflow type and blocking.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.OperationComponents
{
    public class UploadBuilder
    {
        private INode m_node;
        private IWorkflowConfiguration m_configuration;

        public UploadBuilder(INode node, IWorkflowConfiguration configuration)
        {
            m_node = node;
            m_configuration = configuration;

        }
        /// <summary>
        /// A supplied subroutine is used for whichever branch is chosen, so the caller must match
        /// it to the node's current connection state.
        /// </summary>
        public IWorkflow GetDeviceDetailsUpload( bool isEnabled, IWorkflowSubroutine subroutine = null )
        {
            if ( m_node.Connection.IsOffline() )
            {
                return OfflineDeviceDetailsUpload( isEnabled, subroutine );
            }
            return OnlineDeviceDetailsUpload( isEnabled, subroutine );
        }

        public IWorkflow GetDeviceDefinitionUpload( bool isEnabled, IWorkflowSubroutine subroutine = null )
        {
            if ( subroutine.IsNull() )
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "UploadDeviceDefinition", m_configuration.BaseNode.ModuleId, m_configuration);
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }
            // Complete blocking here, while both device-details paths use full blocking.
            return new LORLEVEX.OperationComponents.GenericWorkflowClasses.UploadWorkflow( OperationAttributes.Upload, isEnabled, subroutine, m_configuration, BlockingType.CompleteBlock );
        }

        private IWorkflow OfflineDeviceDetailsUpload( bool isEnabled, IWorkflowSubroutine subroutine )
        {
            if ( subroutine.IsNull() )
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "UploadOffline", m_configuration.BaseNode.ModuleId, m_configuration);
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }
            // Offline path: an UploadWorkflow with full blocking.
            return new LORLEVEX.OperationComponents.GenericWorkflowClasses.UploadWorkflow( OperationAttributes.Upload, isEnabled, subroutine, m_configuration, BlockingType.FullBlock );
        }

        private IWorkflow OnlineDeviceDetailsUpload( bool isEnabled, IWorkflowSubroutine subroutine )
        {
            if ( subroutine.IsNull() )
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "UploadOnline", m_configuration.BaseNode.ModuleId, m_configuration);
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }
            // Online path: an online workflow with an auto-complete presentation instead of an
            // UploadWorkflow.
            return new OnlineGenericWorkflow( OperationAttributes.Upload, isEnabled, subroutine, m_configuration, BlockingType.FullBlock, new AutoCompletePresentationBuilder() );
        }
    }
}

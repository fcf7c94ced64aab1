/*
 * Builds the download workflow, using the caller's subroutine or, when none is given, the
 * catalog's Download routine for the base-node module.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class DownloadBuilder
    {
        private IWorkflowConfiguration m_configuration;

        public DownloadBuilder(IWorkflowConfiguration configuration)
        {
            m_configuration = configuration;
        }

        public IWorkflow GetDownloadWorkflow( bool isEnabled, IWorkflowSubroutine subroutine = null )
        {
            if ( subroutine.IsNull() )
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "Download", m_configuration.BaseNode.ModuleId, m_configuration);
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }

            // A plain generic workflow with full blocking, not an auto-complete or online one.
            return new GenericWorkflow( OperationAttributes.Download, isEnabled, subroutine, m_configuration, BlockingType.FullBlock );
        }
    }
}

/*
 * Builds the export workflow, using the caller's subroutine or, when it is null, the catalog's
 * Export routine for the base-node module.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class ExportBuilder
    {
        private IWorkflowConfiguration m_configuration;
        public ExportBuilder(IWorkflowConfiguration configuration)
        {
            m_configuration = configuration;

        }

        public IWorkflow GetExportWorkflow( bool isEnabled, IWorkflowSubroutine subroutine = null )
        {
            if ( subroutine.IsNull() )
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "Export", m_configuration.BaseNode.ModuleId, m_configuration);
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }

            // Complete blocking, which FrameworkPresenter shows as a fitted modal sized by the
            // device-definition resources.
            return new GenericWorkflow( OperationAttributes.Export, isEnabled, subroutine, m_configuration, BlockingType.CompleteBlock );
        }
    }
}

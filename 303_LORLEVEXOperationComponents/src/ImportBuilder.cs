/*
 * Builds the import workflow as an ImportWorkflow with complete blocking. It takes the caller's
 * subroutine or, if that is null, the catalog's Import routine for the base-node module.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class ImportBuilder
    {
        private IWorkflowConfiguration m_configuration;

        public ImportBuilder( IWorkflowConfiguration configuration )
        {
            m_configuration = configuration;
        }

        public IWorkflow GetImportWorkflow( bool isEnabled, IWorkflowSubroutine subroutine = null )
        {
            if ( subroutine.IsNull() )
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "Import", m_configuration.BaseNode.ModuleId, m_configuration);
                // Throws on a failed lookup, so no workflow is built around the data of a failed
                // response.
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }

            return new LORLEVEX.OperationComponents.GenericWorkflowClasses.ImportWorkflow( OperationAttributes.Import, isEnabled, subroutine, m_configuration, BlockingType.CompleteBlock );
        }
    }
}

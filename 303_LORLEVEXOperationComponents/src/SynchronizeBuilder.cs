/*
 * Builds the synchronize workflow. It uses the caller's subroutine or, when none is given, the
 * catalog's Synchronize routine for the base-node module, and throws if that lookup fails.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class SynchronizeBuilder
    {
        private IWorkflowConfiguration m_configuration;

        public SynchronizeBuilder(IWorkflowConfiguration configuration)
        {
            m_configuration = configuration;

        }

        public IWorkflow GetSynchronizeWorkflow(bool isEnabled, IWorkflowSubroutine subroutine = null)
        {
            if (subroutine.IsNull())
            {
                var response = OperationsCatalog.GetCompositeRoutine(ObjectCatalog.Default, "Synchronize", m_configuration.BaseNode.ModuleId, m_configuration);
                response.Result.ThrowIfNotSuccess();
                subroutine = response.Data;
            }

            // A plain generic workflow with full blocking.
            return new GenericWorkflow(OperationAttributes.Synchronize, isEnabled, subroutine, m_configuration, BlockingType.FullBlock);
        }
    }
}

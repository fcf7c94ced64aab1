
/*
 * Behaves as the generic workflow except that Run first sets the target-differences title on the
 * shared WorkflowInfo to the import resource text.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.GenericWorkflowClasses
{
    public class ImportWorkflow : GenericWorkflow
    {
        public ImportWorkflow(OperationAttributes name, bool canRun, IWorkflowSubroutine subroutine, IWorkflowConfiguration workflowManager, BlockingType blockingRegion = BlockingType.FullBlock, GenericPresentationBuilder presentation = null) : base(name, canRun, subroutine, workflowManager, blockingRegion, presentation)
        {
        }

        public override void Run(TaskToken taskToken)
        {
            // Set before base.Run so the import title is already in place for the whole base run.
            WorkflowConfiguration.WorkflowInfo.SetTargetDifferencesTitle(Properties.Resources.ImportTargetDifferencesValue);
            base.Run(taskToken);
        }
    }
}

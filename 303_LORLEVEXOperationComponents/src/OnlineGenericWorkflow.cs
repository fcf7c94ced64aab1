/*
 * Wraps GenericWorkflow as an IOnlineWorkflow, forwarding every constructor argument and
 * defaulting to full blocking with no custom presentation.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// A generic implementation of IOnlineWorkflow
    /// </summary>
    public class OnlineGenericWorkflow : GenericWorkflow, IOnlineWorkflow
    {
        public OnlineGenericWorkflow(OperationAttributes name, bool canRun, IWorkflowSubroutine subroutine, IWorkflowConfiguration workflowManager,
            BlockingType blockingRegion = BlockingType.FullBlock, GenericPresentationBuilder presentation = null)
            : base(name, canRun, subroutine, workflowManager, blockingRegion, presentation)
        {
        }

        /// <summary>
        /// The override leaves the body empty, so this class does nothing with the completion
        /// result.
        /// </summary>
        public override void WorkflowCompleted(Result result)
        {
        }
    }
}

/*
 * Creates a GenericWorkflow fixed to custom blocking, wrapping the given blocking region in a
 * CustomPresentationBuilder; all other arguments pass through unchanged.
 */
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class CustomPresentationWorkflow : GenericWorkflow
    {
        public CustomPresentationWorkflow(OperationAttributes name, bool canRun, IWorkflowSubroutine subroutine, 
            IWorkflowConfiguration workflowManager, Framework.API.Contracts.BlockingItem blockingRegion)
            : base(name, canRun, subroutine, workflowManager, BlockingType.CustomBlock, new CustomPresentationBuilder(blockingRegion))
        {
        }
    }
}

/*
 * Builds a GenericWorkflow whose presentation is an AutoCompletePresentationBuilder, so a
 * successful run shows no success dialog; the blocking region defaults to FullBlock but callers
 * may pass another.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
   public class AutoCompleteGenericWorkflow : GenericWorkflow
   {
      #region Public Constructors

      public AutoCompleteGenericWorkflow( OperationAttributes operation, bool canRun, IWorkflowSubroutine subroutine, IWorkflowConfiguration workflowManager, BlockingType blockingRegion = BlockingType.FullBlock ) :
         base( operation, canRun, subroutine, workflowManager, blockingRegion, new AutoCompletePresentationBuilder() )
      {
      }

      #endregion Public Constructors
   }
}

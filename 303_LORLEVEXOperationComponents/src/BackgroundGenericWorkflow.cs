/*
 * Creates a GenericWorkflow paired with a BackgroundPresentationBuilder; that builder's Initialize
 * replaces the FullBlock passed here with Unblock and returns no process dialog.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
   public class BackgroundGenericWorkflow : GenericWorkflow
   {
      #region Public Constructors

      public BackgroundGenericWorkflow( OperationAttributes operation, bool canRun, IWorkflowSubroutine subroutine, IWorkflowConfiguration workflowManager ) :
          base( operation, canRun, subroutine, workflowManager, BlockingType.FullBlock, new BackgroundPresentationBuilder() )
      {
      }

      #endregion Public Constructors
   }
}

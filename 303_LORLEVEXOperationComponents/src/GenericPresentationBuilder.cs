/*
 * Default presentation for a workflow. It picks the process dialog from the blocking region,
 * builds success and failure dialogs with a Finish button, returns no dialog on cancel or retry,
 * and passes results through unchanged. Initialize must run before any dialog method, since those
 * methods read Operation, which Initialize sets; GenericWorkflow's constructor calls it.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
   public class GenericPresentationBuilder
   {
      #region Public Properties

      public BlockingType BlockingRegion { get; private set; }

      #endregion Public Properties

      #region Public Methods

      /// <summary>
      /// Subclasses may map a result to a different requested action; here it is returned as is.
      /// </summary>
      public virtual Result GetWorkflowRequestedAction( Result result )
      {
         return result;
      }

      public virtual void Initialize( IWorkflow operation, BlockingType blockingRegion )
      {
         Operation = operation;
         BlockingRegion = blockingRegion;
      }

      /// <summary>
      /// PartialBlock gets the partially blocked dialog; every other region, including Unblock and
      /// CustomBlock, gets the standard process dialog.
      /// </summary>
      public virtual IProcessDialog GetProcessDialog( TaskToken token )
      {
         return BlockingRegion == BlockingType.PartialBlock ? new PartiallyBlockedProcessDialogViewModel( Operation, token ) as IProcessDialog : new ProcessDialogViewModel( Operation, token );
      }

      public virtual IProcessDialog OnSuccessWorkflow()
      {
         return new SuccessDialogViewModel( new FinishedMessageUserInput( string.Empty, UserInput.Cancel, OperationComponents.Properties.Resources.Button_Finish ), Operation.OperationName );
      }

      public virtual IProcessDialog OnFailureWorkflow( Result result )
      {
         // The result feeds both the Finish input and the dialog itself.
         return new FailureDialogViewModel( new FinishedMessageUserInput( result, UserInput.Cancel, OperationComponents.Properties.Resources.Button_Finish ), Operation.OperationName, result );
      }

      /// <summary>
      /// Null means no dialog is shown unless a subclass supplies one.
      /// </summary>
      public virtual IProcessDialog OnCancelWorkflow( Result result )
      {
         return null;
      }

      public virtual IProcessDialog OnRetryWorkflow( Result result )
      {
         return null;
      }

      #endregion Public Methods

      #region Protected Properties

      protected IWorkflow Operation { get; private set; }

      #endregion Protected Properties
   }
}

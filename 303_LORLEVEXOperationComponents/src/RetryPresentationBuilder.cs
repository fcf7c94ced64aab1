/*
 * Presentation that turns failures into retries. GetWorkflowRequestedAction maps any non-success
 * result to a RetryResult and success to a new success result. Initialize forces PartialBlock, so
 * the partially blocked process dialog is used, and the inherited success dialog stays null.
 * Failure, retry and cancel each show a failure dialog with a Retry button.
 */
using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.OperationComponents
{
   public class RetryPresentationBuilder : AutoCompletePresentationBuilder
   {
      #region Public Methods

      public override Result GetWorkflowRequestedAction( Result result )
      {
         return !result.IsSuccess() ? new RetryResult() : Result.GetSuccessResult();
      }

      public override void Initialize( IWorkflow operation, BlockingType blockingRegion )
      {
         base.Initialize( operation, BlockingType.PartialBlock );
      }

      public override IProcessDialog OnFailureWorkflow( Result result )
      {
         return GetFailurePresentation( result );
      }

      public override IProcessDialog OnRetryWorkflow( Result result )
      {
         return GetFailurePresentation( result );
      }

      #endregion Public Methods

      #region Private Methods

      private FailureDialogViewModel GetFailurePresentation( Result result )
      {
         // Unlike the base failure dialog, the input gets only the message text and a Restart
         // action with a Retry button.
         FinishedMessageUserInput input = new FinishedMessageUserInput( result.Message, UserInput.Restart, OperationComponents.Properties.Resources.Button_Retry );
         return new FailureDialogViewModel( input, Operation.OperationName, result );
      }

      public override IProcessDialog OnCancelWorkflow( Result result )
      {
         // The cancel text fills the Retry_CancelMessage format with the operation's localized
         // name, using the current culture.
         return new FailureDialogViewModel( new FinishedMessageUserInput(
             String.Format( CultureInfo.CurrentCulture, OperationComponents.Properties.Resources.Retry_CancelMessage, Operation.OperationName.ToLocalString() ),
             UserInput.Restart,
             OperationComponents.Properties.Resources.Button_Retry ), Operation.OperationName, result );
      }

      #endregion Private Methods
   }
}

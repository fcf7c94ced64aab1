/*
 * Presentation that returns no dialog when a workflow succeeds and keeps every other dialog from
 * GenericPresentationBuilder.
 */
namespace LORLEVEX.OperationComponents
{
   public class AutoCompletePresentationBuilder : GenericPresentationBuilder
   {
      #region Public Methods

      public override IProcessDialog OnSuccessWorkflow()
      {
         return null;
      }

      #endregion Public Methods
   }
}

/*
 * Presentation for workflows that run without dialogs: it discards the requested blocking region
 * and stores Unblock, and returns null for both the process dialog and the success dialog.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
   public class BackgroundPresentationBuilder : GenericPresentationBuilder
   {
      #region Public Methods

      public override void Initialize( IWorkflow operation, BlockingType blockingRegion )
      {
         // Failure dialogs are still the inherited ones.
         base.Initialize( operation, BlockingType.Unblock );
      }

      public override IProcessDialog GetProcessDialog( TaskToken token )
      {
         return null;
      }

      public override IProcessDialog OnSuccessWorkflow()
      {
         return null;
      }

      #endregion Public Methods
   }
}

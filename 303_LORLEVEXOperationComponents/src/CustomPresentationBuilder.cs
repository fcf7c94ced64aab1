/*
 * Presentation builder that stores a caller-supplied BlockingItem and always initializes with
 * CustomBlock, whatever region the workflow requests.
 */
using LORLEVEX.Framework.API.Contracts;

namespace LORLEVEX.OperationComponents
{
   public class CustomPresentationBuilder : GenericPresentationBuilder
   {
      #region Public Properties

      public BlockingItem CustomBlockingRegion { get; private set; }

      #endregion Public Properties

      #region Public Constructors

      public CustomPresentationBuilder( BlockingItem blockingRegion )
      {
         CustomBlockingRegion = blockingRegion;
      }

      #endregion Public Constructors

      #region Public Methods

      public override void Initialize( IWorkflow operation, BlockingType blockingRegion )
      {
         // With CustomBlock, GetProcessDialog gives the standard process dialog, because only
         // PartialBlock gets the partial one.
         base.Initialize( operation, BlockingType.CustomBlock );
      }

      #endregion Public Methods
   }
}

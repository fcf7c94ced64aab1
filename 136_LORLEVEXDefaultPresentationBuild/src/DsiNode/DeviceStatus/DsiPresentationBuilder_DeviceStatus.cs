/*
 * Builds the single-device status model when an IFeedbackStatus item is requested, treating the
 * source object as a DSI node.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode.DeviceStatus
{
   public class DsiPresentationBuilder_DeviceStatus : IRepositoryItemBuilder
   {
      #region Properties

      public System.Type GetInterfaceItemType
      {
         get { return typeof(IFeedbackStatus); }
      }

      #endregion

      #region Member Functions

      public IRepositoryItem Create(object source)
      {
         // A source that is not an IDsiNode reaches the model constructor as null.
         return new DsiPresentationModel_DeviceStatus(source as Model.DSI.Node.IDsiNode);
      }

      #endregion
   }
}

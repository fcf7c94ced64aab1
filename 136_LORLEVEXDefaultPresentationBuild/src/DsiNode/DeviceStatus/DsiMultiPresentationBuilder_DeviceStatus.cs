/*
 * Builds the multi-port device status model when an IMultiDeviceStatus item is requested, treating
 * the source object as a DSI node.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode.DeviceStatus
{
   public class DsiMultiPresentationBuilder_DeviceStatus : IRepositoryItemBuilder
   {
      #region Properties

      public System.Type GetInterfaceItemType
      {
         get { return typeof(IMultiDeviceStatus); }
      }

      #endregion

      #region Member Functions

      public IRepositoryItem Create(object source)
      {
         // A source that is not an IDsiNode is passed to the model constructor as null.
         return new DsiMultiPresentationModel_DeviceStatus(source as Model.DSI.Node.IDsiNode);
      }

      #endregion
   }
}

/*
 * Captures the primary module's type string once at construction. DeviceType has no setter, so
 * later changes on the node are not reflected.
 */
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
   public class DpiPresentationModel_DeviceType : IDeviceType, LORLEVEX.PresentationModels.Repository.IRepositoryItem
   {
      public DpiPresentationModel_DeviceType(IDpiNode node)
      {
         DeviceType = node.PrimaryModule.DeviceInfo.GetTypeString();
      }

      public string DeviceType { get; }
   }
}

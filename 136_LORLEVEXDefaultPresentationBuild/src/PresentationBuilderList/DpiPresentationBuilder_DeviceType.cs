/*
 * Wraps a DPI node in a device type model, whose constructor reads the type string at once.
 * IDeviceType is reported as the provided interface.
 */
using System;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
   public class DpiPresentationBuilder_DeviceType : IRepositoryItemBuilder
   {
      public IRepositoryItem Create(object source)
      {
         return new DpiPresentationModel_DeviceType((Model.DPI.Node.IDpiNode)source);
      }

      public Type GetInterfaceItemType
      {
         get
         {
            return typeof(IDeviceType);
         }
      }
   }
}

/*
 * Builds a device image model from a DPI node and loads the image before returning it, so callers
 * get the image already filled in. IDeviceImages is reported as the interface type.
 */
using LORLEVEX.Model.DPI;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using System;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
   public class DpiPresentationBuilder_DeviceImage : IRepositoryItemBuilder
   {
      public IRepositoryItem Create(object source)
      {
         var presenter = new DpiPresentationModel_DeviceImage((Model.DPI.Node.IDpiNode)source);
         presenter.RetrieveFromSourceObject();
         return presenter;
      }

      public Type GetInterfaceItemType
      {
         get
         {
            return typeof(IDeviceImages);
         }
      }
   }
}

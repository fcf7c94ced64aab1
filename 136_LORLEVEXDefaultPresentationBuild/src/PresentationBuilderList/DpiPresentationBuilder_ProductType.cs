/*
 * Builds a product type model from a node with a host connection, but only when the node's primary
 * module lists compatible types; otherwise Create returns null.
 */
using System;
using LORLEVEX.Model.DPI;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
   public class DpiPresentationBuilder_ProductType : IRepositoryItemBuilder
   {
      public IRepositoryItem Create(object source)
      {
         // source must be a NodeWithHostConnection, or the cast throws.
         var param = (NodeWithHostConnection)source;

         // The Node must be an IDpiNode or the cast throws. With zero compatible types, no model
         // is built.
         if (((LORLEVEX.Model.DPI.Node.IDpiNode)param.Node).PrimaryModule.DeviceInfo.CompatibleTypes.Count >= 1)
         {
            var obj = new DpiPresentationModel_ProductType(param);
            obj.RetrieveFromSourceObject();
            return obj;
         }

         return null;
      }

      public Type GetInterfaceItemType
      {
         get
         {
            return typeof(IProductType);
         }
      }
   }
}

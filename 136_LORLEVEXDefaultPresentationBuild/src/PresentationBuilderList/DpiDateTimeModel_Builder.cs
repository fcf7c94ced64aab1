using System;
using LORLEVEX.DefaultPresentationBuilders.DpiNode;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
   /// <summary>
   /// Builds the clock model for a DPI node that supports it.
   /// </summary>
   public class DpiDateTimeModel_Builder : IRepositoryItemBuilder
   {
      /// <summary>
      /// Creates a DpiDateTimeModel from a source object
      /// </summary>
      /// <param name="source">Source DPI object. Must be an instance of <see cref="Model.DPI.Node.IDpiNode"/> implementation</param>
      /// <returns>Created <see cref="IRepositoryItem"/> object</returns>
      public IRepositoryItem Create(object source)
      {
         // source must be an IDpiNode, or the cast throws InvalidCastException.
         var presenter = new DpiDateTimeModel((Model.DPI.Node.IDpiNode)source);

         if (presenter.IsSupported)
         {
            return presenter;
         }
         else
         {
            // Returns null for a node without clock support, so that no item is created for it.
            return null;
         }
      }

      /// <summary>
      /// Gets a Type that defines presented object interface
      /// </summary>
      public Type GetInterfaceItemType
      {
         get
         {
            return typeof(DrivePresentationModels.PresentationModels.ITimeObjectModel);
         }
      }
   }
}

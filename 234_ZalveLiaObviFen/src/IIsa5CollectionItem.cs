using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen
{
   /// <summary>
   /// Collection item that can create its outer collection when needed.
   /// </summary>
   public interface IIsa5CollectionItem
      : IAcfElement
      , IAcfVerifiablePart
      , IAcfCommentedPart
      , IAcfNotifyChange
   {
      /// <summary>
      /// Initializes the outer AcfCollection if the item needs to be referenced from it.
      /// </summary>
      /// <returns>
      /// An acf collection.
      /// </returns>
      IAcfCollection InitializeOuterCollectionIfNecessary();
   }
}

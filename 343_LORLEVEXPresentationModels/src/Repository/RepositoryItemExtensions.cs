/*
 * Null checks for IRepositoryItem written as extension methods, so they can be called on a null
 * reference without throwing.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.Repository
{
   public static class RepositoryItemExtensions
   {
      public static bool Exists(this IRepositoryItem item)
      {
         return item != null;
      }

      public static bool IsNull(this IRepositoryItem item)
      {
         return item == null;
      }
   }
}

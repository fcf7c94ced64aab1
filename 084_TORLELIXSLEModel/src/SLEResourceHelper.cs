/*
 * Looks up localized strings and bitmaps from the SafetyLogicEditorViewRes resource manager.
 */
using System.Drawing;
using System.Resources;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.Model
{
   internal static class SLEResourceHelper
   {
      private static ResourceManager resourceMgr_ = SafetyLogicEditorViewRes.ResourceManager;

      /// <summary>
      /// Returns null for a null, empty or whitespace id without querying; otherwise the lookup
      /// uses Resource.Culture.
      /// </summary>
      public static string GetString(string resourceId)
      {
         string result = null;
         if (!string.IsNullOrWhiteSpace(resourceId))
         {
            result = resourceMgr_.GetString(resourceId, Resource.Culture);
         }
         return result;
      }
      /// <summary>
      /// The same null rule applies here, and the resource object is cast to Bitmap.
      /// </summary>
      public static Bitmap GetImage(string iconFileName)
      {
         Bitmap image = null;
         if (!string.IsNullOrWhiteSpace(iconFileName))
         {
            image = (Bitmap)resourceMgr_.GetObject(iconFileName);
         }
         return image;
      }
  }
}

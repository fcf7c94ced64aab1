using System.Collections.Generic;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
   /// <summary>
   /// Text per language. Freezing comes from the base dictionary; clones copy entries into a new
   /// unfrozen instance.
   /// </summary>
   public class RatingLocalizedText : FreezableDictionary<StdDriveLanguage, string>
   {
      /// <summary>
      /// Finds the language that is the best fit from an array of languages and returns the text
      /// for the best language
      /// </summary>
      /// <returns>Text matching the best language.</returns>
      public string GetBestText()
      {
         // Throws if no text exists for the language chosen, for example when the dictionary is
         // empty.
         return this[StdDriveHelper.GetBestLang(Keys)];
      }

      public override IFreezable CloneUnfrozen()
      {
         var tmp = new RatingLocalizedText();

         tmp.AddRange(this);

         return tmp;
      }

      public override bool Equals(object obj)
      {
         var other = obj as RatingLocalizedText;

         if (other.IsNull())
         {
            return false;
         }

         return (this as IDictionary<StdDriveLanguage, string>).DictionaryEqual(other as IDictionary<StdDriveLanguage, string>);
      }

      public override int GetHashCode()
      {
         return this.GetDictionaryHash();
      }
   }
}

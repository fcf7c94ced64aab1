/*
 * Stateless record: any two instances are equal for every record type, and the constant hash of 0
 * agrees with that.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
   public class RatingTableLanguageData : RecordInfo
   {
      public override bool Equals(RecordInfo obj, RecordTypes recordType)
      {
         var castObj = obj as RatingTableLanguageData;

         if (castObj.IsNull())
         {
            return false;
         }

         return true;
      }

      public override int GetHashCode()
      {
         return 0;
      }

      protected override RecordInfo CloneUnfrozenOverride()
      {
         // There is nothing to copy, so a fresh instance is a full clone.
         return new RatingTableLanguageData();
      }
   }
}

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// A container for the non-changing BasicPassword language recordInfo.
   /// </summary>
   public class PasswordLanguageData : RecordInfo
   {
      IList<PasswordLanguageItemData> m_levelText = new List<PasswordLanguageItemData>();

      /// <summary>
      /// Gets the level text.
      /// </summary>
      /// <value>The level text.</value>
      public IList<PasswordLanguageItemData> LevelText
      {
         get
         {
            return m_levelText;
         }
      }

      /// <summary>
      /// Called when the object is frozen.
      /// </summary>
      protected override void OnFrozen()
      {
         LevelText.ForEach(x => x.Freeze());
         // Once frozen, Add on LevelText fails because it is read-only.
         m_levelText = LevelText.AsReadOnly();
         base.OnFrozen();
      }

      /// <summary>
      /// Determines whether the specified <see cref="object" /> is equal to this instance.
      /// </summary>
      /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
      /// <param name="recordType">The recordType flags used in the compare.</param>
      /// <returns>
      /// 	<c>true</c> if the specified <see cref="object" /> is equal to this instance; 
      /// otherwise, <c>false</c>.
      /// </returns>
      public override bool Equals(RecordInfo obj, RecordTypes recordType)
      {
         PasswordLanguageData other = obj as PasswordLanguageData;
         if (other.IsNull())
         {
            return false;
         }

         // The recordType flag is ignored, so this compares level names for every record type.
         // Order matters.
         return LevelText.SequenceEqual(other.LevelText);
      }

      /// <summary>
      /// Returns a hash code for this instance.
      /// </summary>
      /// <returns>
      /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
      /// </returns>
      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(LevelText.GetSequenceHash());
      }

      /// <summary>
      /// Clones the unfrozen.
      /// </summary>
      /// <returns>A copy of the data.</returns>
      protected override RecordInfo CloneUnfrozenOverride()
      {
         PasswordLanguageData result = new PasswordLanguageData();
         // Each item is cloned unfrozen, so the new list does not share items with this record.
         result.LevelText.AddRange(LevelText.Select(x => (PasswordLanguageItemData)x.CloneUnfrozen()));
         return result;
      }
   }
}

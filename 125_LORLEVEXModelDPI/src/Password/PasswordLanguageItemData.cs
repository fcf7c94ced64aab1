using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// A container for a single Basic Password Item LanguageData.
   /// </summary>
   public class PasswordLanguageItemData : FreezableBase
   {
      /// <summary>
      /// The value starts as empty and can never be null, because the setter rejects null.
      /// </summary>
      private string m_levelText = string.Empty;

      /// <summary>
      /// Gets or sets the level text.
      /// </summary>
      /// <value>The level text.</value>
      public string LevelText
      {
         get
         {
            return m_levelText;
         }

         set
         {
            // The null check runs before the freeze check, so null always throws an argument
            // exception.
            Guard.ArgumentNotNull(value, "value");

            FailIfImmutable();
            m_levelText = value;
         }
      }

      /// <summary>
      /// Clones this instance.
      /// </summary>
      /// <returns>The cloned value.</returns>
      public override IFreezable CloneUnfrozen()
      {
         return new PasswordLanguageItemData()
         {
            LevelText = LevelText
         };
      }

      /// <summary>
      /// Determines whether the specified <see cref="object"/> is equal to this instance.
      /// </summary>
      /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
      /// <returns>
      /// 	<c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
      /// </returns>
      public override bool Equals(object obj)
      {
         PasswordLanguageItemData other = obj as PasswordLanguageItemData;
         if (other.IsNull())
         {
            return false;
         }

         // The comparison is ordinal and case-sensitive.
         return LevelText == other.LevelText;
      }

      /// <summary>
      /// Returns a hash code for this instance.
      /// </summary>
      /// <returns>
      /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
      /// </returns>
      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(LevelText);
      }
   }
}

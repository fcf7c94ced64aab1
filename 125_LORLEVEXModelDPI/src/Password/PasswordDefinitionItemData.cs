using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// A container for a single Basic Password Item DefinitionData.
   /// </summary>
   public class PasswordDefinitionItemData : FreezableBase
   {
      private DpiPasswordPrivileges m_privileges;

      #region Properties

      /// <summary>
      /// Gets or sets the privileges.
      /// </summary>
      /// <value>The privileges.</value>
      public DpiPasswordPrivileges Privileges
      {
         get
         {
            return m_privileges;
         }

         set
         {
            // Changing the value after Freeze throws.
            FailIfImmutable();
            m_privileges = value;
         }
      }

      #endregion

      #region FreezableBase Members        

      /// <summary>
      /// Clones this instance.
      /// </summary>
      /// <returns>The cloned value.</returns>
      public override IFreezable CloneUnfrozen()
      {
         return new PasswordDefinitionItemData()
         {
            Privileges = Privileges,
         };
      }

      /// <summary>
      /// Determines whether the specified <see cref="object" /> is equal to this instance.
      /// </summary>
      /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
      /// <returns>
      /// 	<c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
      /// </returns>
      public override bool Equals(object obj)
      {
         PasswordDefinitionItemData other = obj as PasswordDefinitionItemData;
         if (other.IsNull())
         {
            return false;
         }

         // Two items are equal when their privileges are equal. This fits the hash code below,
         // which uses the same field.
         return Privileges == other.Privileges;
      }

      /// <summary>
      /// Returns a hash code for this instance.
      /// </summary>
      /// <returns>
      /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
      /// </returns>
      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(Privileges);
      }

      #endregion
   }
}

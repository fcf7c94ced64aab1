using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// A container for a single Basic Password Item LiveData.
   /// </summary>
   public class PasswordLiveItemData : FreezableBase
   {
      /// <summary>
      /// Null means no value is held. RemoveIdenticalInformation uses null this way, and Download
      /// skips null entries.
      /// </summary>
      private ushort? m_password;

      /// <summary>
      /// Gets or sets the live password.
      /// </summary>
      /// <value>The password.</value>
      public ushort? Password
      {
         get
         {
            return m_password;
         }

         set
         {
            FailIfImmutable();
            m_password = value;
         }
      }

      /// <summary>
      /// Clones this instance.
      /// </summary>
      /// <returns>The cloned value.</returns>
      public override IFreezable CloneUnfrozen()
      {
         return new PasswordLiveItemData()
         {
            Password = Password,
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
         PasswordLiveItemData other = obj as PasswordLiveItemData;
         if (other.IsNull())
         {
            return false;
         }

         // The values are lifted to int? so that null compares equal only to null.
         int? l = Password;
         int? r = other.Password;
         if (l != r)
         {
            return false;
         }

         return true;
      }

      /// <summary>
      /// Returns a hash code for this instance.
      /// </summary>
      /// <returns>
      /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
      /// </returns>
      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(Password);
      }
   }
}

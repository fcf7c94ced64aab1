using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// A container for the changing Basic Password data recordInfo.
   /// </summary>
   public class PasswordLiveData : RecordInfo
   {
      private IList<PasswordLiveItemData> m_passwords = new List<PasswordLiveItemData>();

      /// <summary>
      /// Gets the passwords.
      /// </summary>
      /// <value>The passwords.</value>
      public IList<PasswordLiveItemData> Passwords
      {
         get
         {
            return m_passwords;
         }
      }

      /// <summary>
      /// Called when the object is frozen.
      /// </summary>
      protected override void OnFrozen()
      {
         // Items are frozen first and then the list is wrapped read-only.
         Passwords.ForEach(x => x.Freeze());
         m_passwords = Passwords.AsReadOnly();
         base.OnFrozen();
      }

      /// <summary>
      /// Determines whether the specified <see cref="object"/> is equal to this instance.
      /// </summary>
      /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
      /// <param name="recordType">The recordType flags used in the compare.</param>
      /// <returns>
      /// 	<c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
      /// </returns>
      public override bool Equals(RecordInfo obj, RecordTypes recordType)
      {
         PasswordLiveData other = obj as PasswordLiveData;
         if (other.IsNull())
         {
            return false;
         }

         bool isEqual = true;
         // Passwords are compared only when the Live flag is set. Otherwise any two instances of
         // this type are equal.
         if (recordType.HasFlag(RecordTypes.ConfigNvsData))
         {
            isEqual &= Passwords.SequenceEqual(other.Passwords);
         }
         return isEqual;         
      }

      /// <summary>
      /// Returns a hash code for this instance.
      /// </summary>
      /// <returns>
      /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
      /// </returns>
      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(Passwords.GetSequenceHash());
      }

      /// <summary>
      /// Clones the unfrozen.
      /// </summary>
      /// <returns>A copy of the data.</returns>
      protected override RecordInfo CloneUnfrozenOverride()
      {
         PasswordLiveData result = new PasswordLiveData();

         foreach (var item in Passwords)
         {
            result.Passwords.Add((PasswordLiveItemData)item.CloneUnfrozen());
         }

         return result;
      }
   }
}

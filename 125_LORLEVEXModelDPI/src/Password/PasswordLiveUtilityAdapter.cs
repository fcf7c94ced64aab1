using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// An implementation of the BasicPassword Utility adapter 
   /// features for DPI devices.
   /// </summary>
   /// <remarks>
   /// This is used to implement the differences
   /// in the Member Functions provided by the 
   /// Interface, but who's implementation can differ
   /// from module to module.
   /// </remarks>  
   internal class PasswordLiveUtilityAdapter : ILiveUtilityAdapter
   {
      /// <summary>
      /// Creates the empty data.
      /// </summary>
      /// <returns>The blank record info.</returns>
      public RecordInfo CreateEmptyData()
      {
         return new PasswordLiveData();
      }

      /// <summary>
      /// Merges the live data.
      /// </summary>
      /// <param name="originalValue">The original Value.</param>
      /// <param name="modifiedValue">The modified Value.</param>
      /// <param name="importingValue">The importing Value.</param>
      /// <returns>The merged value.</returns>
      public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
      {
         PasswordLiveData resultPassword = new PasswordLiveData();

         PasswordLiveData originalPasswords = (PasswordLiveData)originalValue;
         PasswordLiveData modifiedPasswords = (PasswordLiveData)modifiedValue;
         PasswordLiveData importingPasswords = (PasswordLiveData)importingValue;

         // The merged version is the lowest of the modified version, the importing version and
         // Version1. For example, 1.0, 1.0 and 1.0 give 1.0.
         resultPassword.Version = Math2.Min(modifiedPasswords.Version, importingPasswords.Version, DpiModuleData.Version1);
         // A record type stays set only when both the modified and the importing records carry it.
         resultPassword.RecordType = modifiedValue.RecordType & importingValue.RecordType;

         // Merging follows the length of the modified list. Extra importing entries are dropped,
         // and each slot is matched by its index.
         for (int i = 0; i < modifiedPasswords.Passwords.Count; i++)
         {
            PasswordLiveItemData originalItem;
            PasswordLiveItemData modifiedItem = modifiedPasswords.Passwords[i];
            // If the original or importing record has no entry at this index, the modified entry
            // is kept as it is.
            if (!originalPasswords.Passwords.TryGetAt(i, out originalItem))
            {
               resultPassword.Passwords.Add((PasswordLiveItemData)modifiedItem.CloneUnfrozen());
            }
            else
            {
               PasswordLiveItemData importingItem;               
               if (!importingPasswords.Passwords.TryGetAt(i, out importingItem))
               {
                  resultPassword.Passwords.Add((PasswordLiveItemData)modifiedItem.CloneUnfrozen());
               }
               else
               {
                  PasswordLiveItemData resultItem = originalItem.MergeDataClass(modifiedItem, importingItem);
                  // Each result item is cloned unfrozen, so the merged record stays editable.
                  resultPassword.Passwords.Add((PasswordLiveItemData)resultItem.CloneUnfrozen());
               }
            }
         }

         return resultPassword;
      }

      /// <summary>
      /// Removes the identical information.
      /// </summary>
      /// <param name="toUpdate">To update.</param>
      /// <param name="toUpdateManager">Going to update manager.  This can 
      /// be a CacheModule.</param>
      /// <param name="source">Where the updates are coming from.</param>
      /// <param name="sourceManager">The source data manager.  This can 
      /// be a CacheModule.</param>
      public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
      {
         PasswordLiveData updateTo = (PasswordLiveData)toUpdate;
         PasswordLiveData updateFrom = (PasswordLiveData)source;

         IList<PasswordLiveItemData> updateToPasswords = updateTo.Passwords;
         // Entries are compared by index. Any password equal to the source value is set to null,
         // so only values that differ remain.
         for (int i = 0; i < updateFrom.Passwords.Count; i++)
         {
            PasswordLiveItemData toRemove;
            if (updateToPasswords.TryGetAt(i, out toRemove))
            {
               // The null-conditional guards against a null item in the target list. Two null
               // passwords count as identical.
               int? left = toRemove?.Password;
               int? right = updateFrom.Passwords[i].Password;
               if (left == right)
               {
                  updateTo.Passwords[i].Password = null;
               }
            }
         }
      }
   }
}

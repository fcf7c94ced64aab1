using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// A container for the non-changing Basic Password data recordInfo.
   /// </summary>  
   public class PasswordDefinitionData : RecordInfo
   {
      private byte m_accessType;
      private IList<PasswordDefinitionItemData> m_items = new List<PasswordDefinitionItemData>();

      #region Properties

      /// <summary>
      /// Gets or sets the type of the access.
      /// </summary>
      /// <value>The type of the access.</value>
      public byte AccessType
      {
         get
         {
            return m_accessType;
         }

         set
         {
            FailIfImmutable();
            m_accessType = value;
         }
      }

      /// <summary>
      /// Gets the items.
      /// </summary>
      /// <value>The items.</value>
      public IList<PasswordDefinitionItemData> Items
      {
         get
         {
            return m_items;
         }
      }

      #endregion

      #region FreezableClass Members

      /// <summary>
      /// Called when the object is frozen.
      /// </summary>
      protected override void OnFrozen()
      {
         // Items are frozen before the list is wrapped read-only, so that neither the list nor its
         // items can change afterwards.
         Items.ForEach(x => x.Freeze());
         m_items = Items.AsReadOnly();
         base.OnFrozen();
      }

      #endregion

      #region RecordInfo Members

      /// <summary>
      /// Determines whether the specified <see cref="object"/> is equal to this instance.
      /// </summary>
      /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>      
      /// <param name="recordType">The recordType flags used in the compare.</param>
      /// <returns>
      /// 	<c>true</c> if the specified <see cref="object"/> is equal to this instance; 
      /// otherwise, <c>false</c>.
      /// </returns>
      public override bool Equals(RecordInfo obj, RecordTypes recordType)
      {
         PasswordDefinitionData other = obj as PasswordDefinitionData;
         if (other.IsNull())
         {
            return false;
         }

         bool isEqual = true;
         if (recordType.HasFlag(RecordTypes.Database))
         {
            // Fields are compared only when the Definition flag is set. Without that flag any two
            // instances of this type are equal.
            isEqual &= AccessType == other.AccessType;
            // The order of items matters in the comparison, because the index is the instance
            // position.
            isEqual &= Items.SequenceEqual(other.Items);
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
         return IntHashAlgorithm.GetHashCode(AccessType, Items.GetSequenceHash());
      }

      /// <summary>
      /// Clones the unfrozen.
      /// </summary>
      /// <returns>A copy of the data.</returns>
      protected override RecordInfo CloneUnfrozenOverride()
      {
         return new PasswordDefinitionData()
         {
            AccessType = AccessType,
            m_items = new List<PasswordDefinitionItemData>(Items.Select(x => (PasswordDefinitionItemData)x.CloneUnfrozen())),
         };
      }

      #endregion
   }
}

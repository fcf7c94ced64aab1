/*
 * Holds the rating options and compatible driver lists for one rating code, plus a required
 * virtual device count paired with a defined flag. It is filled while unfrozen, through the
 * exposed dictionaries and the setters. Once frozen, the setters throw through FailIfImmutable and
 * OnFrozen wraps the collections read-only. CloneUnfrozen gives an editable copy, and Equals and
 * GetHashCode cover the same five members.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Utilities;
namespace LORLEVEX.Model.DPI.RatingTable
{
   public class RatingInfoSet : FreezableBase
   {
      /// <summary>
      /// Keyed by the byte rating option value; callers add entries directly until the set is
      /// frozen.
      /// </summary>
      private IDictionary<byte, RatingOption> m_ratingOptions = new Dictionary<byte, RatingOption>();
      private IDictionary<ushort, IList<DriverInfo>> m_compatibleDrivers = new Dictionary<ushort, IList<DriverInfo>>();
      private uint m_ratingCode;
      /// <summary>
      /// Kept apart from RequiredVirtualDevices and compared on its own, so a count of 0 with this
      /// flag false and a count of 0 with it true make unequal sets.
      /// </summary>
      private bool m_requiredVirtualDevicesDefined = false;
      private ushort m_requiredVirtualDevices = 0;

      public IDictionary<byte, RatingOption> RatingOptions
      {
         get { return m_ratingOptions; }
      }

      public IDictionary<ushort, IList<DriverInfo>> CompatibleDrivers
      {
         get { return m_compatibleDrivers; }
      }

      public uint RatingCode
      {
         get { return m_ratingCode; }
         set
         {
            FailIfImmutable();
            m_ratingCode = value;
         }
      }

      public bool RequiredVirtualDevicesDefined
      {
         get { return m_requiredVirtualDevicesDefined; }
         set
         {
            FailIfImmutable();
            m_requiredVirtualDevicesDefined = value;
         }
      }

      public ushort RequiredVirtualDevices
      {
         get { return m_requiredVirtualDevices; }
         set
         {
            FailIfImmutable();
            m_requiredVirtualDevices = value;
         }
      }

      /// <summary>
      /// Rating options are cloned; compatible driver lists are copied, along with the rating code
      /// and the virtual-device fields, so a clone equals its source.
      /// </summary>
      public override IFreezable CloneUnfrozen()
      {
         var result = new RatingInfoSet();

         foreach (var ratingOption in m_ratingOptions)
         {
            result.RatingOptions.Add(ratingOption.Key, (RatingOption)ratingOption.Value.CloneUnfrozen());
         }

         foreach (var drivers in m_compatibleDrivers)
         {
            result.CompatibleDrivers.Add(drivers.Key, new List<DriverInfo>(drivers.Value));
         }

         result.m_ratingCode = m_ratingCode;
         result.m_requiredVirtualDevicesDefined = m_requiredVirtualDevicesDefined;
         result.m_requiredVirtualDevices = m_requiredVirtualDevices;

         return result;
      }

      protected override void OnFrozen()
      {
         base.OnFrozen();

         // Each driver list is wrapped before the dictionary itself, because this loop writes back
         // into m_compatibleDrivers. The keys are copied to a list first so the loop does not
         // enumerate the dictionary it writes into.
         foreach (var key in m_compatibleDrivers.Keys.ToList())
         {
            m_compatibleDrivers[key] = m_compatibleDrivers[key].AsReadOnly();
         }

         m_ratingOptions = m_ratingOptions.AsReadOnly();
         m_compatibleDrivers = m_compatibleDrivers.AsReadOnly();
      }

      public override bool Equals(object obj)
      {
         var other = obj as RatingInfoSet;

         if (other.IsNull())
         {
            return false;
         }

         // Driver lists are compared in order with SequenceEqual2, so the same drivers in a
         // different order make the sets unequal.
         return m_ratingOptions.DictionaryEqual(other.m_ratingOptions)
                && m_compatibleDrivers.DictionaryEqual(other.m_compatibleDrivers, (a, b) => a.SequenceEqual2(b))
                && m_ratingCode == other.m_ratingCode
                && m_requiredVirtualDevicesDefined == other.m_requiredVirtualDevicesDefined
                && m_requiredVirtualDevices == other.m_requiredVirtualDevices;
                
      }

      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(m_ratingOptions.GetDictionaryHash(),
                                             m_compatibleDrivers.GetDictionaryHash(l => l.GetSequenceHash()),
                                             m_ratingCode,
                                             m_requiredVirtualDevicesDefined,
                                             m_requiredVirtualDevices );
      }
   }
}

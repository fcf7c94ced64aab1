/*
 * Holds a parsed rating table: rating info sets keyed by a uint, and localized texts for each duty
 * mode and voltage mode. CloneUnfrozen deep-clones every value into fresh dictionaries. OnFrozen
 * freezes every value before wrapping the three dictionaries read-only, so a frozen table and
 * everything it holds are fixed together.
 */
using System.Collections.Generic;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
   public class RatingTableInfo : FreezableBase
   {
      private IDictionary<uint, RatingInfoSet> m_ratingInfos = new Dictionary<uint, RatingInfoSet>();
      private IDictionary<DutyMode, RatingLocalizedText> m_dutyModeTexts = new Dictionary<DutyMode, RatingLocalizedText>();
      private IDictionary<VoltageMode, RatingLocalizedText> m_voltageModeTexts = new Dictionary<VoltageMode, RatingLocalizedText>();

      public IDictionary<uint, RatingInfoSet> RatingInfos
      {
         get { return m_ratingInfos; }
      }

      public IDictionary<DutyMode, RatingLocalizedText> DutyModeTexts
      {
         get { return m_dutyModeTexts; }
      }

      public IDictionary<VoltageMode, RatingLocalizedText> VoltageModeTexts
      {
         get { return m_voltageModeTexts; }
      }

      public override bool Equals(object obj)
      {
         bool result = true;
         var other = obj as RatingTableInfo;

         if (other.RefEquals(null))
         {
            return false;
         }

         // All three dictionaries must match under SequenceEqual2. Each result is ANDed in, so all
         // three comparisons run even after a mismatch.
         result &= m_ratingInfos.SequenceEqual2(other.RatingInfos);
         result &= m_dutyModeTexts.SequenceEqual2(other.DutyModeTexts);
         result &= m_voltageModeTexts.SequenceEqual2(other.VoltageModeTexts);
         return result;
      }

      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(m_ratingInfos.GetDictionaryHash(),
                                                  m_dutyModeTexts.GetDictionaryHash(),
                                                  m_voltageModeTexts.GetDictionaryHash());
      }

      public override IFreezable CloneUnfrozen()
      {
         var freezableObject = new RatingTableInfo();

         foreach (var ratingInfo in m_ratingInfos)
         {
            // Each value is cloned unfrozen, so editing the copy never touches this table's sets
            // or texts, even when this table is frozen.
            freezableObject.m_ratingInfos.Add(ratingInfo.Key, (RatingInfoSet)ratingInfo.Value.CloneUnfrozen());
         }

         foreach (var ratingInfo in m_dutyModeTexts)
         {
            freezableObject.m_dutyModeTexts.Add(ratingInfo.Key, (RatingLocalizedText)ratingInfo.Value.CloneUnfrozen());
         }

         foreach (var ratingInfo in m_voltageModeTexts)
         {
            freezableObject.m_voltageModeTexts.Add(ratingInfo.Key, (RatingLocalizedText)ratingInfo.Value.CloneUnfrozen());
         }

         return freezableObject;
      }

      protected override void OnFrozen()
      {
         base.OnFrozen();

         // Values are frozen while the dictionaries are still the originals, and wrapping comes
         // last; freezing a RatingInfoSet in turn wraps its own dictionaries.
         foreach (RatingInfoSet ratingInfo in m_ratingInfos.Values)
         {
            ratingInfo.Freeze();
         }

         foreach (var text in m_dutyModeTexts.Values)
         {
            text.Freeze();
         }

         foreach (var text in m_voltageModeTexts.Values)
         {
            text.Freeze();
         }

         m_ratingInfos = m_ratingInfos.AsReadOnly();
         m_dutyModeTexts = m_dutyModeTexts.AsReadOnly();
         m_voltageModeTexts = m_voltageModeTexts.AsReadOnly();
      }
   }
}

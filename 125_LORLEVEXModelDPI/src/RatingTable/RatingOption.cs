/*
 * Describes one rating option: its byte value, voltage and current strings, catalog text, two
 * localized texts and a list of parameter limits. While unfrozen, the setters and the exposed
 * collections are editable. Freezing blocks the setters, freezes both localized texts and wraps
 * the parameter list read-only. CloneUnfrozen builds an editable copy, and Equals and GetHashCode
 * cover all seven fields.
 */
using System.Collections.Generic;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
   public class RatingOption : FreezableBase
   {
      private byte m_ratingOptions;
      /// <summary>
      /// The string fields start empty and their setters reject null, so they never hold null.
      /// </summary>
      private string m_ratingVoltage = string.Empty;
      private string m_ratingCurrent = string.Empty;
      private string m_catalogText = string.Empty;
      private RatingLocalizedText m_ratingText = new RatingLocalizedText();
      private RatingLocalizedText m_descriptiveText = new RatingLocalizedText();
      private IList<RatingParameterData> m_parameters = new List<RatingParameterData>();

      public byte RatingOptions
      {
         get { return m_ratingOptions; }
         set
         {
            FailIfImmutable();
            m_ratingOptions = value;
         }
      }

      public string RatingVoltage
      {
         get { return m_ratingVoltage; }
         set
         {
            // The null check runs before the freeze check, so a null value is rejected by Guard
            // even on a frozen option.
            Guard.ArgumentNotNull(value, "value");
            FailIfImmutable();
            m_ratingVoltage = value;
         }
      }

      public string RatingCurrent
      {
         get { return m_ratingCurrent; }
         set
         {
            Guard.ArgumentNotNull(value, "value");
            FailIfImmutable();
            m_ratingCurrent = value;
         }
      }

      public string CatalogText
      {
         get { return m_catalogText; }
         set
         {
            Guard.ArgumentNotNull(value, "value");
            FailIfImmutable();
            m_catalogText = value;
         }
      }

      public RatingLocalizedText RatingText
      {
         get { return m_ratingText; }
      }

      public RatingLocalizedText DescriptiveText
      {
         get { return m_descriptiveText; }
      }

      public IList<RatingParameterData> Parameters
      {
         get { return m_parameters; }
      }

      public override IFreezable CloneUnfrozen()
      {
         // The initializer goes through the public setters, which is allowed because the new
         // option is not yet frozen. The localized texts get fresh dictionaries, while the
         // parameter list receives the same RatingParameterData instances, whose properties have
         // only private setters.
         var result = new RatingOption()
                      {
                         RatingOptions = RatingOptions,
                         RatingVoltage = RatingVoltage,
                         RatingCurrent = RatingCurrent,
                         CatalogText = CatalogText
                      };

         result.RatingText.AddRange(RatingText);
         result.DescriptiveText.AddRange(DescriptiveText);
         result.Parameters.AddRange(Parameters);

         return result;
      }

      protected override void OnFrozen()
      {
         base.OnFrozen();

         // Freezing both texts fixes their contents along with this option.
         m_ratingText.Freeze();
         m_descriptiveText.Freeze();
         m_parameters =  m_parameters.AsReadOnly();
      }

      public override bool Equals(object obj)
      {
         var other = obj as RatingOption;

         if (other.IsNull())
         {
            return false;
         }

         // Localized texts compare by dictionary contents through RatingLocalizedText.Equals, and
         // parameters compare in list order.
         return m_ratingOptions == other.m_ratingOptions
                && m_ratingVoltage == other.m_ratingVoltage
                && m_ratingCurrent == other.m_ratingCurrent
                && m_catalogText == other.m_catalogText
                && Equals(m_ratingText, other.m_ratingText)
                && Equals(m_descriptiveText, other.m_descriptiveText)
                && m_parameters.SequenceEqual2(other.m_parameters);
      }

      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(m_ratingOptions,
                                             m_ratingVoltage,
                                             m_ratingCurrent,
                                             m_catalogText,
                                             m_ratingText,
                                             m_descriptiveText,
                                             m_parameters.GetSequenceHash());
      }

   }
}

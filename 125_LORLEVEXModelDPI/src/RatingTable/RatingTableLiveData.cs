/*
 * Live rating record with a nullable rating code, rating options and actual rating options. The
 * record type flags passed to Equals decide which fields count for equality.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
   public class RatingTableLiveData : RecordInfo
   {
      private uint? m_ratingCode;
      private byte? m_ratingOptions;
      private byte? m_ratingOptionsActual;

      public uint? RatingCode
      {
         get { return m_ratingCode; }
         set
         {
            FailIfImmutable();
            m_ratingCode = value;
         }
      }

      public byte? RatingOptions
      {
         get { return m_ratingOptions; }
         set
         {
            FailIfImmutable();
            m_ratingOptions = value;
         }
      }

      public byte? RatingOptionsActual
      {
         get { return m_ratingOptionsActual; }
         set
         {
            FailIfImmutable();
            m_ratingOptionsActual = value;
         }
      }

      public override bool Equals(RecordInfo obj, RecordTypes recordType)
      {
         var castObj = obj as RatingTableLiveData;

         if (castObj.IsNull())
         {
            return false;
         }

         // Comparison uses Nullable equality, so null equals null but differs from any value. With
         // neither ConfigNvsData nor VolatileData set, any two instances are equal; with both set,
         // all three fields are compared.
         bool result = true;

         if (recordType.HasFlag(RecordTypes.ConfigNvsData))
         {
            result &= RatingOptions.Equals(castObj.RatingOptions);
            result &= RatingCode.Equals(castObj.RatingCode);
         }

         if (recordType.HasFlag(RecordTypes.VolatileData))
         {
            result &= RatingOptionsActual.Equals(castObj.RatingOptionsActual);
         }

         return result;
      }

      public override int GetHashCode()
      {
         // All three fields are hashed whatever the record type.
         return IntHashAlgorithm.GetHashCode(RatingCode,
                                             RatingOptions,
                                             RatingOptionsActual);
      }

      protected override RecordInfo CloneUnfrozenOverride()
      {
         // The setters accept these values because the new record is not yet frozen.
         return new RatingTableLiveData()
                {
                   RatingCode = RatingCode,
                   RatingOptions = RatingOptions,
                   RatingOptionsActual = RatingOptionsActual
                };
      }
   }
}

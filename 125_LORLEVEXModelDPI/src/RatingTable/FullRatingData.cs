using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
    /// <summary>
    /// A complete set of data for the rating table parameters.
    /// </summary>
    /// <remarks>
    /// Useful when setting rating table parameters, or when reading the combined values from the dpi message.
    /// This data is Immutable, to facilitate compatibiblity with Datum.</remarks>
    public sealed class FullRatingData
    {
        /// <summary> The rating code value. </summary>
        public uint RatingCode { get; private set; }
        /// <summary> The rating options such as voltage mode and duty settings.</summary>
        public byte RatingOptions { get; private set; }

        private FullRatingData()
        {

        }

        /// <summary>
        /// Construct a value with the specified data.
        /// </summary>
        /// <param name="ratingCode">a rating code</param>
        /// <param name="ratingOptions">rating options</param>
        public FullRatingData(uint ratingCode, byte ratingOptions)
        {
            RatingCode = ratingCode;
            RatingOptions = ratingOptions;
        }

        #region Equality

        ///<inheritdoc />
        public override bool Equals(object obj)
        {
            // Any non-FullRatingData object, or null, compares unequal.
            return Equals(obj as FullRatingData);
        }

        ///<inheritdoc />
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(RatingCode, RatingOptions);
        }

        /// <inheritdoc cref="Equals(object)" />
        public bool Equals(FullRatingData other)
        {
            if (other.IsNull())
            {
                return false;
            }

            if(RatingCode != other.RatingCode || RatingOptions != other.RatingOptions)
            {
                return false;
            }

            return true;
        }

        ///<inheritdoc />
        public static bool operator ==(FullRatingData baseValue1, object baseValue2)
        {
            // Reference equality comes first, so two nulls are equal. A null left side against a
            // non-null right side is unequal.
            if ((object)baseValue1 == baseValue2)
            {
                return true;
            }

            if (baseValue1.IsNull())
            {
                return false;
            }

            return baseValue1.Equals(baseValue2 as FullRatingData);
        }

        ///<inheritdoc />
        public static bool operator !=(FullRatingData baseValue1, object baseValue2)
        {
            return !(baseValue1 == baseValue2);
        }

        ///<inheritdoc cref="op_Equality(FullRatingData, object)"/>
        public static bool operator ==(FullRatingData baseValue1, FullRatingData baseValue2)
        {
            if ((object)baseValue1 == (object)baseValue2)
            {
                return true;
            }

            if (baseValue1.IsNull())
            {
                return false;
            }

            return baseValue1.Equals(baseValue2);
        }

        ///<inheritdoc />
        public static bool operator !=(FullRatingData baseValue1, FullRatingData baseValue2)
        {
            return !(baseValue1 == baseValue2);
        }

        #endregion

        /// <summary>
        /// Packs the options byte so that voltage mode is bit 0 and duty mode is bits 1–2. Higher
        /// bits of either input are dropped. Example: voltage 1, duty 2 gives 0x05, and duty 5
        /// packs as 1.
        /// </summary>
        public static byte GetRatingOptions(uint voltageMode, uint dutyMode)
        {
            voltageMode &= 0x01;
            dutyMode <<= 1;
            dutyMode &= 0x06;
            return (byte)(voltageMode | dutyMode);
        }

        public static void GetRatingParameterValues(byte ratingOptions, out uint voltageMode, out uint dutyMode)
        {
            // Inverse of GetRatingOptions: 0x05 yields voltage 1 and duty 2. Bits 3–7 are ignored.
            voltageMode = ratingOptions & 0x01u;
            dutyMode = (uint)ratingOptions & (0x06);
            dutyMode >>= 1;
        }
    }
}

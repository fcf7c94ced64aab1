/*
 * Holds one immutable record of reference and feedback scaling settings. The constructor stores
 * seventeen values, then replaces any zero base, multiplier or divisor with 1, so later scaling
 * never divides by zero. The values are exposed through read-only properties that only the
 * constructor sets. ToString flattens the record into one comma-separated line of hex numbers and
 * unit text. Equals and GetHashCode both work from the same seventeen stored properties, so two
 * records built from the same inputs match and hash alike.
 */
using System;
using System.Globalization;
using System.Text;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    /// <summary>
    /// Single setting reference information for Control States. 
    /// </summary>
    public class ReferenceAndFeedbackInformation
    {
        /// <summary>
        /// Parameters arrive in this order: reference descriptor, preload, maximum, minimum,
        /// multiplier, divisor, base, offset and units, then the feedback set. The feedback set has
        /// no preload, so it takes one fewer value. No argument is checked, and both unit strings
        /// are stored as given.
        /// </summary>
        public ReferenceAndFeedbackInformation(ReferenceDescriptorFlags referenceDescriptor,
                                                   uint referencePreloadValue,
                                                   uint referenceMaximumValue,
                                                   uint referenceMinimumValue,
                                                   UInt16 referenceMultiplier,
                                                   UInt16 referenceDivisor,
                                                   UInt16 referenceBase,
                                                   Int16 referenceOffset,
                                                   string referenceUnits,
                                                   FeedbackDescriptorFlags feedbackDescriptor,
                                                   uint feedbackMaximumValue,
                                                   uint feedbackMinimumValue,
                                                   UInt16 feedbackMultiplier,
                                                   UInt16 feedbackDivisor,
                                                   UInt16 feedbackBase,
                                                   Int16 feedbackOffset,
                                                   string feedbackUnits)
        {
            ReferenceDescriptor = referenceDescriptor;
            ReferencePreloadValue = referencePreloadValue;
            ReferenceMaximumValue = referenceMaximumValue;
            ReferenceMinimumValue = referenceMinimumValue;
            ReferenceMultiplier = referenceMultiplier;
            ReferenceDivisor = referenceDivisor;
            ReferenceBase = referenceBase;
            ReferenceOffset = referenceOffset;
            ReferenceUnits = referenceUnits;

            FeedbackDescriptor = feedbackDescriptor;
            FeedbackMaximumValue = feedbackMaximumValue;
            FeedbackMinimumValue = feedbackMinimumValue;
            FeedbackMultiplier = feedbackMultiplier;
            FeedbackDivisor = feedbackDivisor;
            FeedbackBase = feedbackBase;
            FeedbackOffset = feedbackOffset;
            FeedbackUnits = feedbackUnits;

            //Guard against possible divide by zero, although this should not be possible here since it should already be caught in the Real Time Comm area.
            //In no instance can the base, multiplier, or divisor be zero because it is used to calculate the scaling ability.
            if (FeedbackBase == 0)
            {
                FeedbackBase = 1;
            }

            // The replacement changes the stored value, so a record built with feedbackMultiplier
            // 0 reports FeedbackMultiplier 1. It is Equal to a record built with 1, since Equals
            // sees only the corrected value, and ToString likewise prints 1.
            if (FeedbackMultiplier == 0)
            {
                FeedbackMultiplier = 1;
            }

            if (FeedbackDivisor == 0)
            {
                FeedbackDivisor = 1;
            }

            // The reference side is corrected the same way. Both offsets are left as given,
            // including zero.
            if (ReferenceBase == 0)
            {
                ReferenceBase = 1;
            }

            if (ReferenceMultiplier == 0)
            {
                ReferenceMultiplier = 1;
            }

            if (ReferenceDivisor == 0)
            {
                ReferenceDivisor = 1;
            }
        }

        /// <summary>
        /// Consist of 8 Bytes
        /// </summary>
        public ReferenceDescriptorFlags ReferenceDescriptor
        {
            get;
            // The private setters mean every value, including the corrected scaling factors, is
            // fixed once the constructor returns.
            private set;
        }

        /// <summary>
        /// UInt32
        /// </summary>
        public UInt32 ReferencePreloadValue
        {
            get;
            private set;
        }

        /// <summary>
        /// UInt32
        /// </summary>
        public UInt32 ReferenceMaximumValue
        {
            get;
            private set;
        }

        /// <summary>
        /// UInt32
        /// </summary>
        public UInt32 ReferenceMinimumValue
        {
            get;
            private set;
        }

        /// <summary>
        /// UInt16
        /// </summary>
        public UInt16 ReferenceMultiplier
        {
            get;
            private set;
        }

        /// <summary>
        /// UInt16
        /// </summary>
        public UInt16 ReferenceDivisor
        {
            get;
            private set;
        }

        /// <summary>
        /// UInt16
        /// </summary>
        public UInt16 ReferenceBase
        {
            get;
            private set;
        }

        /// <summary>
        /// Int16
        /// </summary>
        public Int16 ReferenceOffset
        {
            // This value is signed 16-bit. In ToString a negative offset prints as its 16-bit
            // two's complement, so -2 gives FFFE.
            get;
            private set;
        }

        /// <summary>
        /// 4 Bytes, String
        /// </summary>
        public String ReferenceUnits
        {
            get;
            private set;
        }

        /// <summary>
        /// 8 Bytes
        /// </summary>
        public FeedbackDescriptorFlags FeedbackDescriptor
        {
            get;
            private set;
        }

        /// <summary>
        /// UInt32
        /// </summary>
        public uint FeedbackMaximumValue
        {
            get;
            private set;
        }

        /// <summary>
        /// UInt32
        /// </summary>
        public uint FeedbackMinimumValue
        {
            get;
            private set;
        }

        /// <summary>
        /// UInt16
        /// </summary>
        public UInt16 FeedbackMultiplier
        {
            get;
            private set;
        }

        /// <summary>
        /// UInt16
        /// </summary>
        public UInt16 FeedbackDivisor
        {
            get;
            private set;
        }

        /// <summary>
        /// UInt16
        /// </summary>
        public UInt16 FeedbackBase
        {
            get;
            private set;
        }

        /// <summary>
        /// Int16
        /// </summary>
        public Int16 FeedbackOffset
        {
            get;
            private set;
        }

        /// <summary>
        /// Eight bytes, String
        /// </summary>
        public String FeedbackUnits
        {
            get;
            private set;
        }

        /// <summary>
        /// Overrides the generic function to display the data in a meaningful manner.
        /// </summary>
        /// <returns>Data converted into readable string</returns>
        public override string ToString()
        {
            // Each field is appended as text plus a comma, giving seventeen comma-separated
            // fields. Numbers use the hex format without padding, so a preload of 1000 gives 3E8.
            // The invariant culture keeps the output the same on every machine.
            StringBuilder tString = new StringBuilder();
            // Enum hex formatting writes the descriptor's underlying value padded with leading
            // zeros to the full width of its underlying integral type, unlike the unpadded
            // integers that follow.
            tString.Append(ReferenceDescriptor.ToString("X") + ",");
            tString.Append(ReferencePreloadValue.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(ReferenceMaximumValue.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(ReferenceMinimumValue.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(ReferenceMultiplier.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(ReferenceDivisor.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(ReferenceBase.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(ReferenceOffset.ToString("X", CultureInfo.InvariantCulture) + ",");
            // Unit strings are written as stored text, not hex-encoded.
            tString.Append(ReferenceUnits.ToString(CultureInfo.InvariantCulture) + ",");

            tString.Append(FeedbackDescriptor.ToString("X") + ",");
            tString.Append(FeedbackMaximumValue.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(FeedbackMinimumValue.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(FeedbackMultiplier.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(FeedbackDivisor.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(FeedbackBase.ToString("X", CultureInfo.InvariantCulture) + ",");
            tString.Append(FeedbackOffset.ToString("X", CultureInfo.InvariantCulture) + ",");
            // The feedback units close the line with no trailing comma.
            tString.Append(FeedbackUnits.ToString(CultureInfo.InvariantCulture));

            return tString.ToString();
        }

        /// <summary>
        /// Returns false for null or for any object that is not a ReferenceAndFeedbackInformation.
        /// Otherwise it compares all seventeen properties one by one.
        /// </summary>
        public override bool Equals(object obj)
        {
            ReferenceAndFeedbackInformation tType = obj as ReferenceAndFeedbackInformation;
            if (tType == null)
            {
                return false;
            }

            // The unit strings use the string != operator, which compares text by value, so two
            // separately built records with the same units still match. The chain stops at the
            // first difference.
            if (ReferenceDescriptor != tType.ReferenceDescriptor ||
                ReferencePreloadValue != tType.ReferencePreloadValue ||
                ReferenceMaximumValue != tType.ReferenceMaximumValue ||
                ReferenceMinimumValue != tType.ReferenceMinimumValue ||
                ReferenceMultiplier != tType.ReferenceMultiplier ||
                ReferenceDivisor != tType.ReferenceDivisor ||
                ReferenceBase != tType.ReferenceBase ||
                ReferenceOffset != tType.ReferenceOffset ||
                ReferenceUnits != tType.ReferenceUnits ||
                FeedbackDescriptor != tType.FeedbackDescriptor ||
                FeedbackMaximumValue != tType.FeedbackMaximumValue ||
                FeedbackMinimumValue != tType.FeedbackMinimumValue ||
                FeedbackMultiplier != tType.FeedbackMultiplier ||
                FeedbackDivisor != tType.FeedbackDivisor ||
                FeedbackBase != tType.FeedbackBase ||
                FeedbackOffset != tType.FeedbackOffset ||
                FeedbackUnits != tType.FeedbackUnits)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XOR-combines every property. The first seven reference values are combined as unsigned
        /// 32-bit numbers, with the 16-bit ones widened by zero extension, and that result is
        /// converted to int once. The offsets are signed and widen with sign extension, so an
        /// offset of -1 contributes 0xFFFFFFFF and flips every bit. Because only the properties
        /// Equals compares are used, equal records yield equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)((uint)ReferenceDescriptor ^
                         ReferencePreloadValue ^
                         ReferenceMaximumValue ^
                         ReferenceMinimumValue ^
                         ReferenceMultiplier ^
                         ReferenceDivisor ^
                         ReferenceBase) ^
                   ReferenceOffset ^
                   ReferenceUnits.GetHashCode() ^
                   (int)(uint)FeedbackDescriptor ^
                   (int)FeedbackMaximumValue ^
                   (int)FeedbackMinimumValue ^
                   FeedbackMultiplier ^
                   FeedbackDivisor ^
                   FeedbackBase ^
                   FeedbackOffset ^
                   FeedbackUnits.GetHashCode();
        }
    }
}

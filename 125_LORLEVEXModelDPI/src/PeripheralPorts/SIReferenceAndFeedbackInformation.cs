/*
 * Holds a floating-point form of reference and feedback settings: a significant-digit count and a
 * decimal-place count for each side, the preload, maximum and minimum limits as Single values, and
 * the two unit strings. The constructor stores all eleven values without checks or correction, and
 * they are read-only afterwards. Equals compares the eleven properties, and GetHashCode hands the
 * same eleven to IntHashAlgorithm, so both work from one field set.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    /// <summary>
    /// Single setting reference information for Control states. 
    /// </summary>
    public class SIReferenceAndFeedbackInformation
    {   
        /// <summary>
        /// The parameter order groups the four byte counts first, then the five Single limits, then
        /// the units. Callers must follow this order exactly, since several parameters share a type
        /// and a swapped pair would still compile. Unlike ReferenceAndFeedbackInformation, no value
        /// here is replaced, so zero counts and any Single value are kept as given.
        /// </summary>
        public SIReferenceAndFeedbackInformation(Byte referenceSignificantDigits, 
                                                    Byte referenceMaxDecimals,
                                                    Byte feedbackSignificantDigits,
                                                    Byte feedbackMaxDecimals,
                                                    Single referencePreloadValue,
                                                    Single referenceMaximumValue,
                                                    Single referenceMinimumValue,
                                                    Single feedbackMaximumValue,
                                                    Single feedbackMinimumValue,
                                                    String referenceUnits,
                                                    String feedbackUnits)
        {
            ReferenceSignificantDigits = referenceSignificantDigits;
            ReferenceMaxDecimals = referenceMaxDecimals;
            FeedbackSignificantDigits = feedbackSignificantDigits;
            FeedbackMaxDecimals = feedbackMaxDecimals;
            ReferencePreloadValue = referencePreloadValue;
            ReferenceMaximumValue = referenceMaximumValue;
            ReferenceMinimumValue = referenceMinimumValue;
            FeedbackMaximumValue = feedbackMaximumValue;
            FeedbackMinimumValue = feedbackMinimumValue;
            ReferenceUnits = referenceUnits;
            FeedbackUnits = feedbackUnits;
        }

        /// <summary>
        /// Byte
        /// </summary>
        public Byte ReferenceSignificantDigits
        {
            get;
            // Only the constructor sets this, so each instance keeps its values for its lifetime.
            private set;
        }

        /// <summary>
        /// Byte
        /// </summary>
        public Byte ReferenceMaxDecimals
        {
            get;
            private set;
        }

        /// <summary>
        /// Byte
        /// </summary>
        public Byte FeedbackSignificantDigits
        {
            get;
            private set;
        }

        /// <summary>
        /// Byte
        /// </summary>
        public Byte FeedbackMaxDecimals
        {
            get;
            private set;
        }

        /// <summary>
        /// Single
        /// </summary>
        public Single ReferencePreloadValue
        {
            // This is held as Single, so a value such as 0.1 is stored as the nearest binary
            // fraction. Equals compares that stored value exactly.
            get;
            private set;
        }

        /// <summary>
        /// Single
        /// </summary>
        public Single ReferenceMaximumValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Single
        /// </summary>
        public Single ReferenceMinimumValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Single
        /// </summary>
        public Single FeedbackMaximumValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Single
        /// </summary>
        public Single FeedbackMinimumValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Consists of eight bytes, String
        /// </summary>
        public String ReferenceUnits
        {
            get;
            private set;
        }

        /// <summary>
        /// Consists of 8 bytes, String
        /// </summary>
        public String FeedbackUnits
        {
            get;
            private set;
        }

        /// <summary>
        /// Passes the same eleven properties that Equals compares, in declaration order, to
        /// IntHashAlgorithm.GetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                ReferenceSignificantDigits,
                ReferenceMaxDecimals,
                FeedbackSignificantDigits,
                FeedbackMaxDecimals,
                ReferencePreloadValue,
                ReferenceMaximumValue,
                ReferenceMinimumValue,
                FeedbackMaximumValue,
                FeedbackMinimumValue,
                ReferenceUnits,
                FeedbackUnits);
        }

        public override bool Equals(object obj)
        {
            SIReferenceAndFeedbackInformation tType = obj as SIReferenceAndFeedbackInformation;
            // Null, or an object of any other type, is never equal.
            if( tType == null )
            {
                return false;
            }

            // The && chain stops at the first mismatch. Single values are compared with ==, so 0.0
            // and -0.0 count as equal. Strings are compared by text, and two null unit strings
            // match.
            return ReferenceSignificantDigits == tType.ReferenceSignificantDigits &&
                ReferenceMaxDecimals == tType.ReferenceMaxDecimals &&
                FeedbackSignificantDigits == tType.FeedbackSignificantDigits &&
                FeedbackMaxDecimals == tType.FeedbackMaxDecimals &&
                ReferencePreloadValue == tType.ReferencePreloadValue &&
                ReferenceMaximumValue == tType.ReferenceMaximumValue &&
                ReferenceMinimumValue == tType.ReferenceMinimumValue &&
                FeedbackMaximumValue == tType.FeedbackMaximumValue &&
                FeedbackMinimumValue == tType.FeedbackMinimumValue &&
                ReferenceUnits == tType.ReferenceUnits &&
                FeedbackUnits == tType.FeedbackUnits;
        }
    }
}

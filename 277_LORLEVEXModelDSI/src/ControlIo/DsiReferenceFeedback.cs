using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;
using System;
using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.Model.DSI.ControlIo
{
    /// <summary>
    /// Immutable description of a drive's speed reference and feedback: the parameter descriptor,
    /// units and 16-bit limits of each, plus the reference preload. Holds raw drive values as Int32
    /// and converts them to and from scaled engineering-unit values.
    /// </summary>
    public class DsiReferenceFeedback
    {
        public DsiParameterDescriptor FeedbackDescriptor { get; private set; }
        public string FeedbackUnits { get; private set; }
        public int FeedbackMinimum { get; private set; }
        public int FeedbackMaximum { get; private set; }

        public DsiParameterDescriptor ReferenceDescriptor { get; private set; }
        public string ReferenceUnits { get; private set; }
        public int ReferenceMinimum { get; private set; }
        public int ReferenceMaximum { get; private set; }
        public int ReferencePreload { get; private set; }

        /// <summary>
        /// The limits arrive as raw 16-bit words. Whether each word is read as signed or unsigned
        /// depends on its descriptor's parameter type, so the same bits can give different limits.
        /// </summary>
        public DsiReferenceFeedback(DsiParameterDescriptor feedbackDescriptor, string feedbackUnits, 
                                    UInt16 feedbackMinumum, UInt16 feedbackMaximum,
                                    DsiParameterDescriptor referenceDescriptor, string referenceUnits, 
                                    UInt16 referenceMinimum, UInt16 referenceMaximum, UInt16 referencePreload)
        {
            // All four arguments are required. Equals and the scaling methods dereference the
            // descriptors and never check them again.
            Guard.ArgumentNotNull(feedbackDescriptor, "feedbackDescriptor");
            Guard.ArgumentNotNull(referenceDescriptor, "referenceDescriptor");
            Guard.ArgumentNotNull(feedbackUnits, "feedbackUnits");
            Guard.ArgumentNotNull(referenceUnits, "referenceUnits");

            FeedbackDescriptor = feedbackDescriptor;
            FeedbackUnits = feedbackUnits;

            //We have to test for signed...
            if (FeedbackDescriptor.ParameterType == DsiParameterType.SignedShort)
            {
                // Reinterprets the raw word as two's complement, so 0xFFFF becomes -1 instead of
                // 65535. Removing the Int16 cast would turn every negative signed limit into a
                // large positive one.
                FeedbackMinimum = (Int16)feedbackMinumum;
                FeedbackMaximum = (Int16)feedbackMaximum;
            }
            else
            {
                // Unsigned types are widened unchanged, keeping the range 0..65535.
                FeedbackMinimum = feedbackMinumum;
                FeedbackMaximum = feedbackMaximum;
            }

            ReferenceDescriptor = referenceDescriptor;
            ReferenceUnits = referenceUnits;
            // The reference side is decoded independently of the feedback side, so one can be
            // signed while the other is unsigned.
            if (ReferenceDescriptor.ParameterType == DsiParameterType.SignedShort)
            {
                ReferenceMinimum = (Int16)referenceMinimum;
                ReferenceMaximum = (Int16)referenceMaximum;
                // The preload follows the same signed/unsigned rule as the reference limits.
                ReferencePreload = (Int16)referencePreload;
            }
            else
            {
                ReferenceMinimum = referenceMinimum;
                ReferenceMaximum = referenceMaximum;
                ReferencePreload = referencePreload;
            }
        }


        /// <summary>
        /// Value equality over every descriptor, limit and unit field. Any field added to the class
        /// must also be added here and to GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            DsiReferenceFeedback def = obj as DsiReferenceFeedback;

            // A null argument, or an object of another type (the "as" cast gives null), compares
            // unequal.
            if (def.IsNull())
                return false;

            return this.FeedbackDescriptor.Equals(def.FeedbackDescriptor)
                && this.FeedbackMaximum == def.FeedbackMaximum
                && this.FeedbackMinimum == def.FeedbackMinimum
                && this.FeedbackUnits == def.FeedbackUnits
                && this.ReferenceDescriptor.Equals(def.ReferenceDescriptor)
                && this.ReferenceMaximum == def.ReferenceMaximum
                && this.ReferenceMinimum == def.ReferenceMinimum
                && this.ReferencePreload == def.ReferencePreload
                && this.ReferenceUnits == def.ReferenceUnits;
        }

        [SuppressMessage("Microsoft.Usage", "CA2335:OverrideGetHashCodeOnOverridingEquals",
        Justification="Provided by C# 4 compiler.")]
        public override int GetHashCode()
        {
            // Hashes exactly the fields Equals compares, so equal instances always get equal
            // hashes.
            return IntHashAlgorithm.GetHashCode(FeedbackDescriptor,
                                                FeedbackMaximum,
                                                FeedbackMinimum,
                                                FeedbackUnits,
                                                ReferenceDescriptor,
                                                ReferenceMaximum,
                                                ReferenceMinimum,
                                                ReferencePreload,
                                                ReferenceUnits);
        }

        /// <summary>
        /// Reference absolute lower limit as an Int32Float.
        /// </summary>
        public Int32Float ReferenceLimitMin
        {
            get
            {
                // Gives the absolute range the 16-bit type can hold, not the configured
                // ReferenceMinimum. A signed type gives -32768, otherwise 0.
                if (ReferenceDescriptor.ParameterType == DsiParameterType.SignedShort)
                    return new Int32Float { Int32 = Int16.MinValue };
                else
                    return new Int32Float { Int32 = UInt16.MinValue };
            }
        }

        /// <summary>
        /// Reference absolute upper limit as an Int32Float.
        /// </summary>
        public Int32Float ReferenceLimitMax
        {
            get
            {
                // A signed type gives 32767, otherwise 65535.
                if (ReferenceDescriptor.ParameterType == DsiParameterType.SignedShort)
                    return new Int32Float { Int32 = Int16.MaxValue };
                else
                    return new Int32Float { Int32 = UInt16.MaxValue };
            }
        }

        #region Reference scalers
        /// <summary>
        /// Returns the Datum&lt;Int32Float&gt; for an internal value in the 16-bit (as Int32) format the
        /// drive used, along with the dimensionless-scaled string version, and the calling-application's 
        /// (typically UTC) Date/Time.
        /// </summary>
        /// <param name="internalValue">16-bit internal value as an Int32 representing Int16 or UInt16.</param>
        /// <param name="utcTimeStamp">Typically the UTC DateTime.</param>
        /// <returns>The Datum&lt;Int32Float&gt; for the reference data.</returns>
        public Datum<Int32Float> GetReferenceData(Int32Float internalValue, DateTime utcTimeStamp)
        {
            // The parameter type decides how the raw value is rendered as text, for example as
            // signed or unsigned.
            DsiInternalValue value = new DsiInternalValue(internalValue.Int32, ReferenceDescriptor.ParameterType);

            // The raw Int32 is stored both as the value and as the numeric form. No scaling is
            // applied.
            return new Datum<Int32Float>(internalValue, value.ToString(), internalValue.Int32, utcTimeStamp);
        }

        /// <summary>
        /// Returns the Datum&lt;double&gt; for an already properly scaled value, along with the unit-scaled string
        /// version, and the calling-application's (typically UTC) Date/Time.
        /// </summary>
        /// <param name="scaledValue">Value, already scaled.</param>
        /// <param name="utcTimeStamp">Typically the UTC DateTime.</param>
        /// <returns>The Datum&lt;double&gt; for the reference data.</returns>
        public Datum<double> GetReferenceData(double scaledValue, DateTime utcTimeStamp)
        {
            // The divisor is passed only for formatting the text. The value itself is taken as
            // already scaled and is not changed.
            DsiScaledValue value = new DsiScaledValue(scaledValue, ReferenceDescriptor.ParameterType,
                                                      ReferenceDescriptor.ScaleDivisor);
            return new Datum<double>(scaledValue, value.ToString(), scaledValue, utcTimeStamp);
        }

        /// <summary>
        /// Returns a Datum&lt;double&gt; for a Datum&lt;Int32Float&gt;.
        /// </summary>
        /// <param name="internalData">Internal Datum.</param>
        /// <returns>Scaled Datum.</returns>
        public Datum<double> GetReferenceScaled(Datum<Int32Float> internalData)
        {
            Guard.ArgumentNotNull(internalData, "internalData");

            DsiInternalValue internalValue = new DsiInternalValue(internalData.Value.Int32,
                                                                  ReferenceDescriptor.ParameterType);
            // Converts raw to engineering units with the descriptor's base, multiplier, divisor
            // and offset. The result keeps the input's timestamp, not the current time.
            DsiScaledValue scaledValue = internalValue.ScaleValue(ReferenceDescriptor.ScaleBase,
                                                                  ReferenceDescriptor.ScaleMultiplier,
                                                                  ReferenceDescriptor.ScaleDivisor,
                                                                  ReferenceDescriptor.ScaleOffset);

            return new Datum<double>(scaledValue.Value, scaledValue.ToString(),
                                     scaledValue.Value, internalData.UtcTimeStamp);
        }

        /// <summary>
        /// Tries to return a Datum&lt;Int32Float&gt; for a Datum&lt;double&gt;.
        /// </summary>
        /// <param name="scaledData">Scaled Datum.</param>
        /// <param name="internalData">Internal Datum.</param>
        /// <returns>Success result if successful.</returns>
        public Result TryGetReferenceInternal(Datum<double> scaledData, out Datum<Int32Float> internalData)
        {
            // The inverse of GetReferenceScaled. A scaled value that cannot be mapped back to a
            // valid internal value is reported through the Result, not thrown.
            DsiScaledValue scaled = new DsiScaledValue(scaledData.Value, ReferenceDescriptor.ParameterType,
                                                       ReferenceDescriptor.ScaleDivisor);

            DsiInternalValue internalValue;
            Result res = scaled.TryUnscaleValue(ReferenceDescriptor.ScaleBase,
                                                ReferenceDescriptor.ScaleMultiplier,
                                                ReferenceDescriptor.ScaleDivisor,
                                                ReferenceDescriptor.ScaleOffset,
                                                out internalValue);

            if (!res.IsSuccess())
            {
                // On failure the out value is null and the unscale Result is returned unchanged,
                // so callers must check the Result before using the out value.
                internalData = null;
                return res;
            }

            internalData = new Datum<Int32Float>(new Int32Float { Int32 = internalValue.Value },
                                                 internalValue.ToString(), internalValue.Value,
                                                 scaledData.UtcTimeStamp);
            return Result.GetSuccessResult();
        }

        public Datum<Int32Float> GetReferenceData(DatumVariant trendValue, DateTime utcTimeStamp)
        {
            Int32Float value;
            // Trend samples are 64-bit. Casting to Int16 or UInt16 keeps only the low 16 bits, so
            // the stored value always stays within ReferenceLimitMin..ReferenceLimitMax. For
            // example, a signed sample of 65535 becomes -1.
            if (ReferenceDescriptor.ParameterType == DsiParameterType.SignedShort)
                value = new Int32Float { Int32 = (Int16)trendValue.Int_64 };
            else
                value = new Int32Float { Int32 = (UInt16)trendValue.UInt_64 };

            return GetReferenceData(value, utcTimeStamp);
        }

        /// <summary>
        /// Given an internal string value, convert it into a Datum&lt;Int32Float&gt;.
        /// </summary>
        public Result TryGetReferenceData(string valueString, DateTime utcTimeStamp, out Datum<Int32Float> data)
        {
            //Internal strings are already properly scaled, so just pick off the number.
            DsiInternalValue parsedValue;
            // The parse result is ignored, and this method always reports success. Whatever
            // parsedValue holds after the call is used as-is.
            DsiParameterItem.TryParseInternalValue(valueString, ReferenceDescriptor, out parsedValue);

            data = new Datum<Int32Float>(new Int32Float { Int32 = parsedValue.Value },
                                         parsedValue.ToString(), parsedValue.Value, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Given a unit-scaled string value, convert it into a Datum&lt;double&gt;.
        /// </summary>
        /// <returns>Result.</returns>
        public Result TryGetReferenceData(string valueString, DateTime utcTimeStamp, out Datum<double> data)
        {
            double d;
            // Uses the current culture's number format, so a decimal separator that differs from
            // the culture's makes the parse fail.
            if (!Double.TryParse(valueString, out d))
            {
                data = null;
                // On a parse failure the out value is null and a not-a-number Result naming the
                // input string is returned.
                return CommonStrings.NotANumberError(valueString);
            }

            // The parsed number is treated as already scaled; no unscaling happens here.
            data = GetReferenceData(d, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #endregion

        #region Feedback scalers
        /// <summary>
        /// Feedback absolute lower limit as an Int32Float.
        /// </summary>
        public Int32Float FeedbackLimitMin
        {
            get
            {
                // Same rule as ReferenceLimitMin, but based on the feedback descriptor's type.
                if (FeedbackDescriptor.ParameterType == DsiParameterType.SignedShort)
                    return new Int32Float { Int32 = Int16.MinValue };
                else
                    return new Int32Float { Int32 = UInt16.MinValue };
            }
        }

        /// <summary>
        /// Feedback absolute upper limit as an Int32Float.
        /// </summary>
        public Int32Float FeedbackLimitMax
        {
            get
            {
                if (FeedbackDescriptor.ParameterType == DsiParameterType.SignedShort)
                    return new Int32Float { Int32 = Int16.MaxValue };
                else
                    return new Int32Float { Int32 = UInt16.MaxValue };
            }
        }

        /// <summary>
        /// Returns the Datum&lt;Int32Float&gt; for an internal value in the 16-bit (as Int32) format
        /// the drive uses, along with the dimensionless-scaled string version, and the calling-application's 
        /// (typically UTC) Date/Time.
        /// </summary>
        /// <param name="internalValue">16-bit internal value as an Int32 representing Int16 or UInt16.</param>
        /// <param name="utcTimeStamp">Typically the UTC DateTime.</param>
        /// <returns>The Datum&lt;Int32Float&gt; for the feedback data.</returns>
        public Datum<Int32Float> GetFeedbackData(Int32Float internalValue, DateTime utcTimeStamp)
        {
            // Mirrors GetReferenceData, using the feedback descriptor's type for formatting.
            DsiInternalValue value = new DsiInternalValue(internalValue.Int32, FeedbackDescriptor.ParameterType);

            return new Datum<Int32Float>(internalValue, value.ToString(), internalValue.Int32, utcTimeStamp);
        }

        /// <summary>
        /// Returns the Datum&lt;double&gt; for an already properly scaled value, along with the unit-scaled
        /// string version, and the calling-application's (typically UTC) Date/Time.
        /// </summary>
        /// <param name="scaledValue">Value, already scaled.</param>
        /// <param name="utcTimeStamp">Typically the UTC DateTime.</param>
        /// <returns>The Datum&lt;double&gt; for the feedback data.</returns>
        public Datum<double> GetFeedbackData(double scaledValue, DateTime utcTimeStamp)
        {
            DsiScaledValue value = new DsiScaledValue(scaledValue, FeedbackDescriptor.ParameterType,
                                                      FeedbackDescriptor.ScaleDivisor);
            return new Datum<double>(scaledValue, value.ToString(), scaledValue, utcTimeStamp);
        }

        /// <summary>
        /// Returns a Datum&lt;double&gt; for a Datum&lt;Int32Float&gt;.
        /// </summary>
        /// <param name="internalData">Internal Datum.</param>
        /// <returns>Scaled Datum.</returns>
        public Datum<double> GetFeedbackScaled(Datum<Int32Float> internalData)
        {
            Guard.ArgumentNotNull(internalData, "internalData");

            DsiInternalValue internalValue = new DsiInternalValue(internalData.Value.Int32,
                                                                  FeedbackDescriptor.ParameterType);
            // Converts raw to engineering units with the feedback descriptor's scaling constants.
            // The input timestamp is carried over.
            DsiScaledValue scaledValue = internalValue.ScaleValue(FeedbackDescriptor.ScaleBase,
                                                                  FeedbackDescriptor.ScaleMultiplier,
                                                                  FeedbackDescriptor.ScaleDivisor,
                                                                  FeedbackDescriptor.ScaleOffset);

            return new Datum<double>(scaledValue.Value, scaledValue.ToString(),
                                     scaledValue.Value, internalData.UtcTimeStamp);
        }

        /// <summary>
        /// Tries to return a Datum&lt;Int32Float&gt; for a Datum&lt;double&gt;.
        /// </summary>
        /// <param name="scaledData">Scaled Datum.</param>
        /// <param name="internalData">Internal Datum.</param>
        /// <returns>Success result if successful.</returns>
        public Result TryGetFeedbackInternal(Datum<double> scaledData, out Datum<Int32Float> internalData)
        {
            // Inverse of GetFeedbackScaled. On failure the out value is null and the Result
            // explains why.
            DsiScaledValue scaled = new DsiScaledValue(scaledData.Value, FeedbackDescriptor.ParameterType,
                                                       FeedbackDescriptor.ScaleDivisor);

            DsiInternalValue internalValue;
            Result res = scaled.TryUnscaleValue(FeedbackDescriptor.ScaleBase,
                                                FeedbackDescriptor.ScaleMultiplier,
                                                FeedbackDescriptor.ScaleDivisor,
                                                FeedbackDescriptor.ScaleOffset,
                                                out internalValue);

            if (!res.IsSuccess())
            {
                internalData = null;
                return res;
            }

            internalData = new Datum<Int32Float>(new Int32Float { Int32 = internalValue.Value },
                                                 internalValue.ToString(), internalValue.Value,
                                                 scaledData.UtcTimeStamp);
            return Result.GetSuccessResult();
        }

        public Datum<Int32Float> GetFeedbackData(DatumVariant trendValue, DateTime utcTimeStamp)
        {
            Int32Float value;
            // Truncates the 64-bit trend sample to 16 bits according to the feedback type, the
            // same way as the reference overload.
            if (FeedbackDescriptor.ParameterType == DsiParameterType.SignedShort)
                value = new Int32Float { Int32 = (Int16)trendValue.Int_64 };
            else
                value = new Int32Float { Int32 = (UInt16)trendValue.UInt_64 };

            return GetFeedbackData(value, utcTimeStamp);
        }

        /// <summary>
        /// Given an internal string value, convert it into a Datum&lt;Int32Float&gt;.
        /// </summary>
        public Result TryGetFeedbackData(string valueString, DateTime utcTimeStamp, out Datum<Int32Float> data)
        {
            //Internal strings are already properly scaled, so just pick off the number.
            DsiInternalValue parsedValue;
            // As in the reference overload, the parse result is discarded and success is always
            // returned.
            DsiParameterItem.TryParseInternalValue(valueString, FeedbackDescriptor, out parsedValue);

            data = new Datum<Int32Float>(new Int32Float { Int32 = parsedValue.Value },
                                         parsedValue.ToString(), parsedValue.Value, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Given a unit-scaled string value, convert it into a Datum&lt;double&gt;.
        /// </summary>
        /// <returns>Result.</returns>
        public Result TryGetFeedbackData(string valueString, DateTime utcTimeStamp, out Datum<double> data)
        {
            double d;
            // The parse uses the current culture. A non-numeric string yields a null out value and
            // an error Result.
            if (!Double.TryParse(valueString, out d))
            {
                data = null;
                return CommonStrings.NotANumberError(valueString);
            }

            data = GetFeedbackData(d, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #endregion
    }
}

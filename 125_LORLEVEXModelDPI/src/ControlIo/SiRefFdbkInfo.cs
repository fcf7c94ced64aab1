/*
 * Adapts an SI reference and feedback block where every value is a float, so raw and scaled values
 * differ only in width: a raw Int32Float is read through its Float view and widened to double, and
 * a scaled double is narrowed back to float. No base, multiplier, divisor or offset is applied,
 * and display strings come from the block's significant-digit and maximum-decimal settings through
 * a culture-aware ToString overload. Limits and internal type are fixed rather than read from a
 * descriptor. Reference and feedback members mirror each other and differ only in which fields of
 * Info they use.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
	public class SiRefFdbkInfo : IReferenceFeedbackInfo
	{
		public SIReferenceAndFeedbackInformation Info { get; }

		public SiRefFdbkInfo(SIReferenceAndFeedbackInformation info)
		{
			Info = info;
		}
		public bool IsSi { get { return true; } }

		/// <summary>
		/// Preload, minimum and maximum are stored as floats and wrapped through the Float view.
		/// </summary>
		public Int32Float ReferencePreload => new Int32Float { Float = Info.ReferencePreloadValue };
		public Int32Float ReferenceMinimum => new Int32Float { Float = Info.ReferenceMinimumValue };
		public Int32Float ReferenceMaximum => new Int32Float { Float = Info.ReferenceMaximumValue };
		public string ReferenceUnits => Info.ReferenceUnits;

		/// <summary>
		/// The limits are the full float range, whatever the configured minimum and maximum.
		/// </summary>
		public Int32Float ReferenceLimitMin => new Int32Float {Float = float.MinValue};

		public Int32Float ReferenceLimitMax => new Int32Float {Float = float.MaxValue};
		
		/// <summary>
		/// Always (Single, true), so callers read the Float view.
		/// </summary>
		public Tuple<DpiParameterType, bool> ReferenceInternalParameterType => new Tuple<DpiParameterType, bool>(DpiParameterType.Single, true);

		/// <summary>
		/// The trend value is the float widened to double, and the display string is formatted from
		/// that double.
		/// </summary>
		public Datum<Int32Float> GetReferenceData(Int32Float internalValue, DateTime utcTimeStamp)
		{
			double refData = internalValue.Float;
			var referenceFormattedString = refData.ToString(CultureInfo.CurrentCulture, Info.ReferenceSignificantDigits, Info.ReferenceMaxDecimals);
			return new Datum<Int32Float>(internalValue, referenceFormattedString, refData, utcTimeStamp);
		}

		public Datum<double> GetReferenceData(double scaledValue, DateTime utcTimeStamp)
		{
			string referenceFormattedString = scaledValue.ToString(CultureInfo.CurrentCulture, Info.ReferenceSignificantDigits, Info.ReferenceMaxDecimals);
			return new Datum<double>(scaledValue, referenceFormattedString, scaledValue, utcTimeStamp);
		}

		/// <summary>
		/// No scaling happens: the scaled value equals the raw float, under the original time
		/// stamp; a null datum is rejected first.
		/// </summary>
		public Datum<double> GetReferenceScaled(Datum<Int32Float> internalData)
		{
			Guard.ArgumentNotNull(internalData, "internalData");
			return GetReferenceData(internalData.Value.Float, internalData.UtcTimeStamp);
		}

		/// <summary>
		/// Rejects doubles outside the float range before narrowing, so 1e39 or infinity gives null
		/// data and "scaled value out of range"; NaN fails neither comparison and passes through.
		/// In range, the cast rounds to the nearest float, for example 0.1.
		/// </summary>
		public Result TryGetReferenceInternal(Datum<double> scaledData, out Datum<Int32Float> internalData)
		{
			if (scaledData.Value > float.MaxValue || scaledData.Value < float.MinValue)
			{
				internalData = null;
				return new Result("scaled value out of range");
			}

			internalData = GetReferenceData(new Int32Float { Float = (float)scaledData.Value }, scaledData.UtcTimeStamp);
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// Only the variant's Double field is read.
		/// </summary>
		public Datum<Int32Float> GetReferenceData(DatumVariant trendValue, DateTime utcTimeStamp)
		{
			return GetReferenceData(new Int32Float {Float = (float)trendValue.Double}, utcTimeStamp);
		}

		/// <summary>
		/// Parses through the double overload below, then narrows to float for the raw value while
		/// keeping the string and trend value built from the unnarrowed double.
		/// </summary>
		public Result TryGetReferenceData(string valueString, DateTime utcTimeStamp, out Datum<Int32Float> data)
		{
			Datum<double> scaledData;
			Result result = TryGetReferenceData(valueString, utcTimeStamp, out scaledData);
			if (!result.IsSuccess())
			{
				data = null;
				return result;
			}
			data = new Datum<Int32Float>(new Int32Float { Float = (float)scaledData.Value }, scaledData.String, scaledData.TrendValue, utcTimeStamp);
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// double.TryParse uses the current culture; failure gives null data and an "Unable to
		/// parse" Result.
		/// </summary>
		public Result TryGetReferenceData(string valueString, DateTime utcTimeStamp, out Datum<double> data)
		{
			double referenceData;
			bool parseOk = double.TryParse(valueString, out referenceData);
			if (!parseOk)
			{
				data = null;
				return new Result("Unable to parse");
			}

			data = GetReferenceData(referenceData, utcTimeStamp);
			return Result.GetSuccessResult();
		}

		public Int32Float FeedbackMinimum => new Int32Float { Float = Info.FeedbackMinimumValue };
		public Int32Float FeedbackMaximum => new Int32Float { Float = Info.FeedbackMaximumValue };
		public string FeedbackUnits => Info.FeedbackUnits;
		public Int32Float FeedbackLimitMin => new Int32Float {Float = float.MinValue};
		public Int32Float FeedbackLimitMax => new Int32Float {Float = float.MaxValue};
		public Tuple<DpiParameterType, bool> FeedbackInternalParameterType => new Tuple<DpiParameterType, bool>(DpiParameterType.Single, true);

		/// <summary>
		/// Same as the reference raw conversion, formatted with the feedback digit settings.
		/// </summary>
		public Datum<Int32Float> GetFeedbackData(Int32Float internalValue, DateTime utcTimeStamp)
		{
			double feedbackData = internalValue.Float;
			var feedbackFormattedString = feedbackData.ToString(CultureInfo.CurrentCulture, Info.FeedbackSignificantDigits, Info.FeedbackMaxDecimals);
			return new Datum<Int32Float>(internalValue, feedbackFormattedString, feedbackData, utcTimeStamp);
		}

		public Datum<double> GetFeedbackData(double scaledValue, DateTime utcTimeStamp)
		{
			string feedbackFormattedString = scaledValue.ToString(CultureInfo.CurrentCulture, Info.FeedbackSignificantDigits, Info.FeedbackMaxDecimals);
			return new Datum<double>(scaledValue, feedbackFormattedString, scaledValue, utcTimeStamp);
		}

		public Datum<double> GetFeedbackScaled(Datum<Int32Float> internalData)
		{
			Guard.ArgumentNotNull(internalData, "internalData");
			return GetFeedbackData(internalData.Value.Float, internalData.UtcTimeStamp);
		}

		/// <summary>
		/// The same float-range check as TryGetReferenceInternal, with NaN again passing.
		/// </summary>
		public Result TryGetFeedbackInternal(Datum<double> scaledData, out Datum<Int32Float> internalData)
		{
			if (scaledData.Value > float.MaxValue || scaledData.Value < float.MinValue)
			{
				internalData = null;
				return new Result("scaled value out of range");
			}

			internalData = GetFeedbackData(new Int32Float { Float = (float)scaledData.Value }, scaledData.UtcTimeStamp);
			return Result.GetSuccessResult();
		}
		public Datum<Int32Float> GetFeedbackData(DatumVariant trendValue, DateTime utcTimeStamp)
		{
			return GetFeedbackData(new Int32Float {Float = (float)trendValue.Double}, utcTimeStamp);
		}
		/// <summary>
		/// Equal only to another SiRefFdbkInfo whose Info is equal; GetHashCode also uses Info, so
		/// equal objects hash alike.
		/// </summary>
		public override bool Equals(Object obj)
		{
			var other = obj as SiRefFdbkInfo;
			return other.IsNull() ? false : Info.Equals(other.Info);
		}

		public override int GetHashCode() { return Info.GetHashCode(); } 
	}
}

/*
 * Adapts a reference and feedback information block to IReferenceFeedbackInfo, converting between
 * raw 32-bit values, engineering-unit doubles, display strings and trend values. Each conversion
 * first casts the stored descriptor to DpiParameterDescriptor and uses its parameter type and sign
 * flag to decide whether an Int32Float is read through its Float, Int32 or UInt32 view.
 * Raw-to-scaled goes through DpiParameterData.ScaleValue with the block's base, multiplier,
 * divisor and offset, and scaled-to-raw through TryUnscaleValue with those same four values. The
 * reference and feedback halves mirror each other and differ only in which descriptor and scaling
 * fields of Info they read.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
	public class DpiRefFdbkInfo : IReferenceFeedbackInfo
	{
		public ReferenceAndFeedbackInformation Info { get; }

		public DpiRefFdbkInfo(ReferenceAndFeedbackInformation info)
		{
			Info = info;
		}
		/// <summary>
		/// Always false here; limits and formatting come from the descriptor's type, sign flag and
		/// decimal places.
		/// </summary>
		public bool IsSi => false;

		/// <summary>
		/// These values are stored as unsigned words and wrapped through the UInt32 view; callers
		/// pick the Float or Int32 view to match ReferenceInternalParameterType.
		/// </summary>
		public Int32Float ReferencePreload => new Int32Float { UInt32 = Info.ReferencePreloadValue };
		public Int32Float ReferenceMinimum => new Int32Float { UInt32 = Info.ReferenceMinimumValue };
		public Int32Float ReferenceMaximum => new Int32Float { UInt32 = Info.ReferenceMaximumValue };
		public string ReferenceUnits => Info.ReferenceUnits;

		/// <summary>
		/// The limit is the full range of the descriptor's storage type, not the configured
		/// ReferenceMinimum: float.MinValue for Single, int.MinValue when the sign flag is set,
		/// otherwise 0. Single is tested before the sign flag, so a signed Single still gets the
		/// float limit.
		/// </summary>
		public Int32Float ReferenceLimitMin
		{
			get
			{
				var refDesc = (DpiParameterDescriptor)Info.ReferenceDescriptor;
				if (refDesc.ParameterType() == DpiParameterType.Single)
					return new Int32Float {Float = float.MinValue};
				if (refDesc.HasFlag(DpiParameterDescriptor.SignType))
					return new Int32Float {Int32 = int.MinValue};
				return new Int32Float {UInt32 = 0};
			}
		}

		/// <summary>
		/// Upper counterpart, chosen in the same order: float.MaxValue, int.MaxValue, otherwise
		/// uint.MaxValue.
		/// </summary>
		public Int32Float ReferenceLimitMax
		{
			get
			{
				var refDesc = (DpiParameterDescriptor)Info.ReferenceDescriptor;
				if (refDesc.ParameterType() == DpiParameterType.Single)
					return new Int32Float {Float = float.MaxValue};
				if (refDesc.HasFlag(DpiParameterDescriptor.SignType))
					return new Int32Float {Int32 = int.MaxValue};
				return new Int32Float {UInt32 = uint.MaxValue};
			}
		}

		/// <summary>
		/// Pairs the descriptor's parameter type with its sign flag so callers can choose the
		/// matching Int32Float view.
		/// </summary>
		public Tuple<DpiParameterType, bool> ReferenceInternalParameterType
		{
			get
			{
				var refDesc = (DpiParameterDescriptor)Info.ReferenceDescriptor;
				return new Tuple<DpiParameterType, bool>(refDesc.ParameterType(), refDesc.HasFlag(DpiParameterDescriptor.SignType));
			}
		}

		/// <summary>
		/// Builds a datum from a raw value: the display string comes from DpiParameterData
		/// formatted per the descriptor, and the trend value is the same raw value read through the
		/// Float, Int32 or UInt32 view.
		/// </summary>
		public Datum<Int32Float> GetReferenceData(Int32Float internalValue, DateTime utcTimeStamp)
		{
			var refDesc = (DpiParameterDescriptor)Info.ReferenceDescriptor;
			var refData = DpiParameterData.Create(internalValue.UInt32, refDesc);
			// Single wins over signedness as in the limits; for integers the signedness is taken
			// from refData.IsSigned rather than the descriptor flag.
			if (refDesc.ParameterType() == DpiParameterType.Single)
				return new Datum<Int32Float>(internalValue, refData.ToString(), internalValue.Float, utcTimeStamp);
			return refData.IsSigned
				? new Datum<Int32Float>(internalValue, refData.ToString(), internalValue.Int32, utcTimeStamp)
				: new Datum<Int32Float>(internalValue, refData.ToString(), internalValue.UInt32, utcTimeStamp);
		}

		/// <summary>
		/// Formats an already scaled value as fixed-point with the descriptor's decimal places;
		/// with 2 places the pattern is "f2" and 12.5 shows as 12.50, with the separator of the
		/// current culture. The number itself is also the trend value.
		/// </summary>
		public Datum<double> GetReferenceData(double scaledValue, DateTime utcTimeStamp)
		{
			var decimalPlaces = ((DpiParameterDescriptor)Info.ReferenceDescriptor).GetDecimalPlaces();
			// The place count is turned into text with the invariant culture so the pattern is
			// plain digits such as f2; only the output uses the current culture.
			return new Datum<double>(scaledValue, scaledValue.ToString("f" + decimalPlaces.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture), scaledValue, utcTimeStamp);
		}

		/// <summary>
		/// Converts raw to engineering units: ScaleValue applies base, multiplier, divisor, offset
		/// and decimal places, and GetReferenceData(double) formats the result under the original
		/// time stamp. A null datum is rejected by Guard before any conversion.
		/// </summary>
		public Datum<double> GetReferenceScaled(Datum<Int32Float> internalData)
		{
			Guard.ArgumentNotNull(internalData, "internalData");
			var refDesc = (DpiParameterDescriptor)Info.ReferenceDescriptor;
			var refData = DpiParameterData.Create(internalData.Value.UInt32, refDesc);
			var decimalPlaces = refDesc.GetDecimalPlaces();
			double scaledValue = refData.ScaleValue(Info.ReferenceBase, Info.ReferenceMultiplier, Info.ReferenceDivisor, Info.ReferenceOffset, decimalPlaces).GetValueAsDouble();
			return GetReferenceData(scaledValue, internalData.UtcTimeStamp);
		}

		/// <summary>
		/// Inverse of GetReferenceScaled: the double is wrapped with CreateScaled and unscaled with
		/// the same four factors. On failure the out datum is null and the unscale Result is
		/// returned unchanged.
		/// </summary>
		public Result TryGetReferenceInternal(Datum<double> scaledData, out Datum<Int32Float> internalData)
		{
			var refDesc = (DpiParameterDescriptor)Info.ReferenceDescriptor;
			byte decimalPlaces = refDesc.GetDecimalPlaces();

			DpiParameterData refData;
			Result result = DpiParameterData.CreateScaled(scaledData.Value, refDesc).TryUnscaleValue(Info.ReferenceBase, Info.ReferenceMultiplier, Info.ReferenceDivisor, Info.ReferenceOffset, decimalPlaces, out refData);
			if (!result.IsSuccess())
			{
				internalData = null;
				return result;
			}
			// The unsigned word to write becomes the raw value, which is then formatted like any
			// other raw datum under the input's time stamp.
			var internalUTypeData = new Int32Float { UInt32 = refData.GetUIntToWrite() };
			internalData = GetReferenceData(internalUTypeData, scaledData.UtcTimeStamp);
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// Rebuilds a raw datum from a stored trend value, reading the variant's Double, Int_64 or
		/// UInt_64 field in the same type-then-sign order and narrowing it to 32 bits before
		/// formatting.
		/// </summary>
		public Datum<Int32Float> GetReferenceData(DatumVariant trendValue, DateTime utcTimeStamp)
		{
			Int32Float internalState;
			var refDesc = (DpiParameterDescriptor)Info.ReferenceDescriptor;
			if (refDesc.ParameterType() == DpiParameterType.Single)
				internalState = new Int32Float { Float = (float)trendValue.Double };
			else if (refDesc.HasFlag(DpiParameterDescriptor.SignType))
				internalState = new Int32Float { Int32 = (int)trendValue.Int_64 };
			else
				internalState = new Int32Float { UInt32 = (uint)trendValue.UInt_64 };
			return GetReferenceData(internalState, utcTimeStamp);
		}

		/// <summary>
		/// Parses text in the parameter's own raw format; the zero-valued DpiParameterData only
		/// carries the descriptor so TryCreateFromString knows how to read the string. On failure
		/// data is null and the parse Result is passed back.
		/// </summary>
		public Result TryGetReferenceData(string valueString, DateTime utcTimeStamp, out Datum<Int32Float> data)
		{
			var refDesc = (DpiParameterDescriptor)Info.ReferenceDescriptor;
			var paramData = DpiParameterData.Create(0, refDesc);
			DpiParameterData parsedValueData;
			Result result = paramData.TryCreateFromString(valueString, out parsedValueData);
			if (!result.IsSuccess())
			{
				data = null;
				return result;
			}
			var internalState = new Int32Float { UInt32 = parsedValueData.GetUIntToWrite() };
			data = GetReferenceData(internalState, utcTimeStamp);
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// Treats the text as an already scaled number, parsed by double.TryParse with the current
		/// culture; no scaling is applied. Failure gives null data and an "Unable to parse" Result.
		/// </summary>
		public Result TryGetReferenceData(string valueString, DateTime utcTimeStamp, out Datum<double> data)
		{
			double scaledValue;
			bool parseOk = double.TryParse(valueString, out scaledValue);
			if (parseOk)
			{
				data = GetReferenceData(scaledValue, utcTimeStamp);
				return Result.GetSuccessResult();
			}

			data = null;
			return new Result("Unable to parse");
		}

		/// <summary>
		/// Feedback members mirror the reference ones but read FeedbackDescriptor and the Feedback
		/// scaling fields; there is no feedback preload.
		/// </summary>
		public Int32Float FeedbackMinimum => new Int32Float {UInt32 = Info.FeedbackMinimumValue};
		public Int32Float FeedbackMaximum => new Int32Float {UInt32 = Info.FeedbackMaximumValue};
		public string FeedbackUnits => Info.FeedbackUnits;
		/// <summary>
		/// Same selection as ReferenceLimitMin: float.MinValue for Single, int.MinValue when
		/// signed, otherwise 0.
		/// </summary>
		public Int32Float FeedbackLimitMin
		{
			get
			{
				var descriptor = (DpiParameterDescriptor)Info.FeedbackDescriptor;
				if (descriptor.ParameterType() == DpiParameterType.Single)
					return new Int32Float {Float = float.MinValue};
				if (descriptor.HasFlag(DpiParameterDescriptor.SignType))
					return new Int32Float {Int32 = int.MinValue};
				return new Int32Float {UInt32 = 0};
			}
		}

		/// <summary>
		/// float.MaxValue, int.MaxValue or uint.MaxValue, in the same order as the minimum.
		/// </summary>
		public Int32Float FeedbackLimitMax
		{
			get
			{
				var descriptor = (DpiParameterDescriptor)Info.FeedbackDescriptor;
				if (descriptor.ParameterType() == DpiParameterType.Single)
					return new Int32Float {Float = float.MaxValue};
				if (descriptor.HasFlag(DpiParameterDescriptor.SignType))
					return new Int32Float {Int32 = int.MaxValue};
				return new Int32Float {UInt32 = uint.MaxValue};
			}
		}

		public Tuple<DpiParameterType, bool> FeedbackInternalParameterType
		{
			get
			{
				var descriptor = (DpiParameterDescriptor)Info.FeedbackDescriptor;
				bool isSigned = descriptor.HasFlag(DpiParameterDescriptor.SignType);
				return new Tuple<DpiParameterType, bool>(descriptor.ParameterType(), isSigned);
			}
		}

		/// <summary>
		/// Same as the reference raw conversion, with the feedback descriptor deciding both the
		/// string and the view.
		/// </summary>
		public Datum<Int32Float> GetFeedbackData(Int32Float internalValue, DateTime utcTimeStamp)
		{
			var descriptor = (DpiParameterDescriptor)Info.FeedbackDescriptor;
			var paramData = DpiParameterData.Create(internalValue.UInt32, descriptor);
			if (descriptor.ParameterType() == DpiParameterType.Single)
				return new Datum<Int32Float>(internalValue, paramData.ToString(), internalValue.Float, utcTimeStamp);
			return paramData.IsSigned
				? new Datum<Int32Float>(internalValue, paramData.ToString(), internalValue.Int32, utcTimeStamp)
				: new Datum<Int32Float>(internalValue, paramData.ToString(), internalValue.UInt32, utcTimeStamp);
		}

		public Datum<double> GetFeedbackData(double scaledValue, DateTime utcTimeStamp)
		{
			var decimalPlaces = ((DpiParameterDescriptor)Info.FeedbackDescriptor).GetDecimalPlaces();
			return new Datum<double>(scaledValue, scaledValue.ToString("f" + decimalPlaces.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture), scaledValue, utcTimeStamp);
		}

		/// <summary>
		/// Scales with FeedbackBase, FeedbackMultiplier, FeedbackDivisor and FeedbackOffset, the
		/// same four fields TryGetFeedbackInternal uses to unscale.
		/// </summary>
		public Datum<double> GetFeedbackScaled(Datum<Int32Float> internalData)
		{
			Guard.ArgumentNotNull(internalData, "internalData");
			var descriptor = (DpiParameterDescriptor)Info.FeedbackDescriptor;
			var paramData = DpiParameterData.Create(internalData.Value.UInt32, descriptor);
			var decimalPlaces = descriptor.GetDecimalPlaces();
			double scaledValue = paramData.ScaleValue(Info.FeedbackBase, Info.FeedbackMultiplier, Info.FeedbackDivisor, Info.FeedbackOffset, decimalPlaces).GetValueAsDouble();
			return GetFeedbackData(scaledValue, internalData.UtcTimeStamp);
		}

		/// <summary>
		/// On an unscale failure the out datum is null and the Result is returned; on success the
		/// unsigned word to write becomes the raw value.
		/// </summary>
		public Result TryGetFeedbackInternal(Datum<double> scaledData, out Datum<Int32Float> internalData)
		{
			var descriptor = (DpiParameterDescriptor)Info.FeedbackDescriptor;
			byte decimalPlaces = descriptor.GetDecimalPlaces();

			DpiParameterData paramData;
			Result result = DpiParameterData.CreateScaled(scaledData.Value, descriptor).TryUnscaleValue(Info.FeedbackBase, Info.FeedbackMultiplier, Info.FeedbackDivisor, Info.FeedbackOffset, decimalPlaces, out paramData);
			if (!result.IsSuccess())
			{
				internalData = null;
				return result;
			}
			var internalState = new Int32Float {UInt32 = paramData.GetUIntToWrite()};
			internalData = GetFeedbackData(internalState, scaledData.UtcTimeStamp);
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// Reads Double, Int_64 or UInt_64 by the feedback descriptor's type and sign flag before
		/// narrowing to 32 bits.
		/// </summary>
		public Datum<Int32Float> GetFeedbackData(DatumVariant trendValue, DateTime utcTimeStamp)
		{
			Int32Float internalState;
			var descriptor = (DpiParameterDescriptor)Info.FeedbackDescriptor;
			if (descriptor.ParameterType() == DpiParameterType.Single)
				internalState = new Int32Float { Float = (float)trendValue.Double };
			else if (descriptor.HasFlag(DpiParameterDescriptor.SignType))
				internalState = new Int32Float { Int32 = (int)trendValue.Int_64 };
			else
				internalState = new Int32Float { UInt32 = (uint)trendValue.UInt_64 };
			return GetFeedbackData(internalState, utcTimeStamp);
		}

		/// <summary>
		/// Two instances are equal when their Info blocks are equal; null or any other type,
		/// SiRefFdbkInfo included, compares false. GetHashCode also uses Info, so equal objects
		/// hash alike.
		/// </summary>
		public override bool Equals(Object obj)
		{
			var other = obj as DpiRefFdbkInfo;
			return other.IsNull() ? false : Info.Equals(other.Info);
		}

		public override int GetHashCode() { return Info.GetHashCode(); } 
	}
}

/*
 * Handles a diagnostic item whose scaled value is a single character. Text is parsed into internal
 * or scaled data by asking the item's current value to build a new value of the same kind, and the
 * result is wrapped in a timestamped Datum by GetFullInternalData or GetFullScaledData. Validation
 * checks the parameter type first, then the bounds inherited in m_InternalMinimum/Maximum or
 * m_ScaledMinimum/Maximum under ItemSyncRoot, and for scaled input it converts to internal before
 * reporting success. Both conversions pass the fixed arguments 1, 1, 1, 0 and the descriptor's
 * decimal places to ScaleValue or TryUnscaleValue.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Diagnostics
{
	/// <summary>
	/// Character diagnostic item; it reuses the base item's bounds, lock and value holders and
	/// overrides only parsing, validation, conversion and Datum building.
	/// </summary>
	internal class DpiDiagnosticItemChar : DpiDiagnosticItem
	{
		internal DpiDiagnosticItemChar(IDpiDiagnosticsClass owner, ushort diagNumber, DiagnosticDefinitionItemData diagnosticInstanceDefinitionData) :
			base(owner, diagNumber, diagnosticInstanceDefinitionData)
		{
			// nothing to do
		}

		#region Value Operations

		/// <summary>
		/// Uses the current internal value as a factory, so the parsed data follows that value's
		/// type. On failure the out value stays null and the returned result gets an invalid-value
		/// header. On success the caller's timestamp is carried into the Datum.
		/// </summary>
		public override Result TryParseInternal(string internalString, DateTime utcTimeStamp, out Datum<DpiParameterData> internalData)
		{
			internalData = null;

			DpiParameterData data;
			Result result = InternalValue.Data.Value.TryCreateFromString(internalString, out data);
			if (result.IsSuccess() == false)
			{
				result.Header = DescriptionHelper.InvalidValueHeader(ScaledValue);
				return result;
			}

			internalData = GetFullInternalData(data, MMDVType.Value, utcTimeStamp);

			return result;
		}

		/// <summary>
		/// Same steps as TryParseInternal, but built from the current scaled value and wrapped as
		/// scaled data, so its display text is the bare character.
		/// </summary>
		public override Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData)
		{
			scaledData = null;

			DpiParameterData data;
			Result result = ScaledValue.Data.Value.TryCreateFromString(scaledString, out data);
			if (result.IsSuccess() == false)
			{
				result.Header = DescriptionHelper.InvalidValueHeader(ScaledValue);
				return result;
			}

			scaledData = GetFullScaledData(data, MMDVType.Value, utcTimeStamp);

			return result;
		}

		/// <summary>
		/// Failures come back inside the response instead of as exceptions. The type is checked
		/// first, so the bound comparisons below always compare values of the parameter's own type.
		/// </summary>
		public override ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value)
		{
			if (value.ParameterType != Descriptor.ParameterType())
			{
				return new ValidateResponse<DpiParameterData>(value,
				                                              new Result("value's type doesn't match parameter's type",
				                                                         DescriptionHelper.InvalidValueHeader(ScaledValue),
				                                                         String.Format(CultureInfo.CurrentCulture,
				                                                                       Resources.NotInteger,
				                                                                       value)));
			}

			// Both bounds are read under one lock, so a check cannot mix a minimum and a maximum
			// taken at different times. The comparisons are strict, so a value equal to either
			// bound passes.
			lock (ItemSyncRoot)
			{
				if (value > m_InternalMaximum.Data.Value)
				{
					return new ValidateResponse<DpiParameterData>(value,
					                                              new Result("value beyond maximum",
					                                                         DescriptionHelper.InvalidValueHeader(ScaledValue),
					                                                         String.Format(CultureInfo.CurrentCulture,
					                                                                       Resources.BeyondMax,
					                                                                       value,
					                                                                       m_InternalMaximum.Data.Value)));
				}

				if (value < m_InternalMinimum.Data.Value)
				{
					return new ValidateResponse<DpiParameterData>(value,
					                                              new Result("value beyond minimum",
					                                                         DescriptionHelper.InvalidValueHeader(ScaledValue),
					                                                         String.Format(CultureInfo.CurrentCulture,
					                                                                       Resources.BeyondMin,
					                                                                       value,
					                                                                       m_InternalMinimum.Data.Value)));
				}
			}

			// Only a value that passed the type and both bound checks reaches here; its result
			// text comes from the internal value holder.
			return new ValidateResponse<DpiParameterData>(value, InternalValue.WriteValueLine(value));
		}

		/// <summary>
		/// Order matters: type, then scaled bounds, then conversion. internalData is set only when
		/// the conversion at the end succeeds; it stays null for a type, bound or conversion
		/// failure.
		/// </summary>
		public override ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> value,
		                                                                          out Datum<DpiParameterData> internalData)
		{
			internalData = null;

			if (value.Value.ParameterType != Descriptor.ParameterType())
			{
				return new ValidateResponse<DpiParameterData>(value.Value,
				                                              new Result("value's type doesn't match parameter's type",
				                                                         DescriptionHelper.InvalidValueHeader(ScaledValue),
				                                                         String.Format(CultureInfo.CurrentCulture,
				                                                                       Resources.NotInteger,
				                                                                       value)));
			}

			// do a preliminary check on the values - must not be beyond the bounds if bounds have been set for this instance

			lock (ItemSyncRoot)
			{
				if (value.Value > m_ScaledMaximum.Data.Value)
				{
					return new ValidateResponse<DpiParameterData>(value.Value,
					                                              new Result("value beyond maximum",
					                                                         DescriptionHelper.InvalidValueHeader(ScaledValue),
					                                                         String.Format(CultureInfo.CurrentCulture,
					                                                                       Resources.BeyondMax,
					                                                                       value,
					                                                                       m_ScaledMaximum.Data.Value)));
				}

				if (value.Value < m_ScaledMinimum.Data.Value)
				{
					return new ValidateResponse<DpiParameterData>(value.Value,
					                                              new Result("value beyond minimum",
					                                                         DescriptionHelper.InvalidValueHeader(ScaledValue),
					                                                         String.Format(CultureInfo.CurrentCulture,
					                                                                       Resources.BeyondMin,
					                                                                       value,
					                                                                       m_ScaledMinimum.Data.Value)));
				}
			}

			// Passing the bounds does not guarantee the value can be unscaled, so a conversion
			// failure is still returned as a failed response.
			Result result = TryConvertScaledToInternal(value, MMDVType.Value, out internalData);
			if (result.IsSuccess() == false)
			{
				return new ValidateResponse<DpiParameterData>(value.Value, result);
			}

			// this is now a good value
			return new ValidateResponse<DpiParameterData>(value.Value, ScaledValue.WriteValueLine(value));
		}

		/// <summary>
		/// Unlike the Try methods, a type mismatch here throws ArgumentException rather than
		/// returning a failed result. The internal timestamp is kept on the scaled Datum.
		/// </summary>
		public override Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType mmdType)
		{
			if (internalData.Value.ParameterType != Descriptor.ParameterType() )
			{
				throw new ArgumentException("Cannot convert a value that is a different data type");
			}

			DpiParameterData scaledValue = internalData.Value.ScaleValue(1, 1, 1, 0,
			                                                     Descriptor.GetDecimalPlaces());

			return GetFullScaledData(scaledValue, mmdType, internalData.UtcTimeStamp);
		}

		/// <summary>
		/// A type mismatch throws, but an unscale failure is reported through the result with
		/// internalData set to null. The scaled timestamp carries over.
		/// </summary>
		public override Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType mmdType, out Datum<DpiParameterData> internalData)
		{
			if (scaledData.Value.ParameterType != Descriptor.ParameterType() )
			{
				throw new ArgumentException("Cannot convert a value that is a different data type");
			}

			DpiParameterData internalValue;
			Result result = scaledData.Value.TryUnscaleValue(1, 1, 1, 0,
			                                         Descriptor.GetDecimalPlaces(), out internalValue);

			if (result.IsSuccess() == false)
			{
				internalData = null;
				return result;
			}

			internalData = GetFullInternalData(internalValue, mmdType, scaledData.UtcTimeStamp);
			return result;
		}

		/// <summary>
		/// Builds the internal Datum from the value, its ToString text and the raw number from
		/// GetUIntToWrite; mmdType does not affect the result.
		/// </summary>
		public override Datum<DpiParameterData> GetFullInternalData(DpiParameterData internalValue, MMDVType mmdType, DateTime utcTime)
		{
			return new Datum<DpiParameterData>(internalValue, internalValue.ToString(), internalValue.GetUIntToWrite(), utcTime);
		}

		/// <summary>
		/// The scaled value is cast to DpiChar, so only character data can reach this method. The
		/// character serves both as the display text, formatted with the current culture, and as
		/// the raw value.
		/// </summary>
		public override Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType mmdType, DateTime utcTime)
		{
			char val = ((DpiChar)scaledValue).Value;
			return new Datum<DpiParameterData>(scaledValue, val.ToString(CultureInfo.CurrentCulture), val, utcTime);

		}
		#endregion
	}
}

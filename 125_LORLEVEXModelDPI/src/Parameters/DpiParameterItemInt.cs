/*
 * Integer-valued DPI parameter item. It parses internal and scaled strings, validates values by
 * type and by min/max limits, and converts between internal and scaled forms. Conversion in both
 * directions uses the four factors from GetScales_2 plus the descriptor's decimal places.
 * Validating a scaled value also converts it to internal, so a value that can't be unscaled is
 * rejected and the converted datum is handed back. GetFullInternalData and GetFullScaledData wrap
 * values in a Datum with their string form and a numeric variant.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.Parameters
{
   internal class DpiParameterItemInt : DpiParameterItem
   {
      internal DpiParameterItemInt(IDpiParametersClass owner, ushort parNumber, ParameterDefinitionItemData defData, StandardResourceStrings strings)
         : base(owner, parNumber, defData, strings)
      {
      }

      public override Result TryParseInternal(string internalString, DateTime utcTimeStamp, out Datum<DpiParameterData> internalData)
      {
         internalData = null;
         DpiParameterData parsedData;

         // The current internal value does the parsing, so the string is read in terms of that
         // existing data.
         Result result = InternalValue.Data.Value.TryCreateFromString(internalString, out parsedData);

         if (!result.IsSuccess())
         {
            result.Header = DescriptionHelper.InvalidValueHeader(ScaledValue);
            return result;
         }

         // A successful parse is wrapped with MMDVType.Value and the given timestamp.
         internalData = GetFullInternalData(parsedData, MMDVType.Value, utcTimeStamp);

         return result;
      }

      public override Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData)
      {
         scaledData = null;
         DpiParameterData parsedData;

         // Same path as TryParseInternal, using the current scaled value to parse.
         Result result = ScaledValue.Data.Value.TryCreateFromString(scaledString, out parsedData);

         if (!result.IsSuccess())
         {
            result.Header = DescriptionHelper.InvalidValueHeader(ScaledValue);
            return result;
         }

         scaledData = GetFullScaledData(parsedData, MMDVType.Value, utcTimeStamp);

         return result;
      }

      public override ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value)
      {
         // A type mismatch is reported with the NotInteger message before any range check.
         if (value.ParameterType != Descriptor.ParameterType())
         {
            return new ValidateResponse<DpiParameterData>(value, new Result("value's type doesn't match parameter's type",
                                                                   DescriptionHelper.InvalidValueHeader(ScaledValue),
                                                                   string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotInteger, value)));
         }

         // Both limits are read while holding ItemSyncRoot. The comparisons are strict, so a value
         // equal to the max or min passes, and the max is checked first.
         lock (ItemSyncRoot)
         {
            if (value > MaximumInternalData.Data.Value)
            {
               return new ValidateResponse<DpiParameterData>(value, new Result("value is beyond max",
                                                                      DescriptionHelper.InvalidValueHeader(ScaledValue),
                                                                             string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, value, MaximumInternalData.Data.Value)));
            }

            if (value < MinimumInternalData.Data.Value)
            {
               return new ValidateResponse<DpiParameterData>(value, new Result("value is beyond min",
                                                                      DescriptionHelper.InvalidValueHeader(ScaledValue),
                                                                             string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMin, value, MinimumInternalData.Data.Value)));
            }
         }

         // When every check passes, the response carries whatever InternalValue.WriteValueLine
         // returns for the value.
         return new ValidateResponse<DpiParameterData>(value, InternalValue.WriteValueLine(value));
      }

      public override ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> scaledData, out Datum<DpiParameterData> internalData)
      {
         internalData = null;

         if (scaledData.Value.ParameterType != Descriptor.ParameterType())
         {
            return new ValidateResponse<DpiParameterData>(scaledData.Value, new Result("value's type doesn't match parameter's type",
                                                                   DescriptionHelper.InvalidValueHeader(ScaledValue),
                                                                   string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotInteger, scaledData.Value)));
         }

         lock (ItemSyncRoot)
         {
            // Same strict bounds as the internal path, but against the scaled limits.
            if (scaledData.Value > MaximumScaledData.Data.Value)
            {
               return new ValidateResponse<DpiParameterData>(scaledData.Value, new Result("value is beyond max",
                                                                      DescriptionHelper.InvalidValueHeader(ScaledValue),
                                                                             string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, scaledData.Value, MaximumScaledData.Data.Value)));
            }

            if (scaledData.Value < MinimumScaledData.Data.Value)
            {
               return new ValidateResponse<DpiParameterData>(scaledData.Value, new Result("value is beyond min",
                                                                      DescriptionHelper.InvalidValueHeader(ScaledValue),
                                                                             string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMin, scaledData.Value, MinimumScaledData.Data.Value)));
            }
         }

         // A value within range may still fail to unscale. That failure is returned with the
         // scaled value, and internalData stays null.
         Result conversionResult = TryConvertScaledToInternal(scaledData, MMDVType.Value, out internalData);

         if (!conversionResult.IsSuccess())
         {
            return new ValidateResponse<DpiParameterData>(scaledData.Value, conversionResult);
         }

         // On success internalData holds the converted datum, and the response carries
         // ScaledValue.WriteValueLine's result.
         return new ValidateResponse<DpiParameterData>(scaledData.Value, ScaledValue.WriteValueLine(scaledData));
      }

      public override Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType valType)
      {
         // A type mismatch throws here instead of returning a Result.
         if (internalData.Value.ParameterType != Descriptor.ParameterType())
         {
            throw new ArgumentException("Cannot convert a value that is a different data type");
         }

         ushort linRtuNum;
         ushort linPtNum;
         ushort intercept;
         short slope;
         // GetScales_2 fills the four factors, and ScaleValue combines them with the descriptor's
         // decimal places; the timestamp is kept from the input.
         GetScales_2(out linRtuNum, out linPtNum, out intercept, out slope);
         
         DpiParameterData parameterScaledValue = internalData.Value.ScaleValue(linRtuNum, linPtNum, intercept, slope, Descriptor.GetDecimalPlaces());
         return GetFullScaledData(parameterScaledValue, valType, internalData.UtcTimeStamp);
      }

      public override Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType valType, out Datum<DpiParameterData> internalData)
      {
         if (scaledData.Value.ParameterType != Descriptor.ParameterType())
         {
            throw new ArgumentException("Cannot convert a value that is a different data type");
         }

         ushort linRtuNum;
         ushort linPtNum;
         ushort intercept;
         short slope;
         GetScales_2(out linRtuNum, out linPtNum, out intercept, out slope);
         
         DpiParameterData unscaledValue;
         // This is the inverse of ConvertInternalToScaled with the same factors. It can fail, in
         // which case internalData is set to null.
         Result result = scaledData.Value.TryUnscaleValue(linRtuNum, linPtNum, intercept, slope, Descriptor.GetDecimalPlaces(), out unscaledValue);

         if (!result.IsSuccess())
         {
            internalData = null;
            return result;
         }

         internalData = GetFullInternalData(unscaledValue, valType, scaledData.UtcTimeStamp);
         return result;
      }

      public override Datum<DpiParameterData> GetFullInternalData(DpiParameterData internalValue, MMDVType valType, DateTime utcTime)
      {
         // The numeric form is the DpiInteger value cast to long, so a value that is not a
         // DpiInteger throws InvalidCastException.
         return new Datum<DpiParameterData>(internalValue, internalValue.ToString(), (long)((DpiInteger)internalValue).Value, utcTime);
      }

      public override Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType valType, DateTime utcTime)
      {
         // The variant starts as a double and is replaced by a long unless DataUsage is Double.
         // For example, 150 becomes 150.0 for Double usage and 150L otherwise.
         DatumVariant variant = new DatumVariant((double)((DpiInteger)scaledValue).Value);
         if (ScaledValue.DataUsage != DatumVariantType.Double)
         {
            variant = new DatumVariant((long)((DpiInteger)scaledValue).Value);
         }

         return new Datum<DpiParameterData>(scaledValue, scaledValue.ToString(), variant, utcTime);
      }
   }
}

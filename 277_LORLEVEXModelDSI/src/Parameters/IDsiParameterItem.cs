/*
 * Describes one DSI parameter, whose value exists in two forms, internal and scaled, with
 * conversions between them. Each form has its own value object plus minimum, maximum and default
 * data objects. Validation and string parsing are provided for both forms.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Parameters;

namespace LORLEVEX.Model.DSI.Parameters
{
    public interface IDsiParameterItem : IStdDriveParameterItem
    {
        IDsiParametersClass Manager { get; }
        /// <summary>
        /// Internal to scaled conversion returns a datum directly. The reverse direction below
        /// reports its outcome through a Result.
        /// </summary>
        Datum<DsiScaledValue> ConvertInternalToScaled(Datum<DsiInternalValue> internalData, bool isMinMax);
        /// <summary>
        /// Scaled to internal conversion follows the Try pattern, returning a Result and handing
        /// the datum back in an out parameter.
        /// </summary>
        Result TryConvertScaledToInternal(Datum<DsiScaledValue> scaledData, bool isMinMax, out Datum<DsiInternalValue> internalData);
        Datum<DsiInternalValue> GetFullInternalData(DsiInternalValue internalValue, bool isMinMax, DateTime utcTime);
        Datum<DsiScaledValue> GetFullScaledData(DsiScaledValue scaledValue, bool isMinMax, DateTime utcTime);
        /// <summary>
        /// These helpers build a bare value from an int or a double without any timestamp, unlike
        /// the Get methods above that take a UTC time.
        /// </summary>
        DsiInternalValue GetInternalValue(int value);
        DsiScaledValue GetScaledValue(double value);
        IItemAnyData AnyInstanceData { get; }
        IDsiParameterDescData Descriptor { get; }
        IDsiParameterData<DsiInternalValue> MinimumInternalData { get; }
        IDsiParameterData<DsiInternalValue> MaximumInternalData { get; }
        IDsiParameterData<DsiInternalValue> DefaultInternalData { get; }
        IDsiParameterData<DsiScaledValue> MinimumScaledData { get; }
        IDsiParameterData<DsiScaledValue> MaximumScaledData { get; }
        IDsiParameterData<DsiScaledValue> DefaultScaledData { get; }
        IDsiParameterInternalValue InternalValue { get; }
        IDsiParameterScaledValue ScaledValue { get; }
        /// <summary>
        /// Validation is overloaded on both value forms and returns a response typed to the form it
        /// was given.
        /// </summary>
        ValidateResponse<DsiInternalValue> InstanceValidate(DsiInternalValue internalValue);
        ValidateResponse<DsiScaledValue> InstanceValidate(DsiScaledValue scaledValue);
        /// <summary>
        /// Parsing from strings also follows the Try pattern and stamps the result with the UTC
        /// time passed in.
        /// </summary>
        Result TryParseInternal(string internalString, DateTime utcTimeStamp, out Datum<DsiInternalValue> internalData);
        Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DsiScaledValue> scaledData);
    }
}

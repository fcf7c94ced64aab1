using System;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.Parameters;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// This is the basic parameter Item of a DPI device.
    /// </summary>
    public interface IDpiBasicParameterItem
        : IStdDriveParameterItem
    {
        /// <summary>
        /// This returns the manager of this list, the owner drive object.
        /// </summary>
        IDpiBasicParametersClass Manager { get; }
        /// <summary>
        /// This returns an object used to request the full data of parameter at once
        /// </summary>
        IDpiBasicOnlineReadFull OnlineReadFull { get; }
        /// <summary>
        /// This returns an object that provides access to the Instance Values in this DPI/DPI Device.
        /// </summary>
        IItemAnyData AnyInstanceData { get; }

        /// <summary>
        /// provides description information about the parameter.
        /// </summary>
        DpiParameterDescriptor Descriptor { get; }

        /// <summary>
        /// provides additoinal description information about the parameter. If this is zero, then the parameter will be considered to have none of these properties whether this attribute exists or not.
        /// </summary>
        DpiParameterExtendedDescriptor ExtendedDescriptor { get; }

        /// <summary>
        /// Gets the minimum value data (with a public data usability).
        /// </summary>
        IDpiBasicParameterOnOffInfo<DpiParameterData> MinimumInternalData { get; }
        /// <summary>
        /// Gets the maximum value data (with a public data usability).
        /// </summary>
        IDpiBasicParameterOnOffInfo<DpiParameterData> MaximumInternalData { get; }
        /// <summary>
        /// Gets the default value data (with a public data usability).
        /// </summary>
        IDpiBasicParameterOnOffInfo<DpiParameterData> DefaultInternalData { get; }
        /// <summary>
        /// Gets the minimum data (with a public data usability)converted to scaled
        /// </summary>
        IDpiBasicParameterOnOffInfo<DpiParameterData> MinimumScaledData { get; }
        /// <summary>
        /// Gets the maximum data (with a public data usability)converted to scaled
        /// </summary>
        IDpiBasicParameterOnOffInfo<DpiParameterData> MaximumScaledData { get; }
        /// <summary>
        /// Gets the default data (with a public data usability)converted to scaled
        /// </summary>
        IDpiBasicParameterOnOffInfo<DpiParameterData> DefaultScaledData { get; }
        /// <summary>
        /// gets the data used to represent a number with greater range than one byte.
        /// </summary>
        IDpiBasicParameterOnOffInfo<ushort> Multiplier { get; }
        /// <summary>
        /// Gets an index of the PowersOfTen array the is used as part of scaling the internal value to an external value.
        /// </summary>
        IDpiBasicParameterOnOffInfo<ushort> Base { get; }
        /// <summary>
        /// Provides the ability to scale internal units to external units.
        /// </summary>
        IDpiBasicParameterOnOffInfo<ushort> Divisor { get; }
        /// <summary>
        /// provides the value to offset internal units to external units.
        /// </summary>
        IDpiBasicParameterOnOffInfo<short> Offset { get; }
        /// <summary>
        /// The display name of the parameter.
        /// </summary>
        IDpiBasicParameterText Name { get; }
        /// <summary>
        /// The engineering units next to the value when displaying numeric parameters in engineering units.
        /// </summary>
        IDpiBasicParameterText Units { get; }

        /// <summary>
        /// This Converts a valid internal value to a scaled data value
        /// </summary>
        /// <param name="internalData">the data to convert</param>
        /// <param name="valType">the convert to value type</param>
        /// <returns>the scaled data</returns>
        Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType valType);
        /// <summary>
        /// This convert a valid scale value to an internal data value
        /// </summary>
        /// <param name="scaledData">the scale data to convert</param>
        /// <param name="valType">the type to convert to</param>
        /// <param name="internalData">the internal data that was converted</param>
        /// <returns>the result of the conversion.</returns>
        Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType valType, out Datum<DpiParameterData> internalData);
        /// <summary>
        /// this get the object for the instance value of this parameter item.
        /// </summary>
        IDpiBasicParameterInternalValue InternalValue { get; }
        /// <summary>
        /// this gets the interface for the scaled value of this parameter item.
        /// </summary>
        IDpiBasicParameterScaledValue ScaledValue { get; }
        /// <summary>
        /// This gets a full parameter datum object (<see cref="LORLEVEX.Utilities.Datum"/> that includes a <see cref="LORLEVEX.Utilities.Result"/> and time stamp for the data provided.
        /// </summary>
        /// <param name="internalValue">raw internal data converted to <see cref="DpiParameterData"/></param>
        /// <param name="valType">current control value type</param>
        /// <param name="utcTime">time stamp for live data</param>
        /// <returns>a <see cref="LORLEVEX.Utilities.Datum"/> with data.</returns>
        Datum<DpiParameterData> GetFullInternalData(DpiParameterData internalValue, MMDVType valType, DateTime utcTime);
        /// <summary>
        /// This gets a full scaled parameter datum object (<see cref="LORLEVEX.Utilities.Datum"/>) that includesa  <see cref="LORLEVEX.Utilities.Result"/> and time stamp for the data provided.
        /// </summary>
        /// <param name="scaledValue">raw scaled data converted to <see cref="DpiParameterData"/></param>
        /// <param name="valType">current control value type</param>
        /// <param name="utcTime">time stamp for live data</param>
        /// <returns>a <see cref="LORLEVEX.Utilities.Datum"/> with data.</returns>
        Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType valType, DateTime utcTime);
        /// <summary>
        /// a method to parse a string into internal parameter value data
        /// </summary>
        /// <param name="dataValue">the parsed data</param>
        /// <param name="valueString">the string to parse</param>
        /// <param name="utcTimeStamp">the time stamp for the data being epxected by caller.</param>
        /// <returns>the result of the parse</returns>
        Result TryParseInternal(string valueString, DateTime utcTimeStamp, out Datum<DpiParameterData> dataValue);
        /// <summary>
        /// a method to parse a string into scaled parameter value data
        /// </summary>
        /// <param name="dataValue">the parsed data</param>
        /// <param name="valueString">the string to parse</param>
        /// <param name="utcTimeStamp">the time stamp for the data being epxected by caller.</param>
        /// <returns>the result of the parse</returns>
        Result TryParseScaled(string valueString, DateTime utcTimeStamp, out Datum<DpiParameterData> dataValue);
        /// <summary>
        /// This validates that the provided raw data is within the parameter's spec as well as the parameter's instance, min/max object and bit enum data. Other types will be tested as well agains the internal value.
        /// </summary>
        /// <param name="value">the internal data to validate</param>
        /// <returns>if validation succeeded</returns>
        ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value);
        /// <summary>
        /// This validates that the provided data is within the parameter's spec for internal value then scaled value. 
        /// </summary>
        /// <param name="scaledData">the provided scaled data </param>
        /// <param name="internalValue">the equivalent internal value if the validate succeeded</param>
        /// <returns>if validation succeeded</returns>
        ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> scaledData, out Datum<DpiParameterData> internalValue);
        /// <summary>
        /// creates an internal value from a uint
        /// </summary>
        DpiParameterData GetInternalValue(uint value);
        /// <summary>
        /// creates an internal value from a float
        /// </summary>
        DpiParameterData GetInternalValue(float value);
        /// <summary>
        /// creates a scaled value from a uint
        /// </summary>
        DpiParameterData GetScaledValue(uint value);
        /// <summary>
        /// creates a scaled value from a float
        /// </summary>
        DpiParameterData GetScaledValue(float value);
        /// <summary>
        /// indicates whether the instance value of this item can be written
        /// </summary>
        Result InstanceValueCanWrite { get; }

    }
}

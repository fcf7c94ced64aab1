using System;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Enums;

namespace NORSAREX.DeviceConfigPages
{
	public static class ConfigObjectEx
	{
		/// <summary>
		///   Convert value of the underlying to enum by the type of T.
		///   Exception may raise if tye type of T is not compatible with the underlying type(such as int) of
		///   given attribute.
		/// </summary>
		/// <typeparam name="T"> Type of the enum</typeparam>
		/// <param name="configObj">the Interfaces.IConfigObject</param>
		/// <param name="fullName">Full name of the attribute</param>
		/// <param name="defaultValue">returned value, if the given name has no a string value corresponding to T.</param>
		/// <returns> The value of the given type. </returns>
		public static T? ConvertValueToEnum<T>(this IConfigObject configObj, string fullName, T? defaultValue = null) where T : struct, IConvertible
		{
			// The stored string is looked up by the full attribute name and mapped to T, falling
			// back to defaultValue when no enum member matches.
			string configValue = configObj.GetValue(fullName);
			return EnumUtil<T>.GetEnumFromString(configValue, defaultValue);
		}

		/// <summary>
		///   Convert enum to underlying and write underlying to configuration object's configuration.
		///   Exception may raise if tye type of T is not compatible with the underlying type(such as int) of
		///   given attribute.
		/// </summary>
		/// <typeparam name="T">Type of the enum</typeparam>
		/// <param name="configObj">the Interfaces.IConfigObject</param>
		/// <param name="fullName">Full name of the attribute</param>
		/// <param name="value">Value to be set.</param>
		public static void SetEnumToValue<T>(this IConfigObject configObj, string fullName, T? value) where T : struct, IConvertible
		{
			// The enum goes back to its underlying integer and is written as bytes sized to the
			// attribute's own buffer, so the stored width follows the device attribute rather than
			// the enum type.
			object valueInUnderlyingType = EnumUtil<T>.GetUnderlyingValueFromEnum(value);
			ICIPDataType cipData = configObj.GetCIPDataType(fullName);
			cipData.SetBuffer(ConvertUtil.ToBytes(valueInUnderlyingType, cipData.BufferSize));
		}
	}
}

/*
 * Extension helpers that classify parameter descriptors and format doubles. Descriptor methods
 * either read bit fields of a DpiParameterDescriptor or compare a descriptor's data type against
 * fixed sets of eRADrvDataType members. ToString first rounds through Round, then computes its
 * digit count with the same exponent rule, so the printed text matches the rounded value.
 */
using System;
using System.Globalization;
using ZenmeTro;

namespace PelreVo
{
	#region Extension
	/// <summary>Extension class for "internal" use only.</summary>
	internal static class MyExt
	{
		/// <summary>
		/// True when the two values share at least one set bit after both are widened to ulong; a
		/// zero bit value therefore yields false.
		/// </summary>
		public static bool HasBit(this Enum toCheck, Enum bit)
		{
			ulong t = Convert.ToUInt64(toCheck, CultureInfo.InvariantCulture);
			ulong b = Convert.ToUInt64(bit, CultureInfo.InvariantCulture);
			return ((t & b) != 0);
		}

		/// <summary>
		/// Decimal places sit in bits 12 to 15, so the result ranges from 0 to 15.
		/// </summary>
		public static byte GetDecimalPlaces(this DpiParameterDescriptor descriptor)
		{
			return (byte)(((UInt32)descriptor & 0xF000) >> 12);
		}

		/// <summary>
		/// Each of these three checks is true only for the enum members it lists; any other data
		/// type gives false.
		/// </summary>
		public static bool IsValEnum(this structParameterDescriptorAttributes descriptor)
		{
			return (descriptor.nParameterDataType == eRADrvDataType._DATATYPE_UINT_8_ENUM || descriptor.nParameterDataType == eRADrvDataType._DATATYPE_UINT_16_ENUM || descriptor.nParameterDataType == eRADrvDataType._DATATYPE_UINT_32_ENUM);
		}

		public static bool IsBitValue(this structParameterDescriptorAttributes descriptor)
		{
			return (descriptor.nParameterDataType == eRADrvDataType._DATATYPE_BOOL_8 || descriptor.nParameterDataType == eRADrvDataType._DATATYPE_BOOL_16 || descriptor.nParameterDataType == eRADrvDataType._DATATYPE_BOOL_32
				|| descriptor.nParameterDataType == eRADrvDataType._DATATYPE_BOOL_8_ENUM || descriptor.nParameterDataType == eRADrvDataType._DATATYPE_BOOL_16_ENUM || descriptor.nParameterDataType == eRADrvDataType._DATATYPE_BOOL_32_ENUM);
		}

		public static bool IsSignedValue(this structParameterDescriptorAttributes descriptor)
		{
			return (descriptor.nParameterDataType == eRADrvDataType._DATATYPE_INT_8 || descriptor.nParameterDataType == eRADrvDataType._DATATYPE_INT_16 || descriptor.nParameterDataType == eRADrvDataType._DATATYPE_INT_32);
		}

		/// <summary>
		/// Bits 0-2 are joined with bits 16-17 moved down to bits 3-4. For example, low bits 7 with
		/// bit 16 set give 7 | 8 = 0x0F, which maps to Bool_32; unlisted codes return Invalid.
		/// </summary>
		public static DpiParameterType ParameterType(DpiParameterDescriptor descriptor)
		{
			byte dataType = (byte)((UInt32)descriptor & 0x7);
			byte extendedType = (byte)(((UInt32)descriptor & 0x30000) >> 13);
			switch ((byte)(dataType | extendedType))
			{
				case 0x00:
					return DpiParameterType.Bool_8;
				case 0x01:
					return DpiParameterType.Bool_16;
				case 0x2:
					return DpiParameterType.Byte;
				case 0x3:
					return DpiParameterType.Int16;
				case 0x4:
					return DpiParameterType.Int32;
				case 0x5:
					return DpiParameterType.Char;
				case 0x6:
					return DpiParameterType.Single;
				case 0x0F:
					return DpiParameterType.Bool_32;
				default:
					return DpiParameterType.Invalid;
			}
		}

		/// <summary>Converts a value to a string with given significant digits.</summary>
		public static string ToString(this double value, IFormatProvider formatProvider, ushort significantDigits, ushort maxPastDecimalPoint)
		{
			if (Double.IsNaN(value) || Double.IsInfinity(value))
				return value.ToString(formatProvider);
			double val = Round(value, significantDigits, maxPastDecimalPoint);
			// Digits after the point are the significant digits minus one minus the value's order
			// of magnitude: 0.012345 with 2 digits gives 2 - 1 + 2 = 3 and prints 0.012.
			double decimals = significantDigits - 1 - Math.Floor(Math.Log10(Math.Abs(value)));
			if (maxPastDecimalPoint > 0)
				decimals = Math.Min(decimals, maxPastDecimalPoint);
			// greater 100 not possible within format specifier
			if (decimals >= 0 && decimals < 100)
				return val.ToString("F" + decimals.ToString(CultureInfo.InvariantCulture), formatProvider);
			// A negative count, such as -1 for 1234.567 with 3 digits, or the infinite count
			// produced by zero, prints with no decimals.
			return val.ToString("F0", formatProvider);
		}

		/// <summary>Rounds a value to the specified significant digits.</summary>
		public static double Round(double value, ushort significantDigits, ushort maxPastDecimalPoint)
		{
			if (significantDigits <= 0)
				throw new ArgumentOutOfRangeException("sigDigits", "significant digits must be at least 1");
			double exponent = Math.Log10(Math.Abs(value));
			// A zero value has an infinite logarithm and is returned unchanged.
			if (Double.IsNaN(exponent) || Double.IsInfinity(exponent))
				return value;
			exponent = significantDigits - 1 - Math.Floor(exponent);
			// greater 15 --> keep all
			if (exponent > 15)
				return value;
			if (exponent > 0)
			{	// round after decimal point
				if (maxPastDecimalPoint > 0)
					exponent = Math.Min(exponent, maxPastDecimalPoint);
				return Math.Round(value, (int)exponent, MidpointRounding.AwayFromZero);
			}	// round before decimal point
			// Large values are scaled below one, rounded and scaled back: 1234.567 with 3 digits
			// divides by 10^4, rounds 0.1234567 to 0.123 and returns 1230.
			double divisor = Math.Pow(10, Math.Ceiling(Math.Log10(Math.Abs(value))));
			return Math.Round((value / divisor), (int)significantDigits, MidpointRounding.AwayFromZero) * divisor;
		}
	}

// end of class static internal MyExt
	#endregion

} // end of namespace PelreVo

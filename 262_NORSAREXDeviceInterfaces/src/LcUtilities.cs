using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NORSAREX.Base;
using NORSAREX.Enums;
using System.Text.RegularExpressions;

namespace NORSAREX.Device.Interfaces
{
	/// <summary>
	/// Utilities for Light curtain catalog number.
	/// </summary>
	public static class LcUtilities
	{
		#region constants

		/// <summary>
		/// Stick type substring start position.
		/// </summary>
		private const int TypeSubstrStartPos = 5;

		/// <summary>
		/// Stick type substring length,
		/// </summary>
		private const int TypeSubstrLen = 1;

		/// <summary>
		/// Stick resolution substring start position.
		/// </summary>
		private const int ResolutionSubstrStartPos = 7;

		/// <summary>
		/// Stick resolution substring length.
		/// </summary>
		private const int ResolutionSubstrLen = 1;

		/// <summary>
		/// Stick laser substring start position.
		/// </summary>
		private const int LaserStartPos = 8;

		/// <summary>
		/// Stick laser substring length.
		/// </summary>
		private const int LaserSubstrLen = 1;

		/// <summary>
		/// Stick length substring start position.
		/// </summary>
		private const int LengthSubstrStartPos = 9;

		/// <summary>
		/// Stick length substring length.
		/// </summary>
		private const int LengthSubstrLen = 4;

		/// <summary>
		/// It means the ones containing six bits.
		/// </summary>
		public const int FwOneCharBitsLen = 6;

		/// <summary>
		/// It means the number of 6 bits characters unit.
		/// </summary>
		public const int FwStrUnitCharsNum = 10;

		/// <summary>
		/// catalog number buffer length.
		/// </summary>
		public const uint CatalogNumBufLen = 16;

		/// <summary>
		/// catalog number string length.
		/// </summary>
		public const uint CatalogNumStrLen = 20;

		/// <summary>
		/// One length unit contains 16 lenses with 30mm resolution.
		/// the unit of stick length is mm.
		/// </summary>
		private const Int32 LenseOfHandResolution = 16;

		/// <summary>
		/// One length unit contains 16 lenses with 14mm resolution.
		/// the unit of stick length is mm.
		/// </summary>
		private const Int32 LenseOfFingerResolution = 16;

		/// <summary>
		/// Stick length unit(mm).
		/// </summary>
		private const Int32 StickLengthUnit = 150;

		/// <summary>
		/// Represents the number of bits of a single byte.
		/// </summary>
		public static readonly int BitsNumOneByte = (new BitArray(new byte[1])).Count;

		/// <summary>
		/// Represents the unit length of the characters.
		/// </summary>
		public static readonly int FwStrUnitBytesNum = (LcUtilities.FwStrUnitCharsNum * LcUtilities.FwOneCharBitsLen
																+ LcUtilities.BitsNumOneByte - 1) / LcUtilities.BitsNumOneByte;

		#endregion constants

		/// <summary>
		/// Check parameters.
		/// </summary>
		/// <param name="catalogNum">The sting of catalog.</param>
		private static void CheckParams(string catalogNum)
		{
			// Only a non-blank string shorter than 16 characters is rejected here; the getters and
			// setters below then read fixed offsets up to index 13.
			if (!string.IsNullOrWhiteSpace(catalogNum) && catalogNum.Length < CatalogNumBufLen)
			{
				string errorMsg = string.Format("Catalog Number[{0}] is invalid.", catalogNum);
				throw new LcException(typeof(LcUtilities).ToString(), errorMsg);
			}
		}

		/// <summary>
		/// Replace the substring by the specifed string.
		/// </summary>
		/// <param name="orgString">this original string.</param>
		/// <param name="substring">the substring</param>
		/// <param name="startPos">the strat position to insert.</param>
		/// <param name="length">the lenght to replace.</param>
		/// <returns>The replaced string.</returns>
		private static string ReplaceSubstr(string orgString, string substring, int startPos, int length)
		{
			// A replacement of the wrong length returns the original string unchanged, so every
			// field keeps its fixed position in the catalog number.
			if (substring.Length == length)
			{
				StringBuilder sb = new StringBuilder(orgString);
				sb.Remove(startPos, length);
				sb.Insert(startPos, substring);
				return sb.ToString();
			}
			else
			{
				return orgString;
			}
		}

		/// <summary>
		/// Gets stick type from catalog number.
		/// </summary>
		/// <param name="catalogNum">The sting of catalog.</param>
		/// <returns>The string of stick type.</returns>
		public static string GetStickType(string catalogNum)
		{
			// The type is the single character at index 5.
			CheckParams(catalogNum);
			return catalogNum.Substring(TypeSubstrStartPos, TypeSubstrLen);
		}

		/// <summary>
		/// Sets stick type to catalog number.
		/// </summary>
		/// <param name="catalogNum">The sting of catalog.</param>
		/// <param name="stickType">stick type</param>
		/// <returns>Return the new catalog number.</returns>
		public static string SetStickType(string catalogNum, string stickType)
		{
			CheckParams(catalogNum);
			return ReplaceSubstr(catalogNum, stickType, TypeSubstrStartPos, TypeSubstrLen);
		}

		/// <summary>
		/// Gets stick resolution from catalog number.
		/// </summary>
		/// <param name="catalogNum">The sting of catalog.</param>
		/// <returns>The string of stick resolution.</returns>
		public static string GetStickResolution(string catalogNum)
		{
			CheckParams(catalogNum);
			// The resolution is the single character at index 7, and the laser flag follows at
			// index 8.
			return catalogNum.Substring(ResolutionSubstrStartPos, ResolutionSubstrLen);
		}

		/// <summary>
		/// Sets stick resolution to catalog number.
		/// </summary>
		/// <param name="catalogNum">The sting of catalog.</param>
		/// <param name="stickResolution">stick resolution</param>
		/// <returns>Return the new catalog number.</returns>
		public static string SetStickResolution(string catalogNum, string stickResolution)
		{
			CheckParams(catalogNum);
			return ReplaceSubstr(catalogNum, stickResolution, ResolutionSubstrStartPos, ResolutionSubstrLen);
		}

		/// <summary>
		/// Gets stick laser from catalog number.
		/// </summary>
		/// <param name="catalogNum">The sting of catalog.</param>
		/// <returns>The string of stick laser.</returns>
		public static string GetStickLaser(string catalogNum)
		{
			CheckParams(catalogNum);
			return catalogNum.Substring(LaserStartPos, LaserSubstrLen);
		}

		/// <summary>
		/// Sets stick laser to catalog number.
		/// </summary>
		/// <param name="catalogNum">The sting of catalog.</param>
		/// <param name="laser">stick laser</param>
		/// <returns>Return the new catalog number.</returns>
		public static string SetStickLaser(string catalogNum, string laser)
		{
			CheckParams(catalogNum);
			return ReplaceSubstr(catalogNum, laser, LaserStartPos, LaserSubstrLen);
		}

		/// <summary>
		/// Gets stick length from catalog number.
		/// </summary>
		/// <param name="catalogNum">The sting of catalog.</param>
		/// <returns>The string of stick length.</returns>
		public static string GetStickLength(string catalogNum)
		{
			CheckParams(catalogNum);
			// The length is the four characters at indexes 9 to 12, for example "0300" of "450L-E4FL0300YD".
			return catalogNum.Substring(LengthSubstrStartPos, LengthSubstrLen);
		}

		/// <summary>
		/// Sets stick length to catalog number.
		/// </summary>
		/// <param name="catalogNum">The sting of catalog.</param>
		/// <param name="stickLength">stick length</param>
		/// <returns>Return the new catalog number.</returns>
		public static string SetStickLength(string catalogNum, string stickLength)
		{
			CheckParams(catalogNum);
			return ReplaceSubstr(catalogNum, stickLength, LengthSubstrStartPos, LengthSubstrLen);
		}

		/// <summary>
		/// Gets the value from specified bit of array.
		/// </summary>
		/// <param name="buffer">This bytes buffer.</param>
		/// <param name="bitsStartPos">bit start position to get.</param>
		/// <param name="bitsLength">bit length to get.</param>
		/// <returns>Returns the value.</returns>
		public static int GetBitsValueFromBytes(byte[] buffer, int bitsStartPos, int bitsLength)
		{
			// Bits are numbered least significant first within each byte, so bit 0 is the lowest
			// bit of buffer[0].
			BitArray bits = new BitArray(buffer);
			if (bits.Count < bitsLength)
			{
				string errorMsg = string.Format("The length[{0}] of bits is invalid.", bitsLength);
				throw new LcException(typeof(LcUtilities).ToString(), errorMsg);
			}

			int value = 0;
			for (int i = 0; i < bitsLength; i++)
			{
				byte boolValue = Convert.ToByte(bits.Get(bitsStartPos + i));
				// The first bit read becomes bit 0 of the result, so the value is assembled least
				// significant bit first.
				value |= (boolValue << i);
			}

			return value;
		}

		/// <summary>
		/// Sets the value to specified bit of array.
		/// </summary>
		/// <param name="bitsValue">the value to set.</param>
		/// <param name="buffer">This bytes buffer.</param>
		/// <param name="bitsStartPos">bit start position to set.</param>
		/// <param name="bitsLength">bit length to set.</param>
		public static void SetBitsValueToBytes(int bitsValue, byte[] buffer,
																int bitsStartPos, int bitsLength)
		{
			// The buffer is rebuilt from the BitArray afterwards, so bits outside the written
			// range keep their values.
			BitArray bits = new BitArray(buffer);
			if (bits.Count < (bitsStartPos + bitsLength))
			{
				return;
			}

			int count = 0;
			for (int i = (int)bitsStartPos; i < bitsStartPos + bitsLength; i++)
			{
				int tempValue = (bitsValue >> count) & 0x01;
				bits[i] = Convert.ToBoolean(tempValue);
				count++;
			}

			bits.CopyTo(buffer, 0);
		}

		/// <summary>
		/// Gets the number of lenses of the length from stick length and stick resolution.
		/// </summary>
		public static int GetStickLenses(string length, string resolution)
		{
			int stickLength;
			ConvertUtil.StringToNumber(length, out stickLength);
			int lensesMMOfUnit = GetLensesOfUnitWithResolution(resolution);
			// Integer division runs first: "0300" with 16 lenses per unit gives 300 / 150 * 16 =
			// 32, and "0320" also gives 32.
			int lenses = stickLength / StickLengthUnit * lensesMMOfUnit;
			return lenses;
		}

		/// <summary>
		/// Gets the number of lenses in 150mm with resolution.
		/// </summary>
		public static int GetLensesOfUnitWithResolution(string resolutionStr)
		{
			// A resolution string that does not parse returns 0, but one that parses to a value
			// other than 14mm or 30mm throws.
			HwResolution? resolution = EnumUtil<HwResolution>.GetEnumFromString(resolutionStr);
			if (null != resolution)
			{
				switch (resolution)
				{
					case HwResolution.Resolution14mm:
						return LenseOfFingerResolution;
					case HwResolution.Resolution30mm:
						return LenseOfHandResolution;
					default:
						break;
				}
				throw new LcException(typeof(LcUtilities).ToString(),
																"Not valid resolution.");
			}

			return 0;
		}

		/// <summary>
		/// get the length of firmware for specified string length.
		/// </summary>
		public static int GetFwBytesNum(string str)
		{
			if (!string.IsNullOrWhiteSpace(str))
			{
				// Characters are packed in units of ten 6-bit characters stored in 8 bytes ((60 +
				// 7) / 8). For example, 15 characters need 2 units, which is 16 bytes.
				int unitCount = (str.Length + FwStrUnitCharsNum - 1) / FwStrUnitCharsNum;
				return unitCount * FwStrUnitBytesNum;
			}

			return 0;
		}

		/// <summary>
		/// Gets new bit start positon after ecounting the offset.
		/// </summary>
		/// <param name="bitsStartPos">the bit start position.</param>
		/// <returns>the new bit start position.</returns>
		public static int SetBitStartPos(int bitsStartPos)
		{
			// The position advances one 6-bit character. After the tenth character of a unit it
			// jumps to the next 8-byte boundary: 54 becomes 60, which is 10 characters, so the
			// result is 1 * 8 * 8 = 64 and the 4 padding bits are skipped.
			bitsStartPos += FwOneCharBitsLen;
			int unitBitsLen = FwStrUnitBytesNum * BitsNumOneByte;
			bool isOneByte = ((bitsStartPos % unitBitsLen) / FwOneCharBitsLen) == FwStrUnitCharsNum;
			if (isOneByte)
			{
				int unitCount = (bitsStartPos / unitBitsLen) + 1;
				return (unitCount * FwStrUnitBytesNum * BitsNumOneByte);
			}
			else
			{
				return bitsStartPos;
			}
		}

		#region properties

		/// <summary>
		/// Gets or sets the folder of selected project (xml).
		/// </summary>
		public static string ProjectPath { get; set; }

		#endregion properties

		/// <summary>
		/// Check whether string is a number or not
		/// </summary>
		public static bool IsNumeric(this string text)
		{
			// Only the digits 0 to 9 pass, so a sign, a decimal point or a space makes the text
			// non-numeric. A null text throws.
			Regex reg = new Regex(@"[^0-9]+");
			return !(reg.IsMatch(text));
		}
	}
}

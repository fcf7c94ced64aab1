using System;

namespace LORLEVEX.Utilities.CIP
{
	/// <summary>
	/// Each code fits in one byte, since the enum's underlying type is byte. The values run without
	/// gaps from 0xC1 to 0xDE. Types marked in the summaries as length-prefixed have no fixed size;
	/// GetStandardDataSize returns -1 for them. Casting an arbitrary byte to this type succeeds
	/// even when no member matches, so a value from outside should be checked before use.
	/// </summary>
	public enum CipDataType : byte
	{
		/// <summary>Boolean (true, false format) one byte</summary>
		BOOL = 0xC1,
		/// <summary>1 byte signed integer (-128..127)</summary>
		SINT = 0xC2,
		/// <summary>2 byte signed integer (-32768 .. 32,767)</summary>
		INT = 0xC3,
		/// <summary>4 byte signed integer (-2E31 .. 2E31-1)</summary>
		DINT = 0xC4,
		/// <summary>8 byte signed integer (-2E63 .. 2E63-1)</summary>
		LINT = 0xC5,
		/// <summary>1 byte unsigned integer (0 .. 255)</summary>
		USINT = 0xC6,
		/// <summary>2 byte unsigned integer (0 .. 65,535)</summary>
		UINT = 0xC7,
		/// <summary>4 byte unsigned integer</summary>
		UDINT = 0xC8,
		/// <summary>8 byte unsigned integer</summary>
		ULINT = 0xC9,
		/// <summary>32 bit signed floating point number</summary>
		REAL = 0xCA,
		/// <summary>64 bit signed floating point number</summary>
		LREAL = 0xCB,
		/// <summary>Synchronous time information, based in IEEE1588</summary>
		STIME = 0xCC,
		/// <summary>Date, 2 bytes</summary>
		DATE = 0xCD,
		/// <summary>Time of day, 4 bytes</summary>
		TIME_OF_DAY = 0xCE,
		/// <summary>Date and time of day, 6 bytes</summary>
		DATE_AND_TIME = 0xCF,
		/// <summary>2 byte length indicator followed by 1 byte per character</summary>
		STRING = 0xD0,
		/// <summary>A bit string with a length of 1 byte</summary>
		BYTE = 0xD1,
		/// <summary>A bit string with a length of 2 bytes</summary>
		WORD = 0xD2,
		/// <summary>A bit string with a length of 4 bytes</summary>
		DWORD = 0xD3,
		/// <summary>A bit string with a length of 8 bytes</summary>
		LWORD = 0xD4,
		/// <summary>2 byte length indicator followed by 2 bytes per character</summary>
		STRING2 = 0xD5,
		/// <summary>Duration with resolution in microsecs, 4 bytes</summary>
		FTIME = 0xD6,
		/// <summary>8 byte duration with resolution in nanosecs</summary>
		LTIME = 0xD7,
		/// <summary>2 byte duration with resolution in millisecs</summary>
		ITIME = 0xD8,
		/// <summary>2 byte length indicator followed by 2 or more bytes per character with a char determining the character set used</summary>
		STRINGN = 0xD9,
		/// <summary>SHORT_STRING</summary>
		SHORT_STRING = 0xDA,
		/// <summary>4 byte duration with resolution in millisecs</summary>
		TIME = 0xDB,
		/// <summary>2 byte Length (in 16 bit words) followed by the EPATH</summary>
		EPATH = 0xDC,
		/// <summary>Engineering Unit</summary>
		ENGUNIT = 0xDD,
		/// <summary>2 byte length indicator followed by 1 byte per character with the character set at the end of the string</summary>
		STRINGI = 0xDE,

		// The bit-string types under the names that the drive models use.
		Bits8 = BYTE,
		Bits16 = WORD,
		Bits32 = DWORD,
		Bits64 = LWORD
	}

	/// <summary>
	/// Older one-byte codes running from 0x01 to 0x1A. They share member names with CipDataType but
	/// not values: BOOL is 0x04 here and 0xC1 there, so converting between the two must go by name,
	/// never by a numeric cast. This list has no STIME, EPATH, ENGUNIT or STRINGI. MAX_VALUE has
	/// the same value as LWORD, so converting 0x1A to a name may give either. A range check against
	/// MAX_VALUE accepts every listed code, but zero lies below the first code.
	/// </summary>
	public enum CipOldDataType : byte
	{
		/// <summary> 16-bit bit string </summary>
		WORD = 0x01,
		/// <summary> 16-bit unsigned integer </summary>
		UINT = 0x02,
		/// <summary> 16-bit signed integer </summary>
		INT = 0x03,
		/// <summary> Boolean </summary>
		BOOL = 0x04,
		/// <summary> -128 to 127 </summary>
		SINT = 0x05,
		/// <summary> 32-bit signed integer </summary>
		DINT = 0x06,
		/// <summary> 64-bit signed integer </summary>
		LINT = 0x07,
		/// <summary> 0 - 255 </summary>
		USINT = 0x08,
		/// <summary> 32-bit positive integer </summary>
		UDINT = 0x09,
		/// <summary> 64-bit unsigned integer </summary>
		ULINT = 0x0A,
		/// <summary>  32-bit floating point </summary>
		REAL = 0x0B,
		/// <summary> 64-bit floating point </summary>
		LREAL = 0x0C,
		/// <summary> Duration type - interval time </summary>
		ITIME = 0x0D,
		/// <summary>  Duration type, millisecond resolution </summary>
		TIME = 0x0E,
		/// <summary> Duration type, microsecond resolution </summary>
		FTIME = 0x0F,
		/// <summary>  Duration type - long duration, nanosecond resolution </summary>
		LTIME = 0x10,
		/// <summary> Date type </summary>
		DATE = 0x11,
		/// <summary>  Time of day </summary>
		TIME_OF_DAY = 0x12,
		/// <summary> Date and time of day </summary>
		DATE_AND_TIME = 0x13,
		/// <summary>  1st word, length, characters</summary>
		STRING = 0x14,
		/// <summary> 1st word, length, multibyte type (see Vol 2, Table J-1.2) 2 byte per character </summary>
		STRING2 = 0x15,
		/// <summary> STRINGN 1.Word Actual length 1.Byte Char Set 2.Word Characters</summary>
		STRINGN = 0x16,
		/// <summary> SHORT_STRING </summary>
		SHORT_STRING = 0x17,
		/// <summary> 8-bit bit string </summary>
		BYTE = 0x18,
		/// <summary> 32-bit bit string </summary>
		DWORD = 0x19,
		/// <summary> 64-bit bit string </summary>
		LWORD = 0x1A,
		/// <summary> Highest defined value </summary>
		MAX_VALUE = 0x1A
	}
}

/*
 * Maps a CIP data type code to its fixed encoded size in bytes. Length-prefixed strings, EPATH and
 * any code not listed give -1, which marks a type with no fixed size.
 */
namespace LORLEVEX.Utilities.CIP
{
	public static class CipEnumExtensions
	{
		public static int GetStandardDataSize(this CipDataType dataType)
		{
			switch (dataType)
			{
				// These types carry their own length prefix, so their size depends on the data.
				case CipDataType.STRING:
				case CipDataType.STRING2:
				case CipDataType.STRINGN:
				case CipDataType.SHORT_STRING:
				case CipDataType.EPATH:
				case CipDataType.STRINGI:
					return -1;
				case CipDataType.BOOL:
				case CipDataType.SINT:
				case CipDataType.USINT:
				case CipDataType.BYTE:
					return 1;
				case CipDataType.INT:
				case CipDataType.UINT:
				case CipDataType.DATE:
				case CipDataType.WORD:
				case CipDataType.ITIME:
				case CipDataType.ENGUNIT:
					return 2;
				case CipDataType.DINT:
				case CipDataType.UDINT:
				case CipDataType.REAL:
				case CipDataType.TIME_OF_DAY:
				case CipDataType.DWORD:
				case CipDataType.FTIME:
				case CipDataType.TIME:
					return 4;
				case CipDataType.DATE_AND_TIME:
					// DATE_AND_TIME is the only 6-byte type.
					return 6;
				case CipDataType.LINT:
				case CipDataType.ULINT:
				case CipDataType.LREAL:
				case CipDataType.LWORD:
				case CipDataType.LTIME:
					return 8;
				default:
					// Covers STIME and any other byte value that is not listed.
					return -1;
			}
		}
	}
}

/*
 * Static, stateless conversions for data-log and recipe configuration. It maps integer ACF data
 * type codes to DLGRCP variable types, and maps DLGRCP types back to AcfStandardDataType. It also
 * moves an array index within a variable name and turns a separator setting into the text placed
 * between header columns. No method keeps state, so they can be called in any order.
 */
using ZalveLia.Acf.Control;
using System;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP
{
    public class DLGRCP_Helper
    {
        public const int DLGRCP_ARRAY_MAX_DIMENSION = 3;
        public const int MAX_VAR_VA_PER_VARSET = 128;
        public const int MAX_STRING_VAR_PER_SET = 4;
        public const int MAX_DATALOG_SET = 10;
        public const int MAX_RECIPE_SET = 10;
        public const string DATALOG_SET_NAME = "DSET";
        public const string RECIPE_SET_NAME = "RCP";
        public const string VAR_STRING_DATATYPE_NAME = "STRING";

        /// <summary>
        /// In four cases two input codes map to one type: 7 and 29 both give ISA_TYPUSINT, and
        /// likewise 8/30, 9/31 and 10/32 give UINT, UDINT and ULINT. Any code not listed yields
        /// UNDEFINED rather than an exception.
        /// </summary>
        public static DLGRCP_VAR_DATATYPE GetDLGRCPDatatype(int acfStandardDataTypeEnum)
        {
            switch (acfStandardDataTypeEnum)
            {
                case 4:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPBOOL;
                case 7:
                case 29:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPUSINT;
                case 8:
                case 30:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPUINT;
                case 9:
                case 31:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPUDINT;
                case 10:
                case 32:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPULINT;
                case 12:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPSTRING;
                case 15:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPDATE;
                case 19:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPTIME;
                case 22:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPREAL;
                case 23:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPLREAL;
                case 25:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPSINT;
                case 26:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPINT;
                case 27:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPDINT;
                case 28:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPLINT;
                default:
                    return DLGRCP_VAR_DATATYPE.UNDEFINED;
            }
        }

        /// <summary>
        /// The reverse mapping also covers BYTE, WORD, DWORD and LWORD, which GetDLGRCPDatatype
        /// never produces. It has no ISA_TYPSTRING case, so STRING, like UNDEFINED and any other
        /// unlisted member, comes back as AcfStandardDataType.Undefined.
        /// </summary>
        public static AcfStandardDataType GetACFDatatype(DLGRCP_VAR_DATATYPE ZalveLiaDataType)
        {
            switch (ZalveLiaDataType)
            {
                case DLGRCP_VAR_DATATYPE.ISA_TYPBOOL:
                    return AcfStandardDataType.Bool;
                case DLGRCP_VAR_DATATYPE.ISA_TYPSINT:
                    return AcfStandardDataType.SInt;
                case DLGRCP_VAR_DATATYPE.ISA_TYPINT:
                    return AcfStandardDataType.Int;
                case DLGRCP_VAR_DATATYPE.ISA_TYPUINT:
                    return AcfStandardDataType.UInt;
                case DLGRCP_VAR_DATATYPE.ISA_TYPUSINT:
                    return AcfStandardDataType.USInt;
                case DLGRCP_VAR_DATATYPE.ISA_TYPDINT:
                    return AcfStandardDataType.Dint;
                case DLGRCP_VAR_DATATYPE.ISA_TYPUDINT:
                    return AcfStandardDataType.UDInt;
                case DLGRCP_VAR_DATATYPE.ISA_TYPLINT:
                    return AcfStandardDataType.Lint;
                case DLGRCP_VAR_DATATYPE.ISA_TYPULINT:
                    return AcfStandardDataType.ULInt;
                case DLGRCP_VAR_DATATYPE.ISA_TYPREAL:
                    return AcfStandardDataType.Real;
                case DLGRCP_VAR_DATATYPE.ISA_TYPLREAL:
                    return AcfStandardDataType.LReal;
                case DLGRCP_VAR_DATATYPE.ISA_TYPTIME:
                    return AcfStandardDataType.Time;
                case DLGRCP_VAR_DATATYPE.ISA_TYPDATE:
                    return AcfStandardDataType.Date;
                case DLGRCP_VAR_DATATYPE.ISA_TYPBYTE:
                    return AcfStandardDataType.Byte;
                case DLGRCP_VAR_DATATYPE.ISA_TYPDWORD:
                    return AcfStandardDataType.DWord;
                case DLGRCP_VAR_DATATYPE.ISA_TYPLWORD:
                    return AcfStandardDataType.LWord;
                case DLGRCP_VAR_DATATYPE.ISA_TYPWORD:
                    return AcfStandardDataType.Word;
                default:
                    return AcfStandardDataType.Undefined;
            }
        }

        /// <summary>
        /// Moves the first bracketed index to the end of the name. For "arr[3].field", '[' is at 3
        /// and ']' at 5, so the suffix is "[3]" and the result is "arr.field[3]". Only the first
        /// '[' and the first ']' are used, so "a[1][2]" becomes "a[2][1]". A name without both
        /// brackets comes back unchanged, and null or empty gives an empty string.
        /// </summary>
        public static string GenerateVariableName(string variableName)
        {
            if (string.IsNullOrEmpty(variableName))
            {
                return string.Empty;
            }
            var indexVariable = variableName;
            if (variableName.Contains('[') && variableName.Contains(']'))
            {
                var startIndex = variableName.IndexOf("[");
                var stopIndex = variableName.IndexOf("]");
                var suffix = variableName.Substring(startIndex, stopIndex - startIndex + 1);
                indexVariable = variableName.Remove(startIndex, stopIndex - startIndex + 1) + suffix;
            }

            return indexVariable;
        }

        /// <summary>
        /// The manager's CreateHeaderFile writes this text before each variable name on a set's
        /// header line. An unlisted value returns an empty string, so the names on that line would
        /// run together.
        /// </summary>
        public static string GetSeparatorString(DLGRCP_SEPARATOR separator)
        {
            switch (separator)
            {
                case DLGRCP_SEPARATOR.COMMA: return ",";
                case DLGRCP_SEPARATOR.SEMI_COLON: return ";";
                case DLGRCP_SEPARATOR.SPACE: return " ";
                case DLGRCP_SEPARATOR.TAB: return "\t";
                default: return string.Empty;
            }
        }
    }
}

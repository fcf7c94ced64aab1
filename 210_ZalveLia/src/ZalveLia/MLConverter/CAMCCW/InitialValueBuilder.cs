/*
 * Turns MicroLogix initial-value tokens into the comma-separated, parenthesised initial-value text
 * used for CCW variables. The public entry points choose a path by the token provider interface.
 * Flat token lists are joined directly. A leading 16-bit word can be split into the struct's
 * leading BOOL members. Structure arrays produce one parenthesised group per element, built either
 * from packed bits or member by member through token indexes. Every token goes through one
 * per-type formatter, and results pass through CompactNotation, which drops trailing empty
 * entries.
 */
using ZalveLia.MLConverter.Globalization;
using ZalveLia.MLConverter.Mapping;
using Microsoft.Build.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ZalveLia.MLConverter.MicroLogix1000Parser;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.MLConverter.CAMCCW
{
    public static class InitialValueBuilder
    {
        /// <summary>
        /// Structure types named here skip the leading-word bit unpacking and are mapped member by
        /// member in ComputeCsvInitialValueForComplex.
        /// </summary>
        private const string PlsTypeName = "PLS_Data";
        private const string MgTypeName = "MG";
        private const string RiTypeName = "RI";
        private const string RixTypeName = "RIX";
        /// <summary>
        /// Struct name for which the unpacked bit order is reversed in
        /// ComputeCsvInitialValuesForAStructSimple.
        /// </summary>
        private const string PdTypeName = "PD";

        private const string VariableTypeInt = "INT";
        private const string VariableTypeDint = "DINT";
        private const string VariableTypeBool = "BOOL";
        private const string VariableTypeReal = "REAL";
        private const string VariableTypeStr = "STRING";

        private const string VariableItemIp = "IP";

        /// <summary>
        /// Uses the flat path when basic tokens are exposed, otherwise the structure-array path.
        /// InvalidInitialValue from either yields an empty string and a warning. Other exceptions
        /// propagate, such as ArgumentException for bad additional bits or
        /// InvalidOperationException for an unknown provider.
        /// </summary>
        public static string ComputeCsvInitialValuesForAStruct(this IVariableInitialisation variableInitialisation, ProjectDataTypesDataType xmlStruct, IList<Tuple<int, bool, string>> additionalInitialValuesBit)
        {
            if (variableInitialisation == null)
            {
                throw new ArgumentNullException("variableInitialisation");
            }
            if (xmlStruct == null)
            {
                throw new ArgumentNullException("xmlStruct");
            }

            string result;
            try
            {
                IBasicTokenProvider basicTokenProvider = (variableInitialisation as IBasicTokenProvider);

                result = (basicTokenProvider == null)
                    ? ComputeCsvInitialValueForComplex(variableInitialisation, xmlStruct, additionalInitialValuesBit)
                    : ComputeCsvInitialValuesForAStructSimple(basicTokenProvider.InitValueTokens, xmlStruct, additionalInitialValuesBit);
            }
            catch (InvalidInitialValue)
            {
                result = string.Empty;
                DisplayWarningInitialValueNotImported(variableInitialisation);
            }

            return CompactNotation(result);
        }
        
        /// <summary>
        /// Only basic token providers are accepted. With isFloat, plain integer values gain a ".0"
        /// suffix.
        /// </summary>
        public static string ComputeCsvInitialValues(this IVariableInitialisation variableInitialisation, bool isFloat)
        {
            if (variableInitialisation == null)
            {
                throw new ArgumentNullException("variableInitialisation");
            }
            IBasicTokenProvider basicTokenProvider = (variableInitialisation as IBasicTokenProvider);
            if (basicTokenProvider == null)
            {
                throw new ArgumentException("variableInitialisation");
            }
            string result;
            try
            {
                result = ComputeCsvBasicInitialValues(basicTokenProvider.InitValueTokens, isFloat);
            }
            catch (InvalidInitialValue)
            {
                result = string.Empty;
                DisplayWarningInitialValueNotImported(variableInitialisation);
            }
            return CompactNotation(result);
        }
        
        /// <summary>
        /// Joins already formatted strings and compacts them, so ["1","",""] gives "1". Its warning
        /// carries no source position.
        /// </summary>
        public static string ComputeCsvInitialValues(this List<string> lstInitialValues, string variableName)
        {
            if (lstInitialValues == null)
            {
                throw new ArgumentNullException("lstInitialValues");
            }
            string result;
            try
            {
                result = ComputeCsvBasicInitialValues(lstInitialValues);
            }
            catch (InvalidInitialValue)
            {
                result = string.Empty;
                DisplayWarningInitialValueNotImported(variableName, 0, 0);
            }
            return result;
        }
        
        /// <summary>
        /// Warns only when NumUsed is above zero. The position comes from the first item the
        /// initialisation enumerates, or 0,0 when it enumerates nothing.
        /// </summary>
        public static void DisplayWarningInitialValueNotImported(this IVariableInitialisation variableInitialisation)
        {
            if (variableInitialisation == null)
            {
                throw new ArgumentNullException("variableInitialisation");
            }
            if (variableInitialisation.NumUsed > 0u)
            {
                int line = 0;
                int column = 0;
                var at = variableInitialisation.FirstOrDefault();
                if (at != null)
                {
                    line = at.Line;
                    column = at.Column;
                }
                DisplayWarningInitialValueNotImported(variableInitialisation.RsLogixName, line, column);
            }
        }
        /// <summary>
        /// The warning's file is the SLC source project path when conversion parameters are set,
        /// otherwise null.
        /// </summary>
        private static void DisplayWarningInitialValueNotImported(string variableName, int line, int column)
        {
            Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null,
                Singleton<ParameterProvider>.Instance.Parameter == null ? null : Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath,
                line, column, 0, 0, string.Format(ConversionReportResource.InitialValueIgnored, variableName), null, ConversionReportResource.InitialValueIgnored));
        }
        

        /// <summary>
        /// Emits one "(...)" group per array element, joined by commas, e.g. "(1,0),(0,1)". Each
        /// group is compacted on its own, so an empty group "()" collapses to nothing. The trailing
        /// comma this leaves is removed by the caller's CompactNotation, while empty groups in the
        /// middle keep their slot.
        /// </summary>
        private static string ComputeCsvInitialValueForComplex(IVariableInitialisation variableInitialisation, ProjectDataTypesDataType xmlStruct, IList<Tuple<int, bool, string>> additionalInitialValuesBit)
        {
            var structureArrayTokenProvider = variableInitialisation as IStructureArrayTokenProvider;
            if (structureArrayTokenProvider == null)
            {
                throw new InvalidOperationException("Cannot decide if VariableInitialisation is Basic or Structure for: " + variableInitialisation.RsLogixName);
            }
            string csv = string.Empty;
            bool isNotIgnoreRaxType = variableInitialisation.DataTypeName != PlsTypeName && variableInitialisation.DataTypeName != MgTypeName && variableInitialisation.DataTypeName != RiTypeName && variableInitialisation.DataTypeName != RixTypeName;
            for (int i = 0; i < structureArrayTokenProvider.StructureInitValueTokens.Count; i++)
            {
                string separator = string.Empty;
                if (i != 0)
                {
                    separator = ",";
                }
                var tokens = structureArrayTokenProvider.StructureInitValueTokens[i];
                string structValues;
                if (isNotIgnoreRaxType)
                {
                    structValues = "(" + ComputeCsvInitialValuesForAStructSimple(tokens, xmlStruct, additionalInitialValuesBit)  + ")";
                }
                else 
                {
                    structValues = "(" + ComputeCsvInitialValuesForAStructComplex(tokens, xmlStruct.Struct.First().Variable)  + ")";
                }
                csv = csv + separator + CompactNotation(structValues);
            }
            return csv;
        }
        

        /// <summary>
        /// Builds one token per member, in declaration order, located by TokenArrayID. BOOL members
        /// take one bit of their source word. Formatting adds no float suffix.
        /// </summary>
        private static string ComputeCsvInitialValuesForAStructComplex(IList<MicroLogixTokenData> initValueTokens, ProjectDataTypesDataTypeStructVariable[] variable)
        {
            var initValues = new List<MicroLogixTokenData>();
            foreach (var structItem in variable)
            {
                initValues.Add(structItem.DataType == VariableTypeBool ?
                    GetBoolToken(structItem, initValueTokens) :
                    GetTokenToAdd(structItem, initValueTokens));
            }
            return ComputeCsvBasicInitialValues(initValues, false);
        }

        private static MicroLogixTokenData GetBoolToken(ProjectDataTypesDataTypeStructVariable structItem, IList<MicroLogixTokenData> initValueTokens)
        {
            // Throws InvalidInitialValue unless the source token parses as a 16-bit signed
            // integer (hexadecimal for Hexa tokens).
            var srcToken = initValueTokens[structItem.TokenArrayID];
            string srcValue = srcToken.TokValue;
            var srcStyles = System.Globalization.NumberStyles.Integer;
            // HexNumber parsing rejects a "0x" prefix, so it is stripped first.
            if (srcToken.TokType == MicroLogixTokenType.Hexa && srcValue != null)
            {
                srcStyles = System.Globalization.NumberStyles.HexNumber;
                if (srcValue.StartsWith("0X", System.StringComparison.InvariantCultureIgnoreCase))
                    srcValue = srcValue.Remove(0, 2);
            }
            short int16Value;
            if (short.TryParse(srcValue, srcStyles, System.Globalization.NumberFormatInfo.InvariantInfo, out int16Value))
            {
                // E.g. token 0x0005 with TokenBitID 2: "0005" is 5, and 5 & 4 is nonzero, so the
                // new Int16 token holds "1".
                var val = GetBitValue(int16Value, structItem.TokenBitID);
                return new MicroLogixTokenData(srcToken.Line, srcToken.Column, MicroLogixTokenType.Int16) { TokValue = val };
                    
            }
            throw new InvalidInitialValue();
        }

        /// <summary>
        /// An IP STRING member has its integer rewritten as a quoted dotted address. INT, DINT,
        /// REAL and STRING members are used as is. IOI, RiACP and RixACP members become one Array
        /// token spanning ArrayLength tokens. Any other member type throws InvalidInitialValue, so
        /// the whole variable falls back to an empty value with a warning.
        /// </summary>
        private static MicroLogixTokenData GetTokenToAdd(ProjectDataTypesDataTypeStructVariable structItem, IList<MicroLogixTokenData> initValueTokens)
        {
            if (structItem.Name == VariableItemIp && structItem.DataType == VariableTypeStr)
            {
                var srcToken = initValueTokens[structItem.TokenArrayID];
                srcToken.TokValue = ConvertToIpString(srcToken.TokValue);
                return srcToken;
            }
            else if (structItem.DataType == VariableTypeInt ||
                structItem.DataType == VariableTypeDint ||
                structItem.DataType == VariableTypeReal ||
                structItem.DataType == VariableTypeStr)
            {
                return initValueTokens[structItem.TokenArrayID];
            }
            else if (structItem.DataType == "IOI" ||
                structItem.DataType == "RiACP" ||
                structItem.DataType == "RixACP")
            {
                var srcToken = initValueTokens[structItem.TokenArrayID];
                srcToken.TokValue = GetArrayValueString(initValueTokens, structItem.TokenArrayID, structItem.ArrayLength);
                // Retyped as Array so ComputeCsvInitialValue passes the prebuilt "(...)" text
                // through unchanged.
                srcToken.TokType = MicroLogixTokenType.Array;
                return srcToken;
            }
            throw new InvalidInitialValue();
        }
        
        /// <summary>
        /// Takes len tokens from start, e.g. start 3 and len 2 formats tokens 3 and 4 as "(a,b)".
        /// All of these indexes must lie inside the list.
        /// </summary>
        private static string GetArrayValueString(IList<MicroLogixTokenData> initValueTokens, int start, int len)
        {
            var valueForArray = new List<MicroLogixTokenData>();
            for (int n = start; n < start + len; n++)
            {
                valueForArray.Add(initValueTokens[n]);
            }
            return "(" + ComputeCsvBasicInitialValues(valueForArray, false) + ")";
        }

        private static string ConvertToIpString(string inputStr)
        {
            int tmpIp;
            if (!int.TryParse(inputStr, out tmpIp))
            {
                return inputStr;
            }
            string s = string.Empty;
            uint valUnsigned = (uint)tmpIp;
            for (int i = 0; i < 4; i++)
            {
                s += valUnsigned % 256 + ".";
                valUnsigned /= 256;
            }
            return "'" + s.TrimEnd('.') + "'";
        }

        /// <summary>
        /// Bit 0 is the least significant, e.g. value 6 with bitID 1 gives "1".
        /// </summary>
        private static string GetBitValue(short int16Value, int bitID)
        {
            short shift = 1;
            shift <<= bitID;
            if ((int16Value & shift) == 0)
            {
                return "0";
            }
            return "1";
        }

        /// <summary>
        /// The first token must be a decimal or hex word within 0..65535, otherwise
        /// InvalidInitialValue is thrown. An empty list makes First() throw. Remaining tokens are
        /// appended unchanged after the bit values.
        /// </summary>
        private static string ComputeCsvInitialValuesForAStructSimple(IList<MicroLogixTokenData> initValueTokens, ProjectDataTypesDataType xmlStruct, IList<Tuple<int, bool, string>> additionalInitialValuesBit)
        {
            string result;
            var firstToken = initValueTokens.First();
            string firstValue = firstToken.TokValue;
            if (firstToken.TokType == MicroLogixTokenType.Int16 || firstToken.TokType == MicroLogixTokenType.Hexa)
            {
                System.Globalization.NumberStyles numberStyles;
                if (firstToken.TokType == MicroLogixTokenType.Hexa)
                {
                    numberStyles = System.Globalization.NumberStyles.HexNumber;
                    if (firstValue.StartsWith("0X",System.StringComparison.InvariantCultureIgnoreCase))
                        firstValue = firstValue.Remove(0, 2);
                }
                else numberStyles = System.Globalization.NumberStyles.Integer;

                ushort result2;
                if (ushort.TryParse(firstValue, numberStyles, System.Globalization.NumberFormatInfo.InvariantInfo, out result2))
                {
                    var structVars = xmlStruct.Struct.First().Variable;
                    List<bool> boolValue;
                    // For PD the array is reversed so index n is bit n, and index 14 is then
                    // overwritten with bit 15. Otherwise index n is bit 15 - n. E.g. word 5 with
                    // three BOOL members gives 1,0,1 for PD and 0,0,0 otherwise.
                    if (xmlStruct.Name == PdTypeName)
                    {
                        var arrayOfBits = result2.ToBooleanArray();
                        Array.Reverse(arrayOfBits);
                        arrayOfBits[14] = arrayOfBits[15];
                        boolValue = arrayOfBits.ToList();
                    }
                    else boolValue = result2.ToBooleanArray().ToList();

                    var newInitValue = new List<MicroLogixTokenData>();
                    
                    // bool values
                    int cpt = 0;
                    // Counts BOOL members case-insensitively and stops at the first non-BOOL
                    // member, so later BOOL members get no bit.
                    foreach (var item in structVars)
                    {
                        if (string.Compare(item.DataType, VariableTypeBool, System.StringComparison.InvariantCultureIgnoreCase) != 0)
                            break;
                        cpt++;
                    }

                    for (int n = 0; n < cpt; n++)
                    {
                        string val = boolValue[n] ? "1" : "0";
                        newInitValue.Add(new MicroLogixTokenData(firstToken.Line, firstToken.Column, MicroLogixTokenType.Int16) { TokValue = val });
                    }

                    // Each entry is (bit number, expected bit, value). The index 16 - Item1 must
                    // be in 0..15, so Item1 = 1 reads index 15. The first entry whose bit equals
                    // Item2 adds Item3 as one token and ends the scan. Range and null errors raise
                    // ArgumentException, which the entry points do not catch.
                    if (additionalInitialValuesBit != null)
                    {
                        foreach (var addInitValue in additionalInitialValuesBit)
                        {
                            int intIdx = 16 - addInitValue.Item1 ;
                            if (intIdx >= boolValue.Count || intIdx < 0)
                            {
                                throw new ArgumentException(string.Format("Invalid value of {0}", intIdx), "additionalInitialValuesBit");
                            }
                            if (boolValue[intIdx] != addInitValue.Item2)
                            {
                                continue;
                            }
                            string val;
                            if (addInitValue.Item3 == null)
                            {
                                throw new ArgumentException(string.Format("Missing value of {0}", boolValue[intIdx]), "additionalInitialValuesBit");
                            }
                            val = addInitValue.Item3;
                            newInitValue.Add(new MicroLogixTokenData(firstToken.Line, firstToken.Column, MicroLogixTokenType.Int16) { TokValue = val });
                            break;
                        }
                    }

                    // other values
                    for (int n = 1; n < initValueTokens.Count; n++)
                    {
                        newInitValue.Add(initValueTokens[n]);
                    }

                    result = ComputeCsvBasicInitialValues(newInitValue, false);
                }
                else
                {
                    throw new InvalidInitialValue();
                }
            }
            else
            {
                throw new InvalidInitialValue();
            }
            return result;
        }

        /// <summary>
        /// E.g. Int16 "5", Int16 "0" and Hexa "0x1F" give "5,,16#1F". With isFloat, "5" becomes
        /// "5.0", while empty or non-integer text is left as is.
        /// </summary>
        private static string ComputeCsvBasicInitialValues(List<MicroLogixTokenData> initValueTokens, bool isFloat)
        {
            var csv = string.Empty;
            for (int i = 0; i < initValueTokens.Count; i++)
            {
                MicroLogixTokenData initValue = initValueTokens[i];
                if (i != 0)
                {
                    csv += ",";
                }
                string useInitialValue = ComputeCsvInitialValue(initValue);
                if (isFloat && Regex.IsMatch(useInitialValue, @"(^[\+\-]?[0-9]+)$"))
                {
                    useInitialValue += ".0";
                }
                csv += useInitialValue;
            }
            return InitialValueBuilder.CompactNotation(csv);
        }

        private static string ComputeCsvBasicInitialValues(List<string> lstInitValues)
        {
            var csv = string.Empty;
            for (int i = 0; i < lstInitValues.Count; i++)
            {
                if (i != 0)
                {
                    csv += ",";
                }
                csv += lstInitValues[i];
            }
            return InitialValueBuilder.CompactNotation(csv);
        }

        /// <summary>
        /// A null token, or a token type with no case below, throws InvalidInitialValue.
        /// </summary>
        private static string ComputeCsvInitialValue(MicroLogixTokenData initValue)
        {
            if (initValue == null)
            {
                throw new InvalidInitialValue();
            }
            string useInitialValue;
            switch (initValue.TokType)
            {
                // All-zero decimal text becomes empty, leaving that CSV slot blank.
                case MicroLogixTokenType.Int32:
                case MicroLogixTokenType.Int16:
                    useInitialValue = InitialValueBuilder.GetInitialValueCompact(initValue.TokValue);
                    break;
                // E.g. "0x1F" becomes "16#1F". An all-zero value such as "0x00" becomes empty,
                // with no prefix.
                case MicroLogixTokenType.Hexa:
                    useInitialValue = initValue.TokValue;
                    if (useInitialValue.StartsWith("0X",System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        useInitialValue = useInitialValue.Remove(0, 2);
                    }
                    useInitialValue = InitialValueBuilder.GetInitialValueCompact(useInitialValue);
                    if (!string.IsNullOrEmpty(useInitialValue))
                    {
                        useInitialValue = "16#" + useInitialValue;
                    }
                    break;
                case MicroLogixTokenType.Real:
                    useInitialValue = initValue.TokValue;
                    break;
                case MicroLogixTokenType.Array:
                    useInitialValue = initValue.TokValue;
                    break;
                case MicroLogixTokenType.String:
                    useInitialValue = UpdateStringForCcwFormat(initValue.TokValue);
                    break;
                default:
                    throw new InvalidInitialValue();
            }
            return useInitialValue;
        }

        /// <summary>
        /// Strips one double quote at each end, escapes $ as $$ and then ' as $', and wraps the
        /// text in single quotes, e.g. "it's $5" becomes 'it$'s $$5'. Escaping $ first keeps the $
        /// added for quotes from being doubled. Null or empty text gives an empty string.
        /// </summary>
        private static string UpdateStringForCcwFormat(string slcString)
        {
            if (slcString == null)
            {
                return string.Empty;
            }
            string ccwString = slcString;
            if (ccwString.StartsWith("\""))
            {
                ccwString = ccwString.Substring(1, ccwString.Length - 1);
            }
            if (ccwString.EndsWith("\""))
            {
                ccwString = ccwString.Substring(0, ccwString.Length - 1);
            }
            ccwString = ccwString.Replace("$", "$$");
            ccwString = ccwString.Replace("'", "$'");
            if (!ccwString.Equals(string.Empty))
            {
                ccwString = "'" + ccwString + "'";
            }
            return ccwString;
        }

        /// <summary>
        /// Text made only of '0' characters gives empty, e.g. "000"; any other text, e.g. "0010",
        /// is returned unchanged.
        /// </summary>
        private static string GetInitialValueCompact(string initValue)
        {

            if (!string.IsNullOrEmpty(initValue.Trim(new char[]
            {
                '0'
            })))
            {
                return initValue;
            }
            return string.Empty;
        }

        /// <summary>
        /// Loops until neither rule applies, e.g. "1,2,,()" becomes "1,2,," and then "1,2". Empty
        /// entries inside the value are kept, so later positions stay aligned.
        /// </summary>
        public static string CompactNotation(string value)
        {
            while (RemoveInitialValueTrailerComma(ref value) || RemoveInitialValueTrailerParenthesis(ref value))
            {
            }
            return value;
        }

        /// <summary>
        /// Removes one trailing "()" per call and reports whether it did.
        /// </summary>
        private static bool RemoveInitialValueTrailerParenthesis(ref string initialValue)
        {
            bool isRemoved = false;
            if (!string.IsNullOrEmpty(initialValue) && initialValue.EndsWith("()"))
            {
                isRemoved = true;
                initialValue = initialValue.Remove(initialValue.Length - 2, 2);
            }
            return isRemoved;
        }

        /// <summary>
        /// Removes all trailing commas at once and reports whether any were removed.
        /// </summary>
        private static bool RemoveInitialValueTrailerComma(ref string initialValue)
        {
            bool isRemoved = false;
            if (!string.IsNullOrEmpty(initialValue))
            {
                var trimmed = initialValue.TrimEnd(new char[]
                {
                    ','
                });
                isRemoved = (trimmed != initialValue);
                initialValue = trimmed;
            }
            return isRemoved;
        }
        

        /// <summary>
        /// Signals an unconvertible value. The Compute entry points catch it and substitute an
        /// empty string plus a warning.
        /// </summary>
        [Serializable]
        private class InvalidInitialValue : Exception
        {
            public InvalidInitialValue()
            {
            }
        }
    }
}

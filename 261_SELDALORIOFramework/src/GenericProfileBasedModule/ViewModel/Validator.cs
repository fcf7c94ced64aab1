/*
 * Checks configuration text typed in one of four radices and returns a Resource error message, or
 * an empty string when the text is acceptable. ValidateConfigurationData runs the format check
 * that matches the radix. Only if that passes does it run a length check, which counts
 * comma-separated values against the module's maximum. Empty or whitespace text passes every
 * check.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SELDALOR.IOFramework.Globalization;

namespace SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel
{
    public class Validator
    {
        public static string ValidateConfigurationData(string configurationData, ushort maximumLength, ConfigRadixEnumValue currentConfigRadix)
        {
            string textError = string.Empty;
            

            // A radix outside these four cases gets no format check and goes straight to the
            // length check.
            switch (currentConfigRadix)
            {
                case ConfigRadixEnumValue.Ascii:
                    textError = ValidateASCIIFormatConfigData(configurationData);
                    break;
                case ConfigRadixEnumValue.Binary:
                    textError = ValidateBinaryFormatConfigData(configurationData);
                    break;
                case ConfigRadixEnumValue.Decimal:
                    textError = ValidateDecimalFormatConfigData(configurationData);
                    break;
                case ConfigRadixEnumValue.Hex:
                    textError = ValidateHexFormatConfigData(configurationData);
                    break;
            }

            if (String.IsNullOrWhiteSpace(textError))
            {
                return ValidateConfigurationDataLength(configurationData, maximumLength, currentConfigRadix);
            }
            
            return textError;
        }

        /// <summary>
        /// Empty or whitespace text has no length to check.
        /// </summary>
        private static string ValidateConfigurationDataLength(string configurationData, ushort maximumLength, ConfigRadixEnumValue currentRadix)
        {
            if (String.IsNullOrWhiteSpace(configurationData))
            {
                return string.Empty;
            }

            // The converted text replaces the input, so the comma count below is taken on the
            // decimal form; any conversion error is reported as an ASCII format error.
            if (currentRadix == ConfigRadixEnumValue.Ascii)
            {
                try
                {
                    configurationData= NumSystemConverter.ConvertASCIIValue(configurationData);
                }
                catch (System.Exception)
                {
                    return Resource.ValidatorDefaultConfigASCIIFormatErrorToolTip;
                }
            }


            // Counts values by splitting on commas: "1, 2, 3" is three items, so it fails when
            // maximumLength is 2.
            if (configurationData.Split(',').Count() > maximumLength)
            {
                return Resource.ValidatorConfigDataLengthLargerThanMaxiLengthToolTip;
            }

            return string.Empty;

        }

        private const string regExpModuleSeriesRule1 = "^([A-Z])([A-E]){0,1}$";
        private const string regExpModuleSeriesRule2 = ">AE";

        /// <summary>
        /// Allows up to five digits per value, separated by commas, with optional spaces after each
        /// value and after each comma; 99999 passes this pattern, and the range loop then rejects
        /// it.
        /// </summary>
        private const string regDefaultConfigDecimalRule = "^\\d{1,5}\\s*(,\\s*\\d{1,5}\\s*)*$";

        /// <summary>
        /// Each value must be exactly sixteen 0 or 1 digits.
        /// </summary>
        private const string regDefaultConfigBinaryRule = @"^[01]{16}\s*(,\s*[01]{16}\s*)*$";

        /// <summary>
        /// Each value must be 0x or 0X followed by exactly four hex digits, such as 0x1234 or
        /// 0XABCD.
        /// </summary>
        private const string regDefaultConfigHexRule = @"^0[xX][0-9a-fA-F]{4}\s*(,\s*0[xX][0-9a-fA-F]{4}\s*)*$";

        /// <summary>
        /// The rule is:
        ///     \00[A-Z]:00->1A
        ///   \(20:1B ESC)
        ///   \012A1013:0A(space)->'(!)->_->~\00B0->\FF[B0F]->^(\^[AZ included)->\B7(|)->\BD(])->\B8(\)->\BE(~)
        /// </summary>
        private const string regDefaultConfigASCIIRule = @"^(\\00|\^[A-Z]|\x20|[\x21-\x5B]|[\x5F-\x7E]|\x5D|\\[\x5C]|\\[\x5E]|\\0[0-F]|\\1[0-F]|\\2[0-F]|\\3[0-F]|\\4[0-F]|\\5[0-F]|\\6[0-F]|\\7[0-F]|\\8[0-F]|\\9[0-F]|\\A[0-F]|\\B[0-F]|\\C[0-F]|\\D[0-F]|\\E[0-F]|\\F[0-F])*$";

        static string ValidateDecimalFormatConfigData(string configurationData)
        {
            if (String.IsNullOrWhiteSpace(configurationData))
            {
                return string.Empty;
            }


            if (!Regex.IsMatch(configurationData, regDefaultConfigDecimalRule))
            {
                return Resource.ValidatorConfigDecFormatErrorToolTip;
            }
            
            string[] result = configurationData.Split(',');

            // Each item must fit in 16 bits; Convert.ToUInt16 throws above 65535, and that is
            // reported as out of range.
            for (int i = 0; i < result.Count(); i++)
            {
                try
                {
                    Convert.ToUInt16(result[i]);
                }
                catch (System.Exception)
                {
                    return Resource.ValidatorConfigValueOutRangeToolTip;
                }
            }

            return string.Empty;

        }

        /// <summary>
        /// Only null or empty text skips the pattern; whitespace-only text is still matched, and
        /// the pattern accepts spaces.
        /// </summary>
        private static string ValidateASCIIFormatConfigData(string configurationData)
        {
            if (configurationData == null)
            {
                return string.Empty;
            }
            else if (configurationData.Length == 0)
            {
                return string.Empty;
            }


            // Matched case-insensitively; the pattern accepts an empty string or any run of single
            // characters, caret-letter pairs and backslash escapes.
            if (!Regex.IsMatch(configurationData, regDefaultConfigASCIIRule, RegexOptions.IgnoreCase))
            {
                return Resource.ValidatorDefaultConfigASCIIFormatErrorToolTip;
            }

            return string.Empty;

        }

        static string ValidateBinaryFormatConfigData(string configurationData)
        {
            if (String.IsNullOrWhiteSpace(configurationData))
            {
                return string.Empty;
            }


            if (!Regex.IsMatch(configurationData, regDefaultConfigBinaryRule))
            {
                return Resource.ValidatorConfigBinaryFormatErrorToolTip;
            }


            return string.Empty;

        }

        static string ValidateHexFormatConfigData(string configurationData)
        {
            if (String.IsNullOrWhiteSpace(configurationData))
            {
                return string.Empty;
            }


            if (!Regex.IsMatch(configurationData, regDefaultConfigHexRule))
            {
                return Resource.ValidatorConfigHexFormatErrorToolTip;
            }

            return string.Empty;

        }
    }
}

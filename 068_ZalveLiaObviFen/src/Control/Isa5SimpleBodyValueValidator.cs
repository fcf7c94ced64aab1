namespace ZalveLia.ObviFen.Control
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.Control.Imperative;
    using ZalveLia.ObviFen.Core.Authoring;
    using ZalveLia.ObviFen.Globalization;

    /// <summary>
    /// Represents the validator for ObviFen body value
    /// </summary>
    public class Isa5SimpleBodyValueValidator : Isa5Validator
    {
        /// <summary>
        /// The signed and unsigned limits of the IEC integer types; the Check methods compare
        /// parsed values against these.
        /// </summary>
        private const Int16 SINT_MIN_VALUE = -128;
        private const Int16 SINT_MAX_VALUE = 127; 
        private const UInt16 USINT_MIN_VALUE = 0;
        private const UInt16 USINT_MAX_VALUE = 255;
        private const Int16 INT_MIN_VALUE = -32768;
        private const Int16 INT_MAX_VALUE = 32767;
        private const UInt16 UINT_MIN_VALUE = 0;
        private const UInt16 UINT_MAX_VALUE = 65535;
        private const Int32 DINT_MIN_VALUE = -2147483648;
        private const Int32 DINT_MAX_VALUE = 2147483647;
        private const UInt32 UDINT_MIN_VALUE = 0;
        private const UInt32 UDINT_MAX_VALUE = 4294967295;
        private const Int64 LINT_MIN_VALUE = -9223372036854775808;
        private const Int64 LINT_MAX_VALUE = 9223372036854775807;
        private const UInt64 ULINT_MIN_VALUE = 0;
        private const UInt64 ULINT_MAX_VALUE = 18446744073709551615;
        private const double FLOAT_MAX_VALUE = 3.4028234660000000E+038;
        /// <summary>
        /// DATE years are limited to 1970..2038, and CheckDate also rejects dates after 18 Jan
        /// 2038.
        /// </summary>
        private const int YEAR_MIN_VALUE = 1970;
        private const int YEAR_MAX_VALUE = 2038;
        private const int MONTH_MIN_VALUE = 1;
        private const int MONTH_MAX_VALUE = 31;
        private const int DAY_MIN_VALUE = 1;
        private const int DAY_MAX_VALUE = 31;
        private const int DAYS_MIN_VALUE = 0;
        /// <summary>
        /// DAYS_MAX_VALUE and HOURS_MAX_VALUE are not used by CheckTime; it compares hours with
        /// HOURS_MAX_VALUE and the total duration with its own TimeSpan limit.
        /// </summary>
        private const int DAYS_MAX_VALUE = 48;
        private const int HOURS_MIN_VALUE = 0;
        private const int HOURS_MAX_VALUE = 1193;
        private const int MINUTES_MIN_VALUE = 0;
        private const int SECONDS_MIN_VALUE = 0;
        private const int MSECS_MIN_VALUE = 0;

        /// <summary>
        /// The smallest positive normal float and double; a nonzero magnitude below these fails
        /// validation.
        /// </summary>
        private const Double FLOAT_MIN_POSITIVE_VALUE = 1.175494351E-38;   
        private const Double DOUBLE_MIN_POSITIVE_VALUE = (double) 2.22507385850721E-308; 

        /// <summary>
        /// Exponent floors checked on the literal text, so a value such as 1E-39 for REAL is
        /// rejected before its magnitude is compared.
        /// </summary>
        private const Int32 FLOAT_MIN_EXPONENT_VALUE = -38;
        private const Int32 DOUBLE_MIN_EXPONENT_VALUE = -308;

        /// <summary>
        /// Validates the given string value based on the given data type
        /// </summary>
        /// 
        /// <param name="dataType">Acf standard data type</param>
        /// <param name="stringValue">String value which is going to be validated</param>
        public static void ValidateStringValue(IAcfDataType dataType, string stringValue)
        {
            // Results are collected first; only the first invalid one is turned into an
            // InvalidOperationException.
            Collection<IAcfValidationResult> results = new Collection<IAcfValidationResult>();

            Isa5SimpleBodyValueValidator.ValidateStringValue(dataType, stringValue, results);

            ThrowInvalidOperationExceptionOnFirstInvalidResult(results);
        }

        /// <summary>
        /// Validates the given source
        /// </summary>
        /// 
        /// <param name="source">Isa5 element which is going to be validated</param>
        /// <param name="results">Validated result after execution</param>
        protected override void ValidateSourceCore(
            IAcfElement source,
            ICollection<IAcfValidationResult> results)
        {
            base.ValidateSourceCore(source, results);

            Isa5ElementaryValue elementaryValue = source as Isa5ElementaryValue;
            // Complex values are skipped here; Isa5ComplexBodyValueValidator validates each of
            // their sub-values.
            if (elementaryValue == null || source is Isa5ComplexBodyValue)
            {
                return;
            }

            Isa5SimpleBodyValueValidator.ValidateStringValue(
                elementaryValue.DataType,
                elementaryValue.StringValue,
                results);
        }

        /// <summary>
        /// Validates the string value based on the given data type
        /// </summary>
        /// 
        /// <param name="dataType">Data type which specifies string value to be validated</param>
        /// <param name="stringValue">String value which is to be validated</param>
        /// <param name="results">Collection of validated value after execution</param>
        private static void ValidateStringValue(
            IAcfDataType dataType,
            string stringValue,
            ICollection<IAcfValidationResult> results)
        {
            // Check parameter
            if (dataType == null)
            {
                // A null data type, a Void type or an empty value is treated as valid, and no
                // result is added.
                return;
            }

            // Checks if Empty data type
            if (dataType.StandardDataType == AcfStandardDataType.Void)
            {
                return;
            }

            // Check if stringValue is empty
            if (string.IsNullOrEmpty(stringValue))
            {
                return;
            }

            // Check size if the type is String
            if (dataType.StandardDataType == AcfStandardDataType.String)
            {
                // Length is measured after trimming, so surrounding blanks do not count toward the
                // 252-character limit.
                if (stringValue.Trim().Length > 252)
                {
                    results.Add(new Isa5ValidationResult(
                        dataType,
                        Validation.StringLengthExceedLimit,
                        false,
                        "InitialValue"));
                }
            }
            
            // For STRING this range check still runs, but STRING falls to the default case and
            // always passes.
            if (!Isa5SimpleBodyValueValidator.IsStringValueValidAgainstType(dataType, stringValue))
            {
                results.Add(new Isa5ValidationResult(
                    dataType,
                    string.Format(CultureInfo.CurrentCulture, Validation.InvalidDataTypeSize),
                    false,
                    "InitialValue"));
            }
        }

        /// <summary>
        /// Checks if the given string value is within the range of the given data type
        /// </summary>
        /// 
        /// <param name="dataType">Data type specifier for the value to be validated</param>
        /// <param name="stringValue">String value which is going to be validated</param>
        /// 
        /// <returns>True if the value is within the range of the data type</returns>
        private static bool IsStringValueValidAgainstType(IAcfDataType dataType, string stringValue)
        {
            bool isValid = false;

            // Parse failures from the Check methods (bad format, overflow, out-of-range date
            // parts) all count as invalid rather than propagating.
            try
            {
                switch (dataType.StandardDataType)
                {
                    case AcfStandardDataType.SInt:
                        isValid = CheckSint(stringValue);
                        break;

                    case AcfStandardDataType.USInt:
                    case AcfStandardDataType.Byte:
                        isValid = CheckUSint(stringValue);
                        break;

                    case AcfStandardDataType.Int:
                        isValid = CheckInt(stringValue);
                        break;

                    case AcfStandardDataType.UInt:
                    case AcfStandardDataType.Word:
                        isValid = CheckUInt(stringValue);
                        break;

                    case AcfStandardDataType.Dint:
                        isValid = CheckDint(stringValue);
                        break;

                    case AcfStandardDataType.UDInt:
                    case AcfStandardDataType.DWord:
                        isValid = CheckUDint(stringValue);
                        break;

                    case AcfStandardDataType.Lint:
                        isValid = CheckLint(stringValue);
                        break;

                    case AcfStandardDataType.ULInt:
                    case AcfStandardDataType.LWord:
                        isValid = CheckULint(stringValue);
                        break;

                    case AcfStandardDataType.Real:
                        isValid = CheckReal(stringValue);
                        break;

                    case AcfStandardDataType.LReal:
                        isValid = CheckLReal(stringValue);
                        break;

                    case AcfStandardDataType.Time:
                        isValid = CheckTime(stringValue);
                        break;

                    case AcfStandardDataType.Date:
                        isValid = CheckDate(stringValue);
                        break;

                    case AcfStandardDataType.Bool:
                    case AcfStandardDataType.Bit:
                        isValid = CheckBool(stringValue);
                        break;

                    // Types without a specific check are accepted unchanged.
                    default:
                        isValid = true;
                        break;
                }
            }
            catch (FormatException)
            {
                isValid = false;
            }
            catch (OverflowException)
            {
                isValid = false;
            }
            catch (ArgumentOutOfRangeException)
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Checks the validity of the date string value
        /// </summary>
        /// 
        /// <param name="strValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckDate(string strValue)
        {
            bool result = false;

            // The regex named groups year, month and day supply the parts; text that does not
            // match is invalid.
            result = Isa5LiteralParser.REG_DATE.IsMatch(strValue);
            if (result)
            {
                System.Text.RegularExpressions.Match matchResult = Isa5LiteralParser.REG_DATE.Match(strValue);

                int year = Convert.ToInt32(matchResult.Result("${year}"));
                int month = Convert.ToInt32(matchResult.Result("${month}"));
                int day = Convert.ToInt32(matchResult.Result("${day}"));

                DateTime maxLimit = new DateTime(2038, 1, 18);
                // new DateTime throws ArgumentOutOfRangeException for impossible dates such as 31
                // Feb; the caller reports that as invalid.
                DateTime inputDate = new DateTime(year, month, day);

                if (year < YEAR_MIN_VALUE || year > YEAR_MAX_VALUE)
                {
                    result = false;
                }
                else if (month < MONTH_MIN_VALUE || month > MONTH_MAX_VALUE)
                {
                    result = false;
                }
                else if (day < DAY_MIN_VALUE || day > DAY_MAX_VALUE)
                {
                    result = false;
                }
                else if (inputDate > maxLimit)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the time string value
        /// </summary>
        /// 
        /// <param name="strValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckTime(string strValue)
        {
            bool result = false;

            result = Isa5LiteralParser.REG_TIME_DATA_TYPE.IsMatch(strValue);
            if (result)
            {
                int days, hours, minutes, seconds, msecs;
                System.Text.RegularExpressions.Match matchResult = Isa5LiteralParser.REG_TIME_DATA_TYPE.Match(strValue);
                // Missing time parts count as zero, so "T#5s" gives 0 days, 0 hours, 0 minutes, 5
                // seconds.
                if (!string.IsNullOrEmpty(matchResult.Result("${day}")))
                {
                    days = Convert.ToInt32(matchResult.Result("${day}"));
                }
                else
                {
                    days = 0;
                }

                if (!string.IsNullOrEmpty(matchResult.Result("${hour}")))
                {
                    hours = Convert.ToInt32(matchResult.Result("${hour}"));
                }
                else
                {
                    hours = 0;
                }

                if (!string.IsNullOrEmpty(matchResult.Result("${minute}")))
                {
                    minutes = Convert.ToInt32(matchResult.Result("${minute}"));
                }
                else
                {
                    minutes = 0;
                }

                if (!string.IsNullOrEmpty(matchResult.Result("${second}")))
                {
                    seconds = Convert.ToInt32(matchResult.Result("${second}"));
                }
                else
                {
                    seconds = 0;
                }

                if (!string.IsNullOrEmpty(matchResult.Result("${msec}")))
                {
                    msecs = Convert.ToInt32(matchResult.Result("${msec}"));
                }
                else
                {
                    msecs = 0;
                }

                // The upper limit is 49d17h2m47s294ms; TimeSpan normalises parts, so 1193 hours
                // plus other parts is still compared as a total against this limit.
                TimeSpan max = new TimeSpan(49, 17, 2, 47, 294);
                TimeSpan min = new TimeSpan(0, 0, 0, 0, 0);
                TimeSpan time = new TimeSpan(days, hours, minutes, seconds, msecs);

                if (hours < HOURS_MIN_VALUE || hours > HOURS_MAX_VALUE)
                {
                    result = false;
                }
                else if (minutes < MINUTES_MIN_VALUE)
                {
                    result = false;
                }
                else if (seconds < SECONDS_MIN_VALUE)
                {
                    result = false;
                }
                else if (msecs < MSECS_MIN_VALUE)
                {
                    result = false;
                }
                else if ((time > max) || (time < min))
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the lreal string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckLReal(string stringValue)
        {
            bool result = false;

            // A fixed '.' decimal separator and no group separator make parsing independent of the
            // user's culture; "1,5" does not parse.
            NumberFormatInfo decimalFormat = new NumberFormatInfo();
            decimalFormat.NumberDecimalSeparator = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;         
            decimalFormat.NumberGroupSizes = new int[] { 0 };
            decimalFormat.NumberGroupSeparator = string.Empty;         

            double value = Math.Abs(Convert.ToDouble(stringValue, decimalFormat));

            // The exponent is read from the text only when 'E' is not the first character; text
            // after 'E' must parse as int or a FormatException marks the value invalid.
            int exponentLocation = stringValue.ToUpper(CultureInfo.CurrentCulture).IndexOf('E');
            if (exponentLocation > 0)
            {
                int exponentValue = int.Parse(stringValue.Substring(exponentLocation + 1));
                if (exponentValue < DOUBLE_MIN_EXPONENT_VALUE)
                {
                    return false;
                }
            }

            // Zero passes; only subnormal magnitudes are rejected. Overflow past double range
            // throws OverflowException in Convert and is reported as invalid.
            if (value > 0 && value < DOUBLE_MIN_POSITIVE_VALUE)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the real string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckReal(string stringValue)
        {
            bool result = false;

            NumberFormatInfo decimalFormat = new NumberFormatInfo();
            decimalFormat.NumberDecimalSeparator = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;         
            decimalFormat.NumberGroupSizes = new int[] { 0 };
            decimalFormat.NumberGroupSeparator = string.Empty;

            double value = Math.Abs(Convert.ToDouble(stringValue, decimalFormat));

            int exponentLocation = stringValue.ToUpper(CultureInfo.CurrentCulture).IndexOf('E');
            if (exponentLocation > 0)
            {
                int exponentValue = int.Parse(stringValue.Substring(exponentLocation + 1));
                if (exponentValue < FLOAT_MIN_EXPONENT_VALUE)
                {
                    return false;
                }
            }

            // Zero is valid; any other magnitude must lie within the normal float range, e.g.
            // 3.5E38 is too large.
            if (value > 0)
            {
                if (value < FLOAT_MIN_POSITIVE_VALUE ||
                    value > FLOAT_MAX_VALUE)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the lint string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckLint(string stringValue)
        {
            bool result = false;

            // Convert throws OverflowException when the value lies outside Int64, so the range
            // comparison that follows always passes.
            Int64 intValue = Convert.ToInt64(stringValue);
            if (intValue < LINT_MIN_VALUE ||
                intValue > LINT_MAX_VALUE)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the ulint string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckULint(string stringValue)
        {
            bool result = false;

            UInt64 intValue = Convert.ToUInt64(stringValue);
            if (intValue < ULINT_MIN_VALUE ||
                intValue > ULINT_MAX_VALUE)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the udint string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckUDint(string stringValue)
        {
            bool result = false;

            UInt32 intValue = Convert.ToUInt32(stringValue);
            if (intValue < UDINT_MIN_VALUE ||
                intValue > UDINT_MAX_VALUE)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the dint string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckDint(string stringValue)
        {
            bool result = false;

            Int32 intValue = Convert.ToInt32(stringValue);
            if (intValue < DINT_MIN_VALUE ||
                intValue > DINT_MAX_VALUE)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the int string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckInt(string stringValue)
        {
            bool result = false;

            Int32 intValue = Convert.ToInt32(stringValue);
            if (intValue < INT_MIN_VALUE ||
                intValue > INT_MAX_VALUE)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks validity of the usint string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckUSint(string stringValue)
        {
            bool result = false;

            // The value is parsed as UInt16 so 256..65535 reaches the range check; negative or
            // larger input throws and is reported as invalid.
            UInt16 intValue = Convert.ToUInt16(stringValue);
            if (intValue < USINT_MIN_VALUE ||
                intValue > USINT_MAX_VALUE)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the stin string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckSint(string stringValue)
        {
            bool result = false;

            // Parsed wider than SINT so that values such as 200 are rejected by the range check
            // rather than by an exception.
            Int16 intValue = Convert.ToInt16(stringValue);
            if (intValue < SINT_MIN_VALUE ||
                intValue > SINT_MAX_VALUE)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the uint string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckUInt(string stringValue)
        {
            bool result = false;

            // UInt32 parsing lets values above 65535 reach the UINT range check.
            UInt32 intValue = Convert.ToUInt32(stringValue);
            if (intValue < UINT_MIN_VALUE ||
                intValue > UINT_MAX_VALUE)
            {
                result = false;
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks the validity of the bool string value
        /// </summary>
        /// 
        /// <param name="stringValue">String value which is to be checked for the validation</param>
        /// 
        /// <returns>Returns true if valid else false</returns>
        private static bool CheckBool(string stringValue)
        {
            bool result = false;

            // Boolean literals from the parser regexes are accepted; otherwise only the numbers 0
            // and 1 are valid.
            if (Isa5LiteralParser.REG_FALSE.IsMatch(stringValue) || Isa5LiteralParser.REG_TRUE.IsMatch(stringValue))
            {
                result = true;
            }
            else
            {
                Int16 shtValue = Convert.ToInt16(stringValue);
                if (shtValue == 1 || shtValue == 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }
    }
}

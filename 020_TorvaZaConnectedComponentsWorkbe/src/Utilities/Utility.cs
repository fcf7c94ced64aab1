using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext;
using System.Globalization;
using EnvDTE;
using EnvDTE80;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.VSHelp;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using SELDALOR.Logger;
using System.Text.RegularExpressions;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Windows;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// Static helpers for parsing text into numbers, converting IP and MAC addresses, rebinding
    /// Windows Forms fields, opening help topics and placing tool windows; the class holds no state
    /// apart from the cached logger.
    /// </summary>
    public static class Utility
    {

        private static CCWLogger logger;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    // The logger is created on first use and then reused; this check is not
                    // locked, so two threads arriving together may each create one, and the last
                    // assignment wins.
                    logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }

        /// <summary>
        /// This is utility method used to update the binding with the new data source object
        /// It cleans the existing databindings related to the particular "propertyName" and creates a new binding
        /// </summary>
        /// <param name="component">IndBindable component eg Control which should be updated </param>
        /// <param name="propertyName">PropertyName of the control like Value or SelectedItem etc</param>
        /// <param name="dataSource">new objects/data source which needs to be updated</param>
        /// <param name="dataMember">Data memeber name for the bindin</param>
        public static void BindField(this IBindableComponent component, string propertyName, object dataSource, string dataMember)
        {

            // Walk backwards so that removing a binding does not shift the indexes still to be
            // visited; walking forwards would skip the entry that follows each removed one.
            for (int i = component.DataBindings.Count - 1; i >= 0; i--)
            {
                Binding binding = component.DataBindings[i];
                if (binding.PropertyName == propertyName)
                {
                    component.DataBindings.Remove(binding);
                }
            }

            // A null data source leaves the property with no binding at all, which gives callers a
            // way to clear a binding.
            if (dataSource != null)
            {
                component.DataBindings.Add(propertyName, dataSource, dataMember);
            }
        }

        /// <summary>
        /// This is utility method used to update the binding with the new data source object
        /// It cleans the existing databindings related to the particular "propertyName" and creates a new binding
        /// </summary>
        /// <param name="component">IndBindable component eg Control which should be updated </param>
        /// <param name="propertyName">PropertyName of the control like Value or SelectedItem etc</param>
        /// <param name="dataSource">new objects/data source which needs to be updated</param>
        /// <param name="dataMember">Data memeber name for the bindin</param>
        /// <param name="formattingEnabled">Specifies whether format conversion is to be performed on the value being bound</param>
        /// <param name="updateMode">Specifies information about when the data source is updated.</param>
        public static void BindField(this IBindableComponent component, string propertyName, object dataSource, string dataMember, bool formattingEnabled, DataSourceUpdateMode updateMode)
        {
            // Same reverse walk as the shorter overload, so that removal does not skip entries.
            for (int i = component.DataBindings.Count - 1; i >= 0; i--)
            {
                Binding binding = component.DataBindings[i];
                if (binding.PropertyName == propertyName)
                {
                    component.DataBindings.Remove(binding);
                }
            }

            // As in the shorter overload, a null data source only removes the existing binding.
            if (dataSource != null)
            {
                component.DataBindings.Add(propertyName, dataSource, dataMember, formattingEnabled, updateMode);
            }
        }

        /// <summary>
        ///  Convert hex string to unsigned decimal.
        /// </summary>
        /// <remarks>
        /// Convert hex string to unsigned decimal.
        /// </remarks>
        /// <param name="s">hex string</param>
        /// <param name="b">unsigned decimal</param>
        public static void StringToNumber(string s, out byte b)
        {
            b = 0;
            // The "0x" prefix is optional; "0x1F" and "1F" both give 31. NumberStyles.HexNumber
            // does not accept the prefix itself, so it has to be removed first.
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                s = s.Substring(2);
            }            b = ByteParse(s, NumberStyles.HexNumber, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        ///  Convert hex string to unsigned decimal.
        /// </summary>
        /// <remarks>
        /// Convert hex string to unsigned decimal.
        /// </remarks>
        /// <param name="s">hex string</param>
        /// <param name="i">unsigned decimal</param>
        public static void StringToNumber(string s, out UInt16 i)
        {
            i = 0;
            // The prefix is removed for the same reason; "0xFFFF" gives 65535, and a value above
            // that makes UInt16Parse throw.
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                s = s.Substring(2);
            }
            i = UInt16Parse(s, NumberStyles.HexNumber,
              CultureInfo.CurrentUICulture);
        }

        /// <summary>
        ///  Convert hex string to unsigned decimal.
        /// </summary>
        /// <remarks>
        /// Convert hex string to unsigned decimal.
        /// </remarks>
        /// <param name="s">hex string</param>
        /// <param name="i">unsigned decimal</param>
        public static void StringToNumber(string s, out uint i)
        {
            i = 0;
            // The prefix is removed in the same way; the result is limited to 32 bits.
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                s = s.Substring(2);
            }
            i = UInt32Parse(s, NumberStyles.HexNumber,
              CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Parse a string value as a signed integer using the specified culture info to choose the small or mixed
        /// small "l" character in the Arial font, convert it to a Int32 value.
        /// Support for forcing the string to be treated in a Hex number.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an integer, otherwise an exception is thrown.
        /// If the value is not a valid integer, the defaultValue is returned.  String may be prefixed with "0x"
        /// to force treatment of the input string as a hex value.  Otherwise, it is parsed using the current UI
        /// culture info settings.
        /// </param>
        /// <param name="defaultValue">
        /// The value to return if the string is empty or invalid.
        /// </param>
        /// <returns>
        /// Returns an integer corresponding with the conversion of the string value if the string
        /// is not empty nor invalid,
        /// otherwise, the defaultValue argument is returned.
        /// </returns>
        public static int ParseAsInt32(this string s, int defaultValue, bool isUserInput)
        {
            int i = defaultValue;
            if (!string.IsNullOrEmpty(s))
            {
                // User input follows the current culture, while stored or machine text uses the
                // invariant culture so that it reads the same on every locale.
                CultureInfo culture = isUserInput ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
                NumberStyles style = NumberStyles.Integer;

                // Only a leading "0x" switches to hex, so "0x10" gives 16 and "10" gives 10.
                if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                {
                    s = s.Substring(2);
                    style = NumberStyles.HexNumber;
                }

                int parsedInt;
                // Unparsable or out-of-range text never throws here; it falls back to
                // defaultValue.
                if (int.TryParse(s, style, culture, out parsedInt))
                {
                    i = parsedInt;
                }
            }

            return i;
        }

        /// <summary>ss
        /// This is utility method for adding a suffix.
        /// </summary>
        /// <param name="s">Original string value.</param>
        /// <param name="suffix">Suffix string to append.</param>
        public static string EndWith(this string s, string suffix)
        {
            // The comparison follows the current culture; a suffix that is already present is not
            // added a second time.
            if (!s.EndsWith(suffix))
            {
                return s + suffix;
            }
            return s;
        }

        /// <summary>
        /// Split only on commas followed by an even number of quotes, meaning commas outside a
        /// quoted section; "a,\"b,c\",d" gives three parts. The quotes are kept in the parts.
        /// </summary>
        private static readonly Regex csvRegex = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");

        /// <summary>
        /// Utility routine to convert a CSV entry into an array of individual
        /// entries.  This routine will field null input and technically will
        /// field names that contain commas that are surrounded by quotes.
        /// Avoid embedding names with recursive quoting or unbalanced quotes
        /// since this will result in wrong behavior.
        /// This routine uses a static regex object to prevent repeating the creation
        /// of this object.
        /// </summary>
        /// <param name="input">Comma-separated values that are enclosed in string</param>
        /// <returns>array of strings that represent the csv entries</returns>
        public static string[] CSVArray(string input)
        {
            // A null input makes Regex.Split throw ArgumentNullException.
            return csvRegex.Split(input);
        }

        /// <summary>
        ///This is utility method to check null parameter value.
        ///</summary>
        ///<param name="parameter">Parameter value.</param>
        ///<param name="parameterName">Parameter Name.</param>
        public static void VerifyParamNotNull(this object parameter, string parameterName)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        ///<summary>
        ///This is utility method to check null or empty parameter value.
        ///</summary>
        ///<param name="parameter">Parameter value.</param>
        ///<param name="parameterName">Parameter name.</param>
        public static void VerifyParamNotNullOrEmpty(this string parameter, string parameterName)
        {
            VerifyParamNotNull(parameter, parameterName);

            // Whitespace-only text passes this check; only the exact empty string is rejected.
            if (parameter == String.Empty)
            {
                throw new ArgumentException("Parameter is an empty string.", parameterName);
            }
        }

        /// <summary>
        /// Compare two arryas. This method is performance tuned and must not throw any exception
        /// since it's used on the hot path.
        /// </summary>
        /// <param name="a">The first array</param>
        /// <param name="b">The second array</param>
        /// <returns>true if two array's reference are same
        /// or two arrays' element count are same and all the elements are same;
        /// false if the array is null or element count is not the same or any element is not matched.
        /// </returns>
        public static bool ArrayCompare(object[] a, object[] b)
        {
            // Identical references, including two nulls, count as equal.
            if (a == b)
            {
                return true;
            }

            if (a == null || b == null)
            {
                return false;
            }

            // Array has no a derived type
            if (a.GetType() != b.GetType())
            {
                return false;
            }

            // SequenceEqual will check the length firstly
            return a.SequenceEqual(b);
        }

        /// <summary>
        /// Compare two arryas. This method is performance tuned and must not throw any exception
        /// since it's used on the hot path.
        /// </summary>
        /// <param name="a">The first array</param>
        /// <param name="b">The second array</param>
        /// <returns>true if two array's reference are same
        /// or two arrays' element count are same and all the elements are same;
        /// false if the array is null or element count is not the same or any element is not matched.
        /// </returns>
        public static bool ArrayCompare(byte[] a, byte[] b)
        {
            if (a == b)
            {
                return true;
            }

            if (a == null || b == null)
            {
                return false;
            }

            // SequenceEqual will check the length firstly
            return a.SequenceEqual(b);
        }

        /// <summary>
        /// Parse a string value as a byte value, convert it to a byte value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent a byte, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the Byte value corresponding with the conversion of the property
        /// value or the defaultValue if the value is not a valid Byte</returns>
        public static Byte ByteParse(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                throw new ArgumentNullException("The string can't be parsed due to null or empty!", s);
            }

            Byte b = 0;
            // When TryParse fails its output is already 0, so the "0" check never changes the
            // result. Note that the parameter name in the thrown exception carries the input text.
            if (!Byte.TryParse(s, out b) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Byte value!", s);
            }
            return b;
        }

        /// <summary>
        ///  Converts the string representation of a number in a specified style and culture-specific format to its
        /// Byte equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent a byte, otherwise an exception is thrown.
        /// </param>
        /// <param name="style">
        /// The enumerated constant, is a combination of hexadecimal, that is, it can include the
        /// System.Globalization.NumberStyles.AllowHexSpecifier, NumberStyles.HexNumber,
        /// NumberStyles.Integer constants;
        ///  </param>
        /// <param name="provider">
        /// An object that supplies culture-specific parsing information about s.
        /// </param>
        /// <returns>Returns the Byte value corresponding with the conversion of the property
        /// value or the defaultValue if the value is not a valid Byte</returns>
        public static Byte ByteParse(string s, NumberStyles style, IFormatProvider provider)
        {
            Byte b = 0;
            // s must not be null here, because the Equals fallback would throw
            // NullReferenceException.
            if (!Byte.TryParse(s, style, provider, out b) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Byte value!", s);
            }
            return b;
        }

        /// <summary>
        /// Parse a string value as a signed integer, convert it to a int value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an integer, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns an integer corresponding with the conversion of the string value.
        /// </returns>
        public static int IntParse(string s)
        {
            int i = 0;
            // A null s throws NullReferenceException rather than ArgumentException.
            if (!Int32.TryParse(s, out i) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a int value!", s);
            }
            return i;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its integer equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an integer, otherwise an exception is thrown.
        /// </param>
        /// <param name="style">Specifies the format of the string, such as Hex.</param>
        /// <param name="provider">An object that supplies culture-specific string attributes.</param>
        /// <returns>Returns an integer corresponding with the conversion of the string value.
        /// </returns>
        public static int IntParse(string s, NumberStyles style, IFormatProvider provider)
        {
            int i = 0;
            if (!Int32.TryParse(s, style, provider, out i) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a int value!", s);
            }
            return i;
        }

        /// <summary>
        /// Attempts to convert the specified object to a Boolean value.
        /// </summary>
        /// <param name="s">
        /// The string to convert, must be representable as a bool value or an
        /// exception will be thrown.
        /// </param>
        /// <returns>
        /// Returns the bool value corresponding with the conversion of the property
        /// value.
        /// </returns>
        public static Boolean BoolParse(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                throw new ArgumentNullException("The string can't be parsed due to null or empty!", s);
            }

            Boolean b = false;
            // A "0" input is not rejected and returns false. Text such as "1" still throws.
            if (!Boolean.TryParse(s, out b) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a bool value!", s);
            }
            return b;
        }

        /// <summary>
        /// Parse a string value as a signed integer, convert it to a Int64 value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an Int64 value, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the Int64 value corresponding with the conversion of the property
        /// value.
        /// </returns>
        public static Int64 Int64Parse(string s)
        {
            long l = 0;
            if (!Int64.TryParse(s, out l) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Int64 value!", s);
            }
            return l;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its Int64 equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an Int64, otherwise an exception is thrown.
        /// </param>
        /// <param name="style">Specifies the format of the string, such as Hex.</param>
        /// <param name="provider">An object that supplies culture-specific string attributes.</param>
        /// <returns>Returns the Int64 value corresponding with the conversion of the string value.
        /// </returns>
        public static Int64 Int64Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            long l = 0;
            if (!Int64.TryParse(s, style, provider, out l) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Int64 value!", s);
            }
            return l;
        }

        /// <summary>
        /// Parse a string value as a signed integer, convert it to a UInt64 value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an UInt64 value, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the UInt64 value corresponding with the conversion of the property
        /// value.
        /// </returns>
        public static UInt64 UInt64Parse(string s)
        {
            UInt64 i = 0;
            if (!UInt64.TryParse(s, out i) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a UInt64 value!", s);
            }
            return i;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its integer equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an UInt64, otherwise an exception is thrown.
        /// </param>
        /// <param name="style">Specifies the format of the string, such as Hex.</param>
        /// <param name="provider">An object that supplies culture-specific string attributes.</param>
        /// <returns>Returns the UInt64 value corresponding with the conversion of the string value.
        /// </returns>
        public static UInt64 UInt64Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            UInt64 i = 0;
            if (!UInt64.TryParse(s, style, provider, out i) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a UInt64 value!", s);
            }
            return i;
        }

        /// <summary>
        /// Parse a string value as a signed integer, convert it to a Int32 value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an Int32 value, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the Int32 value corresponding with the conversion of the property
        /// value.
        /// </returns>
        public static Int32 Int32Parse(string s)
        {
            int i = 0;
            if (!Int32.TryParse(s, out i) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Int32 value!", s);
            }
            return i;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its Int32 equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an Int32, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the Int32 value corresponding with the conversion of the string value.
        /// </returns>
        public static Int32 Int32Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            int i = 0;
            if (!Int32.TryParse(s, style, provider, out i) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Int32 value!", s);
            }
            return i;
        }

        /// <summary>
        /// Parse a string value as a signed integer, convert it to a UInt32 value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an UInt32 value, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the UInt32 value corresponding with the conversion of the property
        /// value.
        /// </returns>
        public static UInt32 UInt32Parse(string s)
        {
            UInt32 i = 0;
            if (!UInt32.TryParse(s, out i) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a UInt32 value!", s);
            }
            return i;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its Int32 equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an UInt32, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the UInt32 value corresponding with the conversion of the string value.
        /// </returns>
        public static UInt32 UInt32Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            UInt32 i = 0;
            if (!UInt32.TryParse(s, style, provider, out i) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a UInt32 value!", s);
            }
            return i;
        }

        /// <summary>
        /// Parse a string value as a Int16, convert it to a short value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an Int16 value, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the Int16 value corresponding with the conversion of the property
        /// value.
        /// </returns>
        public static Int16 Int16Parse(string s)
        {
            Int16 i16 = 0;
            if (!Int16.TryParse(s, out i16) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Int16 value!", s);
            }
            return i16;
        }

        /// <summary>
        /// ConvertObject a string value as a Int16, convert it to a short value.
        /// </summary>
        /// <param name="o">
        /// The string to convert.
        /// The object could be string or number
        /// </param>
        /// <returns>Returns the Int16 value corresponding with the conversion of the property
        /// value.
        /// </returns>
        public static Int16 Int16Parse(object o)
        {
            Int16 i16 = 0;
            // Strings are parsed with the current culture; any other object goes through
            // Convert.ToInt16, which gives 0 for null and throws if the value overflows.
            string s = o as string;
            if (s != null)
            {
                if (!Int16.TryParse(s, out i16) && !s.Equals("0"))
                {
                    throw new ArgumentException("The string can't be parsed as a Int16 value!", s);
                }
            }
            else
            {
                // This path rounds non-integer numbers, so 2.5 becomes 2 (Convert rounds to even).
                i16 = Convert.ToInt16(o);
            }

            return i16;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its Int16 equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an Int16, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the Int32 value corresponding with the conversion of the string value.
        /// </returns>
        public static Int16 Int16Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            Int16 i16 = 0;
            if (!Int16.TryParse(s, style, provider, out i16) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Int16 value!", s);
            }
            return i16;
        }

        /// <summary>
        /// Parse a string value as a UInt16, convert it to a ushort value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an UInt16 value, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the UInt16 value corresponding with the conversion of the property
        /// value.
        /// </returns>
        public static UInt16 UInt16Parse(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                throw new ArgumentNullException("The string can't be parsed due to null or empty!", s);
            }

            UInt16 i16 = 0;
            if (!UInt16.TryParse(s, out i16) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a UInt16 value!", s);
            }
            return i16;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its Int32 equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an UInt16, otherwise an exception is thrown.
        /// </param>
        /// <returns>Returns the UInt16 value corresponding with the conversion of the string value.
        /// </returns>
        public static UInt16 UInt16Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            UInt16 i16 = 0;
            if (!UInt16.TryParse(s, style, provider, out i16) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a UInt16 value!", s);
            }
            return i16;
        }

        /// <summary>
        /// Parse a string value as a float value, convert it to a float value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an float value, otherwise an exception is
        /// thrown.
        /// </param>
        /// <returns>Returns the float value corresponding with the conversion of
        /// the string or default value.</returns>
        public static float FloatParse(string s)
        {
            float f = 0;
            if (!float.TryParse(s, out f) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a float value!", s);
            }
            return f;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its float equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an float value, otherwise an exception is thrown.
        /// </param>
        /// <param name="style">Specifies the style permitted for the number argument. Note that the number argument
        /// must be a String in a format compliant with style. To explicitly specify the invariant culture in a call
        /// to the Parse(String, NumberStyles, IFormatProvider) method, specify NumberFormatInfo.InvariantInfo as the
        /// value of the provider parameter.
        /// </param>
        /// <param name="provider">
        /// The provider parameter is an IFormatProvider implementation, such as NumberFormatInfo or
        /// CultureInfo, that provides culture-specific information about the format of number.
        /// </param>
        /// <returns>Returns the float value corresponding with the conversion of the string value.
        /// </returns>
        public static Single FloatParse(string s, NumberStyles style, IFormatProvider provider)
        {
            float f = 0;
            if (!float.TryParse(s, style, provider, out f) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a float value!", s);
            }
            return f;
        }

        /// <summary>
        /// Parse a string value as a double value, convert it to a double value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an double value, otherwise an exception is
        /// thrown.
        /// </param>
        /// <returns>Returns the double value corresponding with the conversion of
        /// the string or default value.</returns>
        public static double DoubleParse(string s)
        {
            double d = 0;
            if (!double.TryParse(s, out d) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a double value!", s);
            }
            return d;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its double equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an double value, otherwise an exception is thrown.
        /// </param>
        /// <param name="style">Specifies the style permitted for the number argument. Note that the number argument
        /// must be a String in a format compliant with style. To explicitly specify the invariant culture in a call
        /// to the Parse(String, NumberStyles, IFormatProvider) method, specify NumberFormatInfo.InvariantInfo as the
        /// value of the provider parameter.
        /// </param>
        /// <param name="provider">
        /// The provider parameter is an IFormatProvider implementation, such as NumberFormatInfo or
        /// CultureInfo, that provides culture-specific information about the format of number.
        /// </param>
        /// <returns>Returns the double value corresponding with the conversion of the string value.
        /// </returns>
        public static double DoubleParse(string s, NumberStyles style, IFormatProvider provider)
        {
            double d = 0;
            if (!double.TryParse(s, style, provider, out d) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a double value!", s);
            }
            return d;
        }

        /// <summary>
        /// Parse a string value as a decimal value, convert it to a float value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an decimal value, otherwise an exception is
        /// thrown.
        /// </param>
        /// <returns>Returns the decimal value corresponding with the conversion of
        /// the string or default value.</returns>
        public static Decimal DecimalParse(string s)
        {
            Decimal d = new Decimal();
            if (!Decimal.TryParse(s, out d) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Decimal value!", s);
            }
            return d;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified formate
        /// and culture-specific format to its decimal equivalent.
        /// </summary>
        /// <param name="o">
        /// The string to convert.
        /// The value is required to represent an decimal value, otherwise an exception is
        /// thrown.
        /// </param>
        /// <returns>Returns the decimal value corresponding with the conversion of
        /// the string or default value.</returns>
        public static Decimal DecimalParse(object o)
        {
            Decimal d = new Decimal();

            // Strings are parsed with the current culture; other values go through
            // Convert.ToDecimal, which gives 0 for null.
            string s = o as string;
            if (s != null)
            {
                if (!Decimal.TryParse(s, out d) && !s.Equals("0"))
                {
                    throw new ArgumentException("The string can't be parsed as a Decimal value!", s);
                }
            }
            else
            {
                d = Convert.ToDecimal(o);
            }

            return d;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its decimal equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an decimal value, otherwise an exception is thrown.
        /// </param>
        /// <param name="style">Specifies the style permitted for the number argument. Note that the number argument
        /// must be a String in a format compliant with style. To explicitly specify the invariant culture in a call
        /// to the Parse(String, NumberStyles, IFormatProvider) method, specify NumberFormatInfo.InvariantInfo as the
        /// value of the provider parameter.
        /// </param>
        /// <param name="provider">
        /// The provider parameter is an IFormatProvider implementation, such as NumberFormatInfo or
        /// CultureInfo, that provides culture-specific information about the format of number.
        /// </param>
        /// <returns>Returns the decimal value corresponding with the conversion of the string value.
        /// </returns>
        public static decimal DecimalParse(string s, NumberStyles style, IFormatProvider provider)
        {
            decimal d = new Decimal();
            if (!decimal.TryParse(s, style, provider, out d) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Decimal value!", s);
            }
            return d;
        }

        /// <summary>
        /// Parse a string value as a float value, convert it to a float value.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an float value, otherwise an exception is
        /// thrown.
        /// </param>
        /// <returns>Returns the float value corresponding with the conversion of
        /// the string or default value.</returns>
        public static float SingleParse(string s)
        {
            float f = 0;
            if (!float.TryParse(s, out f) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Single value!", s);
            }
            return f;
        }

        /// <summary>
        /// Converts the string representation of a number in a specified style
        /// and culture-specific format to its float equivalent.
        /// </summary>
        /// <param name="s">
        /// The string to convert.
        /// The value is required to represent an float value, otherwise an exception is thrown.
        /// </param>
        /// <param name="style">Specifies the style permitted for the number argument. Note that the number argument
        /// must be a String in a format compliant with style. To explicitly specify the invariant culture in a call
        /// to the Parse(String, NumberStyles, IFormatProvider) method, specify NumberFormatInfo.InvariantInfo as the
        /// value of the provider parameter.
        /// </param>
        /// <param name="provider">
        /// The provider parameter is an IFormatProvider implementation, such as NumberFormatInfo or
        /// CultureInfo, that provides culture-specific information about the format of number.
        /// </param>
        /// <returns>Returns the float value corresponding with the conversion of the string value.
        /// </returns>
        public static float SingleParse(string s, NumberStyles style, IFormatProvider provider)
        {
            float f = 0;
            if (!float.TryParse(s, style, provider, out f) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Single value!", s);
            }
            return f;
        }

        #region IP Address and UINT Method
        /// <summary>
        /// Converted the uint to the string.
        /// </summary>
        /// <param name="data">The uint need to be converted.</param>
        /// <returns>The 192.168.1.24 string.</returns>
        public static string ConvertUINTToIPString(uint data)
        {
            //when data = 3232236312 convert to byte[] = { 24, 1, 168, 192 }
            byte[] iPByte = BitConverter.GetBytes(data);

            //when iPByte = { 24, 1, 168, 192 } and convert to returnStr = "192.168.1.24"
            StringBuilder sb = new StringBuilder();
            // The highest byte, which is the last in little-endian order, becomes the first octet.
            sb.Append(iPByte[iPByte.Length - 1].ToString());

            for (int i = iPByte.Length - 2; i >= 0; i--)
            {
                sb.Append(".");
                sb.Append(iPByte[i].ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Convert IP address string to uint.
        /// </summary>
        /// <param name="ip">ip string.</param>
        /// <returns>uint number.</returns>
        public static uint ConvertIPStringToUINT(string ip)
        {
            // Exactly four parts are expected; fewer makes the shift expression index past the
            // end, and any parts after the fourth are ignored.
            string[] strIPData = ip.Split('.');
            uint[] iPByte = new uint[strIPData.Length];

            for (int i = 0; i < strIPData.Length; i++)
            {
                // An empty part such as in "10..1.2" counts as 0 instead of throwing.
                if (strIPData[i].ToString() != string.Empty)
                {
                    // A part above 255 is not checked and carries into the next octet when the
                    // shifts are added together.
                    iPByte[i] = Convert.ToUInt32(strIPData[i]);
                }
                else
                {
                    iPByte[i] = 0;
                }
            }

            return ((iPByte[0] << 24) + (iPByte[1] << 16) + (iPByte[2] << 8) + iPByte[3]);
        }

        /// <summary>
        /// Check whether the ip is a valid IP address.
        /// </summary>
        /// <param name="ip">IP address.</param>
        /// <returns><c>true</c> if the IP is valid; otherwise <c>false</c>.</returns>
        public static bool IsValidIPString(string ip)
        {
            if (ip == null)
            {
                return false;
            }

            // Requiring exactly three dots rejects short forms that IPAddress.TryParse would
            // accept, such as "10.1" or "5".
            if (ip.Count(x => x == '.') != 3)
            {
                return false;
            }

            IPAddress ipaddress;
            if (!IPAddress.TryParse(ip, out ipaddress))
            {
                return false;
            }

            // An IPv6 address can never get this far after the dot check, but this keeps the
            // result limited to IPv4.
            if (ipaddress.AddressFamily != AddressFamily.InterNetwork)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Convert MAC Address

        /// <summary>
        /// Convert byte[] to XX_XX_XX_XX_XX_XX (XX is HEX)
        /// </summary>
        /// <param name="bytes">MAC address bytes</param>
        /// <returns>HEX string</returns>
        public static string ConvertBytesToMacAdrress(byte[] bytes)
        {
            string macStr = "";
            StringBuilder sb = new StringBuilder();
            // Every byte except the last is followed by "-", so {0,26,43,60,77,94} gives
            // "00-1A-2B-3C-4D-5E". An empty array throws at the last-byte read.
            for (int i = 0; i < bytes.Length - 1; i++)
            {
                macStr = String.Format("{0:X2}", bytes[i]);
                sb.Append(macStr);
                sb.Append("-");
            }

            macStr = String.Format("{0:X2}", bytes[bytes.Length - 1]);
            sb.Append(macStr);
            return sb.ToString();
        }

        /// <summary>
        /// Convert string to bytes
        /// </summary>
        /// <param name="mac">String representation of the mac address</param>
        /// <returns>Array of bytes corresponding with the mac address</returns>
        public static byte[] ConvertMacStringTOBytes(string mac)
        {
            string[] arrray = mac.Split('-');
            // Only six dash-separated parts are accepted; any other count returns six zero bytes
            // instead of null.
            if (arrray.Length == 6)
            {
                for (int i = 0; i < arrray.Length; ++i)
                {
                    // An empty part such as "00--11-22-33-44" returns null, unlike the wrong-count
                    // case.
                    if (arrray[i] == string.Empty)
                    {
                        return null;
                    }
                }

                Byte[] bytes = new Byte[arrray.Length];
                for (int i = 0; i < arrray.Length; ++i)
                {
                    // A single-character part is stored as its character code rather than read as
                    // hex, so "A" gives 65, not 10.
                    if (arrray[i].Length == 1)
                    {
                        bytes[i] = (byte)(arrray[i].ToCharArray()[0]);
                    }
                    else
                    {
                        bytes[i] = Byte.Parse(arrray[i], NumberStyles.HexNumber);
                    }
                }

                return bytes;
            }

            return new byte[6];
        }
        #endregion

        #region Multi Language to Set the Parameter

        /// <summary>
        /// In multi-language environment, the float need to be converted 
        /// to the language related string.
        /// </summary>
        /// <param name="floatData">The original float.</param>
        /// <returns>Language-related Float.ToString()value</returns>
        public static string FloatToString(float floatData)
        {
            // This formats with a fresh copy of the current culture, so the decimal separator
            // follows the user's locale, e.g. 1.5 shows as "1,5" under German.
            return String.Format(new CultureInfo(CultureInfo.CurrentCulture.Name), "{0}", floatData);
        }

        /// <summary>
        /// Convert the floats to the language related float string.
        /// </summary>
        /// <param name="floatDatas">The float datas which need to convert.</param>
        /// <returns>The string with current culture.</returns>
        public static List<string> ConvertFloatsToStrings(List<float> floatDatas)
        {
            List<string> retList = new List<string>();
            // A null or empty list gives an empty result instead of throwing.
            if (floatDatas != null && floatDatas.Count > 0)
            {
                foreach (float f in floatDatas)
                {
                    retList.Add(Utility.FloatToString(f));
                }
            }

            return retList;
        }

        /// <summary>
        ///  Converted the float or the array and some string format to the current culture's string format.  
        /// </summary>
        /// <param name="format">Current culture format, such as"{0}({1})"</param>
        /// <param name="objects">arrays which need to convert, if the array stores the float, should float to string.</param>
        /// <returns>The string for set Parameter Value.</returns>
        public static List<string> ConvertArraysToFormatStrings(string format, params System.Array[] objects)
        {
            List<string> retList = new List<string>();

            //get the shortest array length.
            int maxLen = objects.Length > 0 ? int.MaxValue : 0;
            // Rows are produced only up to the shortest array, so longer arrays are cut short; any
            // null array throws.
            for (int j = 0; j < objects.Length; j++)
            {
                if (objects[j].Length < maxLen)
                {
                    maxLen = objects[j].Length;
                }
            }

            for (int i = 0; i < maxLen; i++)
            {
                string[] strParams = new String[objects.Length];
                for (int k = 0; k < objects.Length; k++)
                {
                    // Floats go through the culture-aware formatting and every other element
                    // through ToString; a null element throws.
                    if (objects[k].GetValue(i) is float)
                    {
                        strParams[k] = Utility.FloatToString((float)(objects[k].GetValue(i)));
                    }
                    else
                    {
                        strParams[k] = objects[k].GetValue(i).ToString();
                    }
                }

                // The format gets one argument per array in order, so "{0}({1})" with {1.5f} and
                // {"A"} gives "1.5(A)".
                retList.Add(string.Format(format, strParams));
            }

            return retList;
        }
        #endregion

        /// <summary>
        /// Displays help topic documentation given the help topic key.
        /// </summary>
        /// <param name="strHelpTopicKey">Help topic key.</param>
        /// <returns>a boolean value indicating whether the help documentation corresponding to help topic key was successfully displayed.</returns>
        public static bool DisplayF1HelpTopic(string strHelpTopicKey)
        {
            bool successfulHelpTopicDisplay = false;
            // The help topic key is first mapped to a topic, and a false result means one of the
            // three lookups failed and was logged.
            DTE2 dTE2 = Package.GetGlobalService(typeof(DTE)) as DTE2;
            if (dTE2 != null)
            {
                string helpTopic = HelpTopicProvider.Instance.GetTopic(strHelpTopicKey);
                if (helpTopic != null)
                {
                    Microsoft.VisualStudio.VSHelp.Help help = dTE2.GetObject("Help") as Microsoft.VisualStudio.VSHelp.Help;
                    if (help != null)
                    {
                        help.DisplayTopicFromF1Keyword(helpTopic);
                        successfulHelpTopicDisplay = true;
                    }
                    else
                    {
                        Logger.DebugFormat("Cannot retrieve Help object while opening help topic '{0}'.", strHelpTopicKey);
                    }
                }
                else
                {
                    Logger.DebugFormat("Help topic '{0}' cannot be found. ", strHelpTopicKey);
                }
            }
            else
            {
                Logger.DebugFormat("Cannot retrieve DTE2 object to display help topic");
            }

            return successfulHelpTopicDisplay;
        }

        /// <summary>
        /// Utility method that displays the help documentation for help topic.
        /// </summary>
        /// <param name="strHelpTopic">Help topic</param>
        public static void DisplayHelpFromRawTopic(string strHelpTopic)
        {
            DTE2 dTE2 = Package.GetGlobalService(typeof(DTE)) as DTE2;

            if (dTE2 != null)
            {
                Microsoft.VisualStudio.VSHelp.Help help = dTE2.GetObject("Help") as Microsoft.VisualStudio.VSHelp.Help;
                if (help != null)
                {
                    help.DisplayTopicFromF1Keyword(strHelpTopic);
                }
                else
                {
                    Logger.DebugFormat("Cannot retrieve Help object while opening help topic '{0}'.", strHelpTopic);
                }
            }
            else
            {
                Logger.DebugFormat("Cannot retrieve DTE2 object to display help topic");
            }
        }

        /// <summary>
        /// Compares two nodes from IVsHierarchy to figure out if they belong to the same project.
        /// </summary>
        /// <param name="node1">Node instance of IVsHierarchy.</param>
        /// <param name="node2">Node instance of IVsHierarchy</param>
        /// <returns>boolean value indicating if nodes node1 and node2 belong to the same project.</returns>
        public static bool CompareIVsHierarchyNodes(IVsHierarchy node1, IVsHierarchy node2)
        {
            Guid nodeProject1ID = Utility.GetIVsHierarchyNodeProjectID(node1);
            Guid nodeProject2ID = Utility.GetIVsHierarchyNodeProjectID(node2);

            // Two empty GUIDs, which include the null-node case, do not count as the same project.
            return (nodeProject1ID == nodeProject2ID && nodeProject1ID != Guid.Empty);
        }

        /// <summary>
        /// Gets the ID of the project of the node.
        /// </summary>
        /// <param name="node">Node instance of IVsHierarchy.</param>
        /// <returns>GUID value equal to the ID of the IVsHierarchy node.</returns>
        public static Guid GetIVsHierarchyNodeProjectID(IVsHierarchy node)
        {
            if (node == null)
            {
                return Guid.Empty;
            }

            Guid projectGuid;
            // The project GUID is read from the hierarchy root, so any node of the project gives
            // the same ID.
            if (node.GetGuidProperty((uint)VSConstants.VSITEMID.Root, (int)__VSHPROPID.VSHPROPID_ProjectIDGuid, out projectGuid) != VSConstants.S_OK)
            {
                return Guid.Empty;
            }
            else
            {
                return projectGuid;
            }
        }

        /// <summary>
        /// Convenvience method that provides a DTE object
        /// </summary>
        /// <returns>Instance of the DTE object</returns>
        public static DTE2 GetApplicationObject()
        {
            // Under Mono there is no shell: its service lookup needs WPF, which Mono lacks.
            if (Type.GetType("Mono.Runtime") != null)
            {
                return null;
            }
            // SDTE is used here while the help methods ask for DTE; both are resolved to DTE2.
            return Package.GetGlobalService(typeof(SDTE)) as DTE2;
        }

        /// <summary>
        /// This is to get the CCW main window's handle, which is used to 
        /// set the Parent for the dialogs
        /// </summary>
        public static int MainWindowHandle()
        {
            int hwnd = 0;
            DTE2 ccw = Utility.GetApplicationObject();
            if (ccw != null)
            {
                // Returns 0 when the application object is not available.
                hwnd = (int)ccw.MainWindow.HWnd;
            }
            return hwnd;
        }

        /// <summary>
        /// Get the number of CCW instances that are running on the computer.
        /// </summary>
        /// <returns>The number of CCW instances that are running on the computer.</returns>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands",
            Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        public static int GetCCWInstanceNumber()
        {
            // This counts processes sharing the current process name, including this one, so the
            // result is at least 1.
            int length = System.Diagnostics.Process.GetProcessesByName
                (System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length;
            return length;

        }

        private const float STANDARD_DPI_RESOLUTION = 96;
        private const float DEFAULT_HORIZONTAL_ALIGNMENT_RATIO = 0.5f;
        /// <summary>
        /// Vertical placement puts one third of the spare height above the window, which sits it
        /// above centre.
        /// </summary>
        private const float DEFAULT_VERTICAL_ALIGNMENT_RATIO = 0.33333334f; //1f / 3f;

        /// <summary>
        /// Get the DPI factor.
        /// </summary>
        public static void GetCurrentDPIFactor(out float dpiXfactor, out float dpiYfactor)
        {
            // These are non-public static SystemParameters properties read through reflection; if
            // they are missing, dpiX or dpiY is null and the read throws. Note that Y reads "Dpi",
            // not "DpiY".
            PropertyInfo dpiX = typeof(System.Windows.SystemParameters).GetProperty("DpiX", BindingFlags.NonPublic | BindingFlags.Static);
            PropertyInfo dpiY = typeof(System.Windows.SystemParameters).GetProperty("Dpi", BindingFlags.NonPublic | BindingFlags.Static);
            // A DPI of 144 gives a factor of 1.5.
            dpiXfactor = (int)dpiX.GetValue(null, null) / STANDARD_DPI_RESOLUTION;
            dpiYfactor = (int)dpiY.GetValue(null, null) / STANDARD_DPI_RESOLUTION;
        }
        public static void CentralizeFrame(ToolWindowPane window, int width, int height)
        {
            if (window == null || window.Frame == null)
            {
                Logger.Debug("Cannot found toolwindow pane");
                return;
            }
            IVsWindowFrame windowFrame = (IVsWindowFrame)(window.Frame);
            object frameMode;
            windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, out frameMode);
            // Only floating frames are moved; docked frames keep their layout.
            if ((VSFRAMEMODE)frameMode == VSFRAMEMODE.VSFM_Float)
            {
                float factorX, factorY;
                GetCurrentDPIFactor(out factorX, out factorY);

                EnvDTE.Window mainWindow = Utility.GetApplicationObject().MainWindow;
                int left = mainWindow.Left;
                int top = mainWindow.Top;
                // Sizes are scaled to device pixels before centring. Max(0, …) stops a window
                // larger than the main window from being placed off its top-left corner.
                float offsetLeft = Math.Max(0, (mainWindow.Width - width * factorX) * 0.5f);
                float offsetTop = Math.Max(0, (mainWindow.Height - height * factorY) * DEFAULT_VERTICAL_ALIGNMENT_RATIO);
                // A maximised main window reports coordinates that are not useful here, so the
                // working area is centred on instead, starting from 0,0.
                if(mainWindow.WindowState == vsWindowState.vsWindowStateMaximize)
                {
                    left = 0;
                    top = 0;
                    offsetLeft = (SystemInformation.WorkingArea.Width - width * factorX) * 0.5f;
                    offsetTop = (SystemInformation.WorkingArea.Height - height * factorY) * DEFAULT_VERTICAL_ALIGNMENT_RATIO;
                }
                Guid guid = Guid.Empty;
                // The position is converted back from device pixels by the DPI factor. Moving and
                // sizing are separate calls, and the size is passed unscaled.
                ErrorHandler.ThrowOnFailure(windowFrame.SetFramePos(VSSETFRAMEPOS.SFP_fMove, ref guid, (int)((left + offsetLeft) / factorX), (int)((top + offsetTop) / factorY), 0, 0));
                ErrorHandler.ThrowOnFailure(windowFrame.SetFramePos(VSSETFRAMEPOS.SFP_fSize, ref guid, 0, 0, width, height));
            }
        }

        /// <summary>
        /// Get the tool window frame to have access to the properties and methods of the
        /// window's frame.
        /// </summary>
        /// <param name="toolWindowGuid">The GUID for the tool window whose frame is being requested.</param>
        public static IVsWindowFrame GetToolWindow(Guid toolWindowGuid)
        {
            IVsUIShell uiShell = (IVsUIShell)Package.GetGlobalService(typeof(SVsUIShell));
            if (uiShell == null)
            {
                //We should at least be able to look up the the UI shell interface.
                return null;
            }

            IVsWindowFrame windowFrame = null;
            // FTW_fFindFirst only looks up an existing frame and does not create one, so null
            // comes back if it has not been created.
            if (uiShell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fFindFirst, ref toolWindowGuid, out windowFrame) != VSConstants.S_OK)
            {
                //If we failed to get the tool window we will return null.
                return null;
            }

            return windowFrame;
        }

        /// <summary>
        /// Show a toolwindow, can bring it to top too.
        /// </summary>
        /// <param name="toolWindowGuid">The guid of toolwindow</param>
        public static void BringUpToolWindow(Guid toolWindowGuid)
        {
            IVsWindowFrame frame = GetToolWindow(toolWindowGuid);
            if (frame != null)
            {
                //Show the tool window.
                ErrorHandler.ThrowOnFailure(frame.Show());
            }
        }



        /// <summary>
        /// Writes a message to the class's output
        /// </summary>
        /// <param name="message">
        /// Messge to write which includes any conversions from string formatting
        /// </param>
        /// <remarks>
        /// This is a legacy method.  Ideally, users would not be using this method and instead
        /// route all output through the configured logger, but this will allow code to be easily
        /// migrated without too much pain.
        /// </remarks>
        public static void LogWrite(string message)
        {
            // Every message goes out at Error level whatever its nature.
            Logger.Error(message);
        }

        public static bool IsMicro800InRmcMode()
        {
            object rmdStatusQuerierService = Package.GetGlobalService(typeof(IRmdStatusQuerierService));
            if (rmdStatusQuerierService == null)
            {
                return false;
            }

            IRmdStatusQuerierService querier = rmdStatusQuerierService as IRmdStatusQuerierService;
            // False when the service is missing or does not implement the interface.
            return querier != null && querier.IsInRmd();
        }
    }
}

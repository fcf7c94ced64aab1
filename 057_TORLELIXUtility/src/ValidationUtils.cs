using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.Utility
{
    public class ValidationUtils
    {
        #region Property

        public static readonly int MaxDeviceNameLength = 32;

        public static readonly int MaxFunctionBlockNameLength = 30;

        #endregion

        #region Method

        /// <summary>
        /// Determine if the given 'FO or FB Name' string is valid name.
        /// It can be called for validation while naming a FO or FB in editor.
        /// </summary>
        /// <param name="str">'FO or FB Name' string which you wanna verify</param>
        /// <returns>true if the string is valid, otherwise false</returns>
        public static bool IsSafetyRelayNameValid(string str)
        {
            // Null or empty is invalid. An underscore-only or digit-first name passes, because the
            // pattern places no rule on the first character.
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            if (str.Length > MaxDeviceNameLength)
            {
                return false;
            }

            // ASCII letters, digits and underscore only, up to MaxDeviceNameLength (32).
            return Regex.IsMatch(str, @"^[a-zA-Z0-9_]*$");
        }

        /// <summary>
        /// According to IEC 61131-3. An identifier must be compliant with the following notation: 
        /// starts with a letter or underscore and may only be followed by letters, underscores or numbers
        /// </summary>
        public static IEC61131NameErrors ValidateIEC61131Name(string name, uint maxLength, List<string> existedNames = null)
        {
            IEC61131NameErrors errorType = IEC61131NameErrors.None;

            // The checks run in order and only the first failure is reported, so an over-long name
            // with bad characters reports NameLengthExceeds.
            if (string.IsNullOrEmpty(name))
                errorType = IEC61131NameErrors.NameLengthZero;

            else if (name.Length > maxLength)
                errorType = IEC61131NameErrors.NameLengthExceeds;

            else if (name.Contains("__") ||
                     Regex.IsMatch(name, @"^.+[_]$", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase) ||
                     !Regex.IsMatch(name, @"^[a-z_]([a-z_]|[0-9])*$", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase))
                errorType = IEC61131NameErrors.NameHasInvalidCharacters;

            else if (existedNames != null && existedNames.Count > 0)
            {
                // existedNames is expected to already contain the name being checked, so one
                // case-insensitive match is the name itself and only two or more counts as a
                // duplicate.
                int countOfNameAlreadyExists = existedNames.Where(item => name.EqualsOrdinal(item, true)).Count();
                if (countOfNameAlreadyExists > 1)
                    errorType = IEC61131NameErrors.NameAlreadyExist;
            }

            return errorType;
        }

        /// <summary>
        /// Use to get structure including String connect with different three content.
        /// </summary>
        public static ToolTipInfo GetErrorTooltip(IEC61131NameErrors errorType)
        {
            // None, and any unlisted value, gives a ToolTipInfo whose header and content are both
            // null.
            ToolTipInfo toolTipInfo = new ToolTipInfo();
            switch (errorType)
            {
                case IEC61131NameErrors.NameLengthZero:
                    toolTipInfo.ToolTipHeader = MessageViewRes.BlankNameErrorCaption;
                    toolTipInfo.ToolTipContent = MessageViewRes.BlankNameErrorContent;
                    break;

                case IEC61131NameErrors.NameLengthExceeds:
                case IEC61131NameErrors.NameHasInvalidCharacters:
                    toolTipInfo.ToolTipHeader = MessageViewRes.IncorrectNameErrorCaption;
                    toolTipInfo.ToolTipContent = MessageViewRes.IncorrectNameErrorContent;
                    break;

                case IEC61131NameErrors.NameAlreadyExist:
                    toolTipInfo.ToolTipHeader = MessageViewRes.NameAlreadyExistErrorCaption;
                    toolTipInfo.ToolTipContent = MessageViewRes.NameAlreadyExistErrorContent;
                    break;
                default:
                    break;
            }

            return toolTipInfo;
        }
        #endregion
    }

    public enum IEC61131NameErrors
    {
        None = 0,

        NameLengthZero = 1,

        NameLengthExceeds = 2,

        NameHasInvalidCharacters = 3,

        NameAlreadyExist = 4
    }
}

/*
 * Static checks for the fields of a module profile. Most methods return string.Empty when a value
 * passes and a localized message from the Globalization resources when it fails, so callers test
 * for an empty result. The channel checks and the physical ID helpers return bool instead. Numeric
 * limits come from ModuleProfileToolConstants, while the image and icon heights, the vendor ID
 * that triggers extra physical ID rules, and the configuration-data formats are fixed in the
 * constants below. ValidateConfigurationData runs the format check for the chosen radix first and
 * reaches the item-count check only if the format passes.
 */
namespace ModuleProfileTool
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Text.RegularExpressions;
    using NSNumSystemConverter;

    public partial class Validator
    {
        #region Constants

        /// <summary>
        /// Matches one letter A to Z, optionally followed by one letter A to E. Used
        /// case-insensitively, so "b" and "bc" pass but "BF" and "ABC" do not.
        /// </summary>
        private const string RegExpModuleSeriesRule1 = "^([A-Z])([A-E]){0,1}$";

        /// <summary>
        /// The single value accepted outside the first rule. It is compared as a literal string,
        /// not used as a pattern.
        /// </summary>
        private const string RegExpModuleSeriesRule2 = ">AE";

        /// <summary>
        /// One to five digits per item, with items separated by commas and spaces allowed around
        /// them. Five digits can still exceed 65535, so the decimal check parses each item as well.
        /// </summary>
        private const string RegDefaultConfigDecimalRule = @"^\d{1,5}\s*(,\s*\d{1,5}\s*)*$";
        /// <summary>
        /// Each item must be exactly 16 characters of 0 or 1, separated by commas.
        /// </summary>
        private const string RegDefaultConfigBinaryRule = @"^[01]{16}\s*(,\s*[01]{16}\s*)*$";
        /// <summary>
        /// Each item must be 0x or 0X followed by exactly four hex digits, separated by commas.
        /// </summary>
        private const string RegDefaultConfigHexRule = @"^0[xX][0-9a-fA-F]{4}\s*(,\s*0[xX][0-9a-fA-F]{4}\s*)*$";
        /// <summary>
        /// The whole text must be a run of at least three tokens, each taken from the same fixed
        /// set of alternatives, with nothing else before or after.
        /// </summary>
        private const string RegDefaultConfigAsciiRule = @"^(\\00|\^[A-Z]|\x20|[\x21-\x5B]|[\x5F-\x7E]|\x5D|\\[\x5C]|\\[\x5E]|\\0[0-F]|\\1[0-F]|\\2[0-F]|\\3[0-F]|\\4[0-F]|\\5[0-F]|\\6[0-F]|\\7[0-F]|\\8[0-F]|\\9[0-F]|\\A[0-F]|\\B[0-F]|\\C[0-F]|\\D[0-F]|\\E[0-F]|\\F[0-F])(\\00|\^[A-Z]|\x20|[\x21-\x5B]|[\x5F-\x7E]|\x5D|\\[\x5C]|\\[\x5E]|\\0[0-F]|\\1[0-F]|\\2[0-F]|\\3[0-F]|\\4[0-F]|\\5[0-F]|\\6[0-F]|\\7[0-F]|\\8[0-F]|\\9[0-F]|\\A[0-F]|\\B[0-F]|\\C[0-F]|\\D[0-F]|\\E[0-F]|\\F[0-F])(\\00|\^[A-Z]|\x20|[\x21-\x5B]|[\x5F-\x7E]|\x5D|\\[\x5C]|\\[\x5E]|\\0[0-F]|\\1[0-F]|\\2[0-F]|\\3[0-F]|\\4[0-F]|\\5[0-F]|\\6[0-F]|\\7[0-F]|\\8[0-F]|\\9[0-F]|\\A[0-F]|\\B[0-F]|\\C[0-F]|\\D[0-F]|\\E[0-F]|\\F[0-F])((\\00|\^[A-Z]|\x20|[\x21-\x5B]|[\x5F-\x7E]|\x5D|\\[\x5C]|\\[\x5E]|\\0[0-F]|\\1[0-F]|\\2[0-F]|\\3[0-F]|\\4[0-F]|\\5[0-F]|\\6[0-F]|\\7[0-F]|\\8[0-F]|\\9[0-F]|\\A[0-F]|\\B[0-F]|\\C[0-F]|\\D[0-F]|\\E[0-F]|\\F[0-F]))*$";

        /// <summary>
        /// Image heights in pixels. The expected height depends on the module type, and the image
        /// must match it exactly.
        /// </summary>
        private const int ExpansionModuleImageHeight = 200;

        private const int PluginModuleImageHeight = 139;

        /// <summary>
        /// Icon heights in pixels, checked exactly, like the image heights.
        /// </summary>
        private const int ExpansionMoudleIconHeight = 16;

        private const int PluginMoudleIconHeight = 28;

        /// <summary>
        /// Vendor ID that turns on the extra physical ID rules in ValidatePhysicalID.
        /// </summary>
        private const int RAModuleVendorId = 0x0001;

        /// <summary>
        /// Product type index that a physical ID under the vendor above must use.
        /// </summary>
        private const int DigitalProductTypeIndex = 0x02;
        #endregion

        #region Validator ProfileRevision Functions

        /// <summary>
        /// The bounds are inclusive. An out-of-range value gets a message with the minimum and
        /// maximum filled in.
        /// </summary>
        public static string ValidateProfileRevision(ushort profileVersion)
        {
            string errorMessage = string.Empty;

            // If profile version is invalid.
            if (profileVersion < ModuleProfileToolConstants.MinProfileRevision ||
                profileVersion > ModuleProfileToolConstants.MaxProfileRevision)
            {
                errorMessage = string.Format(
                            ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorProfileRevisionErrorToolTip, 
                            ModuleProfileToolConstants.MinProfileRevision, 
                            ModuleProfileToolConstants.MaxProfileRevision);
            }
     
            return errorMessage;
        }

        #endregion

        #region Validator ModuleRevision Functions

        /// <summary>
        /// Inclusive range check against the general major-revision limits.
        /// </summary>
        public static string ValidateMajorRevision(ushort majorRev)
        {
            string errorMessage = string.Empty;

            if (majorRev < ModuleProfileToolConstants.MinMajorRevision ||
                majorRev > ModuleProfileToolConstants.MaxMajorRevision)
            {
                errorMessage = string.Format(
                            ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorMajorRevErrorToolTip, 
                            ModuleProfileToolConstants.MinMajorRevision,
                            ModuleProfileToolConstants.MaxMajorRevision);
            }
            return errorMessage;
        }

        /// <summary>
        /// Same as ValidateMajorRevision but with the UP upper bound. The message is the same one,
        /// filled with that bound.
        /// </summary>
        public static string ValidateUPMajorRevision(ushort majorRev)
        {
            string errorMessage = string.Empty;

            if (majorRev < ModuleProfileToolConstants.MinMajorRevision ||
                majorRev > ModuleProfileToolConstants.MaxUPMajorRevision)
            {
                errorMessage = string.Format(
                            ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorMajorRevErrorToolTip,
                            ModuleProfileToolConstants.MinMajorRevision,
                            ModuleProfileToolConstants.MaxUPMajorRevision);
            }
            return errorMessage;
        }

        /// <summary>
        /// Inclusive range check against the general minor-revision limits.
        /// </summary>
        public static string ValidateMinorRevision(ushort minorRev)
        {
            string errorMessage = string.Empty;
            if (minorRev < ModuleProfileToolConstants.MinMinorRevision ||
                minorRev > ModuleProfileToolConstants.MaxMinorRevision)
            {
                errorMessage = string.Format(
                            ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorMinorRevErrorToolTip, 
                            ModuleProfileToolConstants.MinMinorRevision,
                            ModuleProfileToolConstants.MaxMinorRevision);
            }

            return errorMessage;
        }

        /// <summary>
        /// Uses the UP upper bound for the minor revision, with the same message text.
        /// </summary>
        public static string ValidateUPMinorRevision(ushort minorRev)
        {
            string errorMessage = string.Empty;
            if (minorRev < ModuleProfileToolConstants.MinMinorRevision ||
                minorRev > ModuleProfileToolConstants.MaxUPMinorRevision)
            {
                errorMessage = string.Format(
                            ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorMinorRevErrorToolTip,
                            ModuleProfileToolConstants.MinMinorRevision,
                            ModuleProfileToolConstants.MaxUPMinorRevision);
            }

            return errorMessage;
        }

        #endregion

        #region Validator IO Channel Functions

        /// <summary>
        /// Returns true when the count lies within the inclusive analog limits.
        /// </summary>
        public static bool ValidateAnalogModuleChannels(ushort channelCount)
        {
            if (channelCount < ModuleProfileToolConstants.MinAnalogModuleChannel ||
                channelCount > ModuleProfileToolConstants.MaxAnalogModuleChannel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when the count lies within the inclusive digital limits.
        /// </summary>
        public static bool ValidateDigitalModuleChannels(ushort channelCount)
        {
            if (channelCount < ModuleProfileToolConstants.MinDigitalModuleChannel ||
                channelCount > ModuleProfileToolConstants.MaxDigitalModuleChannel)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Validator Vendor Name Functions

        /// <summary>
        /// vendorName must not be null, because Length is read straight away. An empty name is
        /// reported before characters are checked.
        /// </summary>
        public static string ValidateVendorName(string vendorName)
        {
            // Validate string empty
            if (vendorName.Length == 0)
            {
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorVendorNameEmptyToolTip;
            }

            // Validate invalid char
            char[] badChars = System.IO.Path.GetInvalidFileNameChars();
            // Counts characters that Path.GetInvalidFileNameChars lists; one such character is
            // enough to fail.
            int found =
                vendorName.Where(x => badChars.Contains(x)).ToArray().Count();
            if (found != 0)
            {
                return ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorVendorNameInvalidCharactorToolTip;
            }

            // Successfully 
            return string.Empty;
        }

        #endregion

        #region Validator Catalog Name Functions

        /// <summary>
        /// Same checks as the vendor name, with '#' also rejected. catalogName must not be null.
        /// </summary>
        public static string ValidateCatalogName(string catalogName)
        {
            // Validate string empty
            if (catalogName.Length == 0)
            {
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorCatalogNameEmptyToolTip;
            }

            // Validate invalid char  
            char[] badChars = System.IO.Path.GetInvalidFileNameChars();
            int found =
                catalogName.Where(x => badChars.Contains(x)).ToArray().Count();
            if (found != 0  || catalogName.Contains("#"))
            {
                return ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorCatalogNameInvalidCharactorToolTip;
            }

            // Successfully 
            return string.Empty;
        }

        #endregion

        #region Validate Module Series
        /// <summary>
        /// A non-null series passes if it matches the first rule, or if it equals "&gt;AE" ignoring
        /// case. Anything else gets the format message.
        /// </summary>
        public static string ValidateModuleSeries(string moduleSeries)
        {
            // Validate module series empty.
            if (moduleSeries.Length == 0)
            {
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorModuleSeriesEmptyToolTip;
            }

            // Validate module series format.
            if (Regex.IsMatch(
                moduleSeries, RegExpModuleSeriesRule1, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
            {
                return string.Empty;
            }

            // Special case, module series is allowed to be ">AE".
            if (!string.Equals(RegExpModuleSeriesRule2, moduleSeries, StringComparison.InvariantCultureIgnoreCase))
            {
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorModuleSeriesFomatErrorToolTip;
            }

            return string.Empty;
        }

        #endregion

        #region Validate FWOS Version

        /// <summary>
        /// The limit is inclusive: a value equal to the constant passes.
        /// </summary>
        public static string ValidateMinimumFwosVersion(
            ushort minimumFwosVersion)
        {
            if (minimumFwosVersion >= ModuleProfileToolConstants.MinimumFWOSVersion)
            {
                return string.Empty;
            }
            else
            {
                return ModuleProfileTool.Globalization.ModuleProfileTool.AddWindowMinimumFWOSVersionSmallerThan9Message;
            }
        }

        /// <summary>
        /// Same check as above, against the UPM limit and with its own message.
        /// </summary>
        public static string ValidateMinimumFwosVersionForUpm(
            ushort minimumFwosVersion)
        {
            if (minimumFwosVersion >= ModuleProfileToolConstants.MinimumFWOSVersionForUPM)
            {
                return string.Empty;
            }
            else
            {
                return ModuleProfileTool.Globalization.ModuleProfileTool.AddWindowMinimumFWOSVersionSmallerThan11Message;
            }
        }

        #endregion

        #region Validate Image Full Path

        /// <summary>
        /// An empty or whitespace path is accepted without loading anything. Otherwise the file
        /// must load as an image whose height equals the height for the module type.
        /// </summary>
        public static string ValidateImageFullPath(
            string imageFilePath, ModuleType moduleType)
        {
            if (string.IsNullOrWhiteSpace(imageFilePath))
            {
                return string.Empty;
            }

            try
            {
                // Load image and verify the height.
                Image image = Image.FromFile(imageFilePath);
                int imageHeight = image.Height;
                // Only the height is needed, so the image is released right after it is read.
                image.Dispose();

                // Verify the image height
                int targetHeight = 0;
                if (moduleType == ModuleType.ExpansionModule)
                {
                    targetHeight = ExpansionModuleImageHeight;
                }

                if (moduleType == ModuleType.PluginModule)
                {
                    targetHeight = PluginModuleImageHeight;
                }

                return imageHeight != targetHeight ?
                    string.Format(
                    ModuleProfileTool.Globalization.ModuleProfileTool.ResourceImageFileHeightErrorCaption, targetHeight) :
                    string.Empty;
            }
            catch (Exception)
            {
                // Failed to load image.
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ResourceImageFileParseFailedCaption;
            }
        }

        /// <summary>
        /// Same flow as ValidateImageFullPath but with the icon heights of 16 and 28. A load
        /// failure returns the image parse-failed caption.
        /// </summary>
        public static string ValidateIconFullPath(
            string iconFilePath, ModuleType moduleType)
        {
            // Verify the icon path
            if (string.IsNullOrWhiteSpace(iconFilePath))
            {
                return string.Empty;
            }

            try
            {
                // Load icon and verify the height.
                Image icon = Image.FromFile(iconFilePath);
                int iconHeight = icon.Height;
                icon.Dispose();

                // Verify the icon height
                int targetHeight = 0;
                if (moduleType == ModuleType.ExpansionModule)
                {
                    targetHeight = ExpansionMoudleIconHeight;
                }

                if (moduleType == ModuleType.PluginModule)
                {
                    targetHeight = PluginMoudleIconHeight;
                }

                return iconHeight != targetHeight ?
                    string.Format(
                        ModuleProfileTool.Globalization.ModuleProfileTool.ResourceIconFileHeightErrorCaption, 
                        targetHeight) :
                    string.Empty;
            }
            catch (Exception)
            {
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ResourceImageFileParseFailedCaption;
            }
        }

        #endregion

        #region Validate WordLength

        public static string ValidateMaximumLength(ushort maximumLength)
        {
            if (maximumLength < ModuleProfileToolConstants.MinWordLength ||
                maximumLength > ModuleProfileToolConstants.MaxWordLength)
            {
                return string.Format(
                            ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorMaximumWordLengthToolTip, 
                            ModuleProfileToolConstants.MinWordLength,
                            ModuleProfileToolConstants.MaxWordLength);
            }

            return string.Empty;
        }

        #endregion

        #region Validate VendorID, PhysicalID

        /// <summary>
        /// Only zero is rejected; any other 16-bit value passes.
        /// </summary>
        public static string ValidateVendorID(ushort vendorId)
        {
            if (vendorId == 0)
            {
                return ModuleProfileTool.Globalization.ModuleProfileTool.AddWindowVendorIDIncorrectCaption;
            }

            return string.Empty;
        }

        /// <summary>
        /// For vendor 0x0001, IDs listed by IsRASupportedUpm fail first, then IDs outside IsUPIO,
        /// then any product type other than 0x02. Every vendor then gets the IsUPIO check. For
        /// example, vendor 1 with ID 0x0061 and type 2 passes, 0x0060 returns the mismatch message,
        /// and 0x00C0 also does because it is in the digital list. Vendor 5 with 0x00C0 passes.
        /// </summary>
        public static string ValidatePhysicalID(
            ushort physicalId, ushort selectedProductType, ushort vendorId)
        {
            // Extra checks for the RA vendor ID
            if (vendorId == RAModuleVendorId)
            {
                if (IsRASupportedUpm(physicalId))
                {
                    return
                        ModuleProfileTool.Globalization.ModuleProfileTool.AddWindowPhysicalIDAndProductTypeDismatch;
                }

                if (!IsUPIO(physicalId))
                {
                    return ModuleProfileTool.Globalization.ModuleProfileTool.AddWindowPhysicalIDIncorrectCaption;
                }

                if (selectedProductType != DigitalProductTypeIndex)
                {
                    return
                        ModuleProfileTool.Globalization.ModuleProfileTool.ModuleIdReservedForRADigitalUPM;
                }
            }

            // Physical ID range check.
            if (!IsUPIO(physicalId))
            {
                return ModuleProfileTool.Globalization.ModuleProfileTool.AddWindowPhysicalIDIncorrectCaption;
            }

            return string.Empty;
        }

        /// <summary>
        /// True when the ID is in either the analog list or the digital range below.
        /// </summary>
        public static bool IsRASupportedUpm(ushort physicalId)
        {
            return IsRASupportedAnalogUpm(physicalId) ||
                   IsRASupportedDigitalUpm(physicalId);
        }

        /// <summary>
        /// Matches only the five listed IDs. Odd values between them, such as 0x0061, are not
        /// included.
        /// </summary>
        public static bool IsRASupportedAnalogUpm(
                                            ushort physicalID)
        {
            switch (physicalID)
            {
                case 0x0060:
                case 0x0062:
                case 0x0064:
                case 0x0066:
                case 0x0068:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Inclusive range 0x00C0 to 0x00C5, six IDs, which lies inside the second IsUPIO range.
        /// </summary>
        public static bool IsRASupportedDigitalUpm(
                                            ushort physicalID)
        {
            return 0x00C0 <= physicalID && physicalID <= 0x00C5;
        }

        /// <summary>
        /// Two inclusive ranges. IDs 0x00A0 to 0x00BF, and anything below 0x0050 or above 0x00C5,
        /// fail.
        /// </summary>
        public static bool IsUPIO(ushort physicalID)
        {
            return (0x0050 <= physicalID && physicalID <= 0x009F) ||
                   (0x00C0 <= physicalID && physicalID <= 0x00C5);
        }

        #endregion

        #region Validate Configuration Data

        /// <summary>
        /// Dispatches to the format check for the radix and stops at its message. A radix outside
        /// the four cases skips the format check and goes straight to the length check.
        /// </summary>
        public static string ValidateConfigurationData(
            string configurationData,
            ushort maximumLength,
            RadixEnumValue currentRadix)
        {
            string validatorReturn = string.Empty;

            switch (currentRadix)
            {
                case RadixEnumValue.Ascii:
                    validatorReturn = ValidateAsciiFormatConfigData(configurationData);
                    break;
                case RadixEnumValue.Binary:
                    validatorReturn = ValidateBinaryFormatConfigData(configurationData);
                    break;
                case RadixEnumValue.Decimal:
                    validatorReturn = ValidateDecimalFormatConfigData(configurationData);
                    break;
                case RadixEnumValue.Hexadecimal:
                    validatorReturn = ValidateHexFormatConfigData(configurationData);
                    break;
            }

            if (!string.IsNullOrWhiteSpace(validatorReturn))
            {
                return validatorReturn;
            }

            return ValidateConfigurationDataLength(configurationData,maximumLength,currentRadix);
        }

        /// <summary>
        /// Empty or whitespace data passes. Otherwise the items are counted by splitting on commas;
        /// for example, "1, 2, 3" with maximumLength 2 gives 3 items and fails.
        /// </summary>
        private static string ValidateConfigurationDataLength(
                                                    string configurationData,
                                                    ushort maximumLength,
                                                    RadixEnumValue currentRadix)
        {
            if (string.IsNullOrWhiteSpace(configurationData))
            {
                return string.Empty;
            }

            // ASCII text is converted by NumSystemConverter.ConvertASCIIValue first, so the comma
            // count is taken on the converted text rather than the typed characters.
            if (currentRadix == RadixEnumValue.Ascii)
            {
                configurationData = NumSystemConverter.ConvertASCIIValue(configurationData);
            }

            if (configurationData.Split(',').Count() > maximumLength)
            {
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorConfigDataLengthLargerThanMaxiLengthToolTip;
            }

            return string.Empty;
        }

        private static string ValidateDecimalFormatConfigData(
                                                        string configurationData)
        {
            // Since it is allowed user input the empty default ConfigData
            if (string.IsNullOrWhiteSpace(configurationData))
            {
                return string.Empty;
            }

            // Validate format of ConfigData.
            if (!Regex.IsMatch(configurationData, RegDefaultConfigDecimalRule))
            {
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorDefaultConfigDecFormatErrorToolTip;
            }

            // Validate range of ConfigData.
            string[] defConfigData = configurationData.Split(',');
            for (int i = 0; i < defConfigData.Count(); i++)
            {
                try
                {
                    // Spaces left around an item after the split are accepted by this parse.
                    Convert.ToUInt16(defConfigData[i]);
                }
                catch (Exception)
                {
                    return
                        ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorDefaultConfigValueOutRangeToolTip;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Only null or empty text is skipped. Whitespace-only text goes on to the pattern check,
        /// unlike in the other radix checks.
        /// </summary>
        private static string ValidateAsciiFormatConfigData(
                                                        string configurationData)
        {
            if (null == configurationData ||
                configurationData.Length == 0)
            {
                return string.Empty;
            }

            // Validate format of ConfigData.
            if (!Regex.IsMatch(configurationData,
                RegDefaultConfigAsciiRule, RegexOptions.IgnoreCase))
            {
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorDefaultConfigASCIIFormatErrorToolTip;
            }

            return string.Empty;
        }

        /// <summary>
        /// Format only; binary items have no separate range step because 16 bits cannot exceed
        /// UInt16.
        /// </summary>
        private static string ValidateBinaryFormatConfigData(
                                                       string configurationData)
        {
            // Since it is allowed user input the empty default ConfigData
            if (string.IsNullOrWhiteSpace(configurationData))
            {
                return string.Empty;
            }

            // Validate format of ConfigData.
            if (!Regex.IsMatch(configurationData, RegDefaultConfigBinaryRule))
            {
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorDefaultConfigBinaryFormatErrorToolTip;
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Format only; four hex digits always fit in 16 bits, so no range step is needed.
        /// </summary>
        private static string ValidateHexFormatConfigData(
                                                        string configurationData)
        {
            // Since it is allowed user input the empty default ConfigData
            if (string.IsNullOrWhiteSpace(configurationData))
            {
                return string.Empty;
            }

            // Validate format of ConfigData.
            if (!Regex.IsMatch(configurationData, RegDefaultConfigHexRule))
            {
                return
                    ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorDefaultConfigHexFormatErrorToolTip;
            }

            return string.Empty;
        }
        #endregion
    }
}

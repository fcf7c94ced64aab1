/*
 * Builds a RatingTableInfo from rating-table XML. Parse dispatches top-level sections to helpers
 * that fill localized voltage-mode and duty-mode texts and a set of ratings keyed by rating code.
 * Each rating holds options keyed by option byte, parameter ranges, and compatible-driver lists
 * keyed by port. Every helper iterates the same reader's ChildNodes and inspects the current
 * element's Name, so they all advance one shared cursor. Missing sections or attributes only log
 * warnings, but malformed numbers make the numeric Parse calls throw.
 */
namespace LORLEVEX.Model.DPI.RatingTable
{
    using LORLEVEX.Model.DPI.PeripheralPorts;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public static class RatingTableParser
    {
        private const string s_RatingTableString = "RatingTable";
        private const string s_OptionTextsString = "OptionTexts";

        private const string s_OptionString = "Option";
        private const string s_BitString = "Bit";
        private const string s_LowTextString = "LowText";
        private const string s_HighTextString = "HighText";
        private const string s_LanguageCodeString = "LanguageCode";

        private const string s_VoltageModesString = "VoltageModes";
        private const string s_DutyModesString = "DutyModes";
        private const string s_RatingsString = "Ratings";

        private const string s_RatingIDString = "RatingID";
        private const string s_RatingCodeString = "RatingCode";
        private const string s_DeviceRatingString = "DeviceRating";
        private const string s_RatingOptionString = "RatingOption";
        private const string s_RatingOptionsString = "RatingOptions";
        private const string s_RatingVoltageString = "RatingVoltage";
        private const string s_RatingCurrentString = "RatingCurrent";
        private const string s_RatingTextString = "RatingText";
        private const string s_CatalogTextString = "CatalogText";
        private const string s_DescriptiveTextString = "DescriptiveText";
        private const string s_ParametersString = "Parameters";
        private const string s_ParameterDataString = "ParameterData";
        private const string s_ParameterNumberString = "ParameterNumber";
        private const string s_MinValueString = "MinValue";
        private const string s_MaxValueString = "MaxValue";
        private const string s_DefaultValueString = "DefaultValue";
        private const string s_RequiredVirtualDevicesString = "RequiredVirtualDevices";
        private const string s_CompatibleDriversString = "CompatibleDrivers";

        private const string s_DriverInfoString = "DriverInfo";
        private const string s_DriverCodeString = "DriverCode";
        private const string s_AdditionalSlotsString = "AdditionalSlots";
        private const string s_QuantityLimitString = "QuantityLimit";
        private const string s_PortString = "Port";

        public static RatingTableInfo Parse(XmlReaderEx xmlData)
        {
            RatingTableInfo ret = new RatingTableInfo();

            // Unknown top-level elements are ignored. Because the mode parsers clear their
            // dictionary first, a VoltageModes or DutyModes section that comes after OptionTexts
            // replaces the texts taken from it.
            foreach (string _ in xmlData.ChildNodes)
            {
                switch (xmlData.Name)
                {
                    case s_OptionTextsString:
                        ParseOptionTexts(ret, xmlData);
                        break;
                    case s_VoltageModesString:
                        ParseVoltageModes(ret, xmlData);
                        break;
                    case s_DutyModesString:
                        ParseDutyModes(ret, xmlData);
                        break;
                    case s_RatingsString:
                        ParseRatings(ret, xmlData);
                        break;
                }
            }

            // These checks only warn; a partially filled result is still returned.
            if (ret.VoltageModeTexts.Count == 0)
            {
                Logger.Instance.Warn("No voltage mode texts specified in XML file");
            }

            if (ret.DutyModeTexts.Count == 0)
            {
                Logger.Instance.Warn("No duty mode texts specified in XML file");
            }

            if (ret.RatingInfos.Count == 0)
            {
                Logger.Instance.Warn("No ratings found");
            }

            return ret;
        }

        /// <summary>
        /// Maps Option elements onto the mode texts: bit 0 fills voltage-mode texts and bit 1 fills
        /// duty-mode texts. Any other bit is ignored. Texts are taken only while the target
        /// dictionary is still empty, so an earlier VoltageModes or DutyModes section, or an
        /// earlier Option with the same bit, takes precedence.
        /// </summary>
        private static void ParseOptionTexts(RatingTableInfo ret, XmlReaderEx optionTextsNode)
        {
            foreach (string _ in optionTextsNode.ChildNodes)
            {
                if (optionTextsNode.Name == s_OptionString)
                {
                    string bitString = optionTextsNode.GetAttribute(s_BitString);
                    if (bitString == null)
                    {
                        Logger.Instance.Warn("No Bit number for Option");
                        continue;
                    }
                    // byte.Parse throws on non-numeric text or on values above 255.
                    byte bit = byte.Parse(bitString, CultureInfo.InvariantCulture);
                    if (bit == 0 && ret.VoltageModeTexts.Count == 0)
                    {
                        ParseVoltageModes(ret, optionTextsNode);
                    }
                    else if (bit == 1 && ret.DutyModeTexts.Count == 0)
                    {
                        ParseDutyModes(ret, optionTextsNode);
                    }
                }
            }
        }

        /// <summary>
        /// Handles two layouts. When called on an Option element from ParseOptionTexts, LowText and
        /// HighText children map to LowVoltage and HighVoltage. Otherwise each child named
        /// VoltsNText gives the mode number N.
        /// </summary>
        private static void ParseVoltageModes(RatingTableInfo ret, XmlReaderEx voltageModesNode)
        {
            // Clearing first makes each call replace, not extend, any texts gathered earlier.
            ret.VoltageModeTexts.Clear();
            if (voltageModesNode.Name == s_OptionString)
            {
                foreach (string _ in voltageModesNode.ChildNodes)
                {
                    VoltageMode mode;

                    switch (voltageModesNode.Name)
                    {
                        case s_LowTextString: mode = VoltageMode.LowVoltage; break;
                        case s_HighTextString: mode = VoltageMode.HighVoltage; break;
                        default:
                            // An unexpected child stops the loop for the rest of this element;
                            // texts already added stay in place.
                            Logger.Instance.Warn("Invalid Option child tag name");
                            return;
                    }

                    // A mode's text container is created on its first text, and later texts in
                    // other languages are added to the same container.
                    if (!ret.VoltageModeTexts.ContainsKey(mode)) ret.VoltageModeTexts.Add(mode, new RatingLocalizedText());
                    Tuple<StdDriveLanguage, string> pair = ParseLanguageString(voltageModesNode);
                    if (pair.IsNotNull())
                    {
                        ret.VoltageModeTexts[mode].Add(pair.Item1, pair.Item2);
                    }
                }
            }
            else
            {
                foreach (string _ in voltageModesNode.ChildNodes)
                {
                    string text = voltageModesNode.Name;

                    // Children that do not match the VoltsNText pattern are skipped without a
                    // warning.
                    if (text.StartsWith("Volts", StringComparison.Ordinal) && text.EndsWith("Text", StringComparison.Ordinal))
                    {
                        // "VoltsText" is 9 characters, so a length of at least 10 guarantees at
                        // least one character between prefix and suffix.
                        if (text.Length < 10)
                        {
                            Logger.Instance.Warn("Invalid VoltsNText tag name");
                            return;
                        }
                        // For "Volts2Text" (length 10), Substring(5, 10 - 9) gives "2", so the
                        // mode is 2. The enum cast accepts byte values that VoltageMode does not
                        // define.
                        VoltageMode mode = (VoltageMode)byte.Parse(text.Substring("Volts".Length, text.Length - "VoltsText".Length), CultureInfo.InvariantCulture);
                        if (!ret.VoltageModeTexts.ContainsKey(mode)) ret.VoltageModeTexts.Add(mode, new RatingLocalizedText());
                        Tuple<StdDriveLanguage, string> pair = ParseLanguageString(voltageModesNode);
                        if (pair.IsNotNull())
                        {
                            ret.VoltageModeTexts[mode].Add(pair.Item1, pair.Item2);
                        }
                    }
                }
            }
        }

        private static void ParseDutyModes(RatingTableInfo ret, XmlReaderEx dutyModesNode)
        {
            ret.DutyModeTexts.Clear();
            if (dutyModesNode.Name == s_OptionString)
            {
                foreach (string _ in dutyModesNode.ChildNodes)
                {
                    DutyMode mode;

                    switch (dutyModesNode.Name)
                    {
                        // For duty modes, LowText maps to NormalDuty and HighText maps to
                        // HeavyDuty.
                        case s_LowTextString: mode = DutyMode.NormalDuty; break;
                        case s_HighTextString: mode = DutyMode.HeavyDuty; break;
                        default:
                            Logger.Instance.Warn("Invalid Option child tag name");
                            return;
                    }

                    if (!ret.DutyModeTexts.ContainsKey(mode)) ret.DutyModeTexts.Add(mode, new RatingLocalizedText());
                    Tuple<StdDriveLanguage, string> pair = ParseLanguageString(dutyModesNode);
                    if (pair.IsNotNull())
                    {
                        ret.DutyModeTexts[mode].Add(pair.Item1, pair.Item2);
                    }
                }
            }
            else
            {
                foreach (string _ in dutyModesNode.ChildNodes)
                {
                    string text = dutyModesNode.Name;

                    // Children that do not match the DutyNText pattern are skipped without a
                    // warning.
                    if (text.StartsWith("Duty", StringComparison.Ordinal) && text.EndsWith("Text", StringComparison.Ordinal))
                    {
                        // "DutyText" is 8 characters, so a length of at least 9 leaves room for
                        // one digit. For example, "Duty1Text" gives Substring(4, 1) = "1".
                        if (text.Length < 9)
                        {
                            Logger.Instance.Warn("Invalid DutyNText tag name");
                            return;
                        }
                        DutyMode mode = (DutyMode)byte.Parse(text.Substring("Duty".Length, text.Length - "DutyText".Length), CultureInfo.InvariantCulture);
                        if (!ret.DutyModeTexts.ContainsKey(mode)) ret.DutyModeTexts.Add(mode, new RatingLocalizedText());
                        Tuple<StdDriveLanguage, string> pair = ParseLanguageString(dutyModesNode);
                        if (pair.IsNotNull())
                        {
                            ret.DutyModeTexts[mode].Add(pair.Item1, pair.Item2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the element's language and text as a pair, or null when the LanguageCode
        /// attribute is missing; callers skip a null pair.
        /// </summary>
        private static Tuple<StdDriveLanguage, string> ParseLanguageString(XmlReaderEx xml)
        {
            // The attribute must be read before ReadElementContentAsString, which moves the reader
            // past the element. The content is read even when the attribute is missing, so the
            // reader still leaves the element.
            string languageString = xml.GetAttribute(s_LanguageCodeString);
            string text = xml.ReadElementContentAsString();

            if (languageString == null)
            {
                Logger.Instance.Warn("No Language Code for localized text");
                return null;
            }

            // The language code is numeric; byte.Parse throws on other text, and the result is
            // cast to StdDriveLanguage without range checking.
            return new Tuple<StdDriveLanguage, string>((StdDriveLanguage)byte.Parse(languageString, CultureInfo.InvariantCulture), text);
        }

        private static void ParseRatings(RatingTableInfo ret, XmlReaderEx ratingsNode)
        {
            foreach (string _ in ratingsNode.ChildNodes)
            {
                // Only RatingID children become ratings; other children are ignored.
                if (ratingsNode.Name == s_RatingIDString)
                {
                    RatingInfoSet infoset = ParseRatingInfoSet(ratingsNode);
                    // Stored by indexer, so a later RatingID with the same rating code replaces
                    // the earlier one.
                    ret.RatingInfos[infoset.RatingCode] = infoset;
                }
            }
        }

        private static RatingInfoSet ParseRatingInfoSet(XmlReaderEx ratingIdNodeXml)
        {
            RatingInfoSet ret = new RatingInfoSet();

            foreach (string _ in ratingIdNodeXml.ChildNodes)
            {
                switch (ratingIdNodeXml.Name)
                {
                    case s_RatingCodeString: ret.RatingCode = uint.Parse(ratingIdNodeXml.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
                    case s_DeviceRatingString: ParseDeviceRating(ret, ratingIdNodeXml); break;
                    // The Defined flag records that the element was present, separately from its
                    // parsed ushort value.
                    case s_RequiredVirtualDevicesString: ret.RequiredVirtualDevicesDefined = true; ret.RequiredVirtualDevices = ushort.Parse(ratingIdNodeXml.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
                    case s_CompatibleDriversString: ParseCompatibleDrivers(ret, ratingIdNodeXml); break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Without a Port attribute the whole CompatibleDrivers element is skipped after a warning,
        /// and its driver entries are not read.
        /// </summary>
        private static void ParseCompatibleDrivers(RatingInfoSet ret, XmlReaderEx driversXml)
        {
            string portString = driversXml.GetAttribute(s_PortString);
            if (portString == null)
            {
                Logger.Instance.Warn("No Port number for Compatible Driver");
                return;
            }
            ushort port = ushort.Parse(portString, CultureInfo.InvariantCulture);
            List<DriverInfo> list = ParseCompatibleDriverList(driversXml);
            // A later CompatibleDrivers element for the same port replaces the earlier list.
            ret.CompatibleDrivers[port] = list;
        }

        private static List<DriverInfo> ParseCompatibleDriverList(XmlReaderEx driverXml)
        {
            List<DriverInfo> driverInfo = new List<DriverInfo>();

            foreach (string _ in driverXml.ChildNodes)
            {
                if (driverXml.Name == s_DriverInfoString)
                {
                    driverInfo.Add(ParseDriverInfo(driverXml));
                }
            }

            return driverInfo;
        }

        /// <summary>
        /// Any DriverInfo field whose child element is missing stays 0.
        /// </summary>
        private static DriverInfo ParseDriverInfo(XmlReaderEx driverInfoXml)
        {
            ushort driverCode = 0;
            sbyte additionalSlots = 0;
            byte qtyLimit = 0;

            foreach (string _ in driverInfoXml.ChildNodes)
            {
                switch (driverInfoXml.Name)
                {
                    case s_DriverCodeString: driverCode = ushort.Parse(driverInfoXml.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
                    // sbyte allows negative counts from -128 to 127; values outside that range
                    // throw.
                    case s_AdditionalSlotsString: additionalSlots = sbyte.Parse(driverInfoXml.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
                    case s_QuantityLimitString: qtyLimit = byte.Parse(driverInfoXml.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
                }
            }

            return new DriverInfo(additionalSlots, driverCode, qtyLimit);
        }

        private static void ParseDeviceRating(RatingInfoSet ret, XmlReaderEx deviceRatingXml)
        {
            foreach (string _ in deviceRatingXml.ChildNodes)
            {
                if (deviceRatingXml.Name == s_RatingOptionString)
                {
                    RatingOption opt = ParseRatingOption(deviceRatingXml);
                    // Options are keyed by their RatingOptions byte, so a repeated byte overwrites
                    // the earlier option.
                    ret.RatingOptions[opt.RatingOptions] = opt;
                }
            }
        }

        private static RatingOption ParseRatingOption(XmlReaderEx ratingOptionXml)
        {
            RatingOption ret = new RatingOption();

            foreach (string _ in ratingOptionXml.ChildNodes)
            {
                string name = ratingOptionXml.Name;
                switch (name)
                {
                    case s_RatingOptionsString: ret.RatingOptions = byte.Parse(ratingOptionXml.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
                    // Voltage, current and catalog text are kept as raw strings and are not
                    // parsed.
                    case s_RatingVoltageString: ret.RatingVoltage = ratingOptionXml.ReadElementContentAsString(); break;
                    case s_RatingCurrentString: ret.RatingCurrent = ratingOptionXml.ReadElementContentAsString(); break;
                    case s_CatalogTextString: ret.CatalogText = ratingOptionXml.ReadElementContentAsString(); break;
                    case s_RatingTextString:
                        Tuple<StdDriveLanguage, string> ratingLangPair = ParseLanguageString(ratingOptionXml);
                        if (ratingLangPair.IsNotNull())
                        {
                            ret.RatingText.Add(ratingLangPair.Item1, ratingLangPair.Item2);
                        }
                        break;
                    case s_DescriptiveTextString:
                        Tuple<StdDriveLanguage, string> descLangPair = ParseLanguageString(ratingOptionXml);
                        if (descLangPair.IsNotNull())
                        {
                            ret.DescriptiveText.Add(descLangPair.Item1, descLangPair.Item2);
                        }
                        break;
                    case s_ParametersString:
                        // The nested loop walks the Parameters children on the same reader. Only
                        // ParameterData elements are added, in document order.
                        foreach (string _2 in ratingOptionXml.ChildNodes)
                        {
                            if (ratingOptionXml.Name == s_ParameterDataString)
                            {
                                ret.Parameters.Add(ParseParameterData(ratingOptionXml));
                            }
                        }
                        break;
                }
            }

            return ret;
        }

        private static RatingParameterData ParseParameterData(XmlReaderEx paramDataXml)
        {
            // A missing child element leaves that value at 0.
            uint paramNumber = 0;
            int minValue = 0;
            int maxValue = 0;
            int defaultValue = 0;

            foreach (string _ in paramDataXml.ChildNodes)
            {
                switch (paramDataXml.Name)
                {
                    case s_ParameterNumberString: paramNumber = uint.Parse(paramDataXml.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
                    // int.Parse allows negative limits and default values; non-numeric text throws
                    // FormatException.
                    case s_MinValueString: minValue = int.Parse(paramDataXml.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
                    case s_MaxValueString: maxValue = int.Parse(paramDataXml.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
                    case s_DefaultValueString: defaultValue = int.Parse(paramDataXml.ReadElementContentAsString(), CultureInfo.InvariantCulture); break;
                }
            }

            return new RatingParameterData(paramNumber, minValue, maxValue, defaultValue);
        }
    }
}

/*
 * Converts EnumLogConfig values to and from storage labels read from PVcCommonLibraryStrRes, with
 * output that depends on PlatformList.currentPlatform. ConvertFrom trims a string, returns null
 * for empty text, and accepts both the SD and MicroSD labels as LOG_TO_SD. ConvertTo reads the
 * current platform's Series on each call. When Series is 1, it writes LOG_TO_SD as the MicroSD
 * label and returns null for LOG_TO_CARD. Because the MicroSD label parses back to LOG_TO_SD, text
 * written on either series reads back to the same member.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.CommonLibrary;
using JALROTIX.CommonLibrary.Runtime.SystemInfo;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class LogConfigEnumConverter : EnumConverter
    {
        public readonly string NO_LOGGING = PVcCommonLibraryStrRes.None;
        public readonly string LOG_TO_USB = PVcCommonLibraryStrRes.USBStorage;
        public readonly string LOG_TO_SD = PVcCommonLibraryStrRes.SDStorage;
        /// <summary>
        /// Has no enum member of its own; it is the Series 1 spelling of LOG_TO_SD, accepted on
        /// input and produced by ConvertTo.
        /// </summary>
        public readonly string LOG_TO_MicroSD = PVcCommonLibraryStrRes.MicroSDStorage;
        public readonly string LOG_TO_CARD = PVcCommonLibraryStrRes.EmulatorStorage;

        public LogConfigEnumConverter()
            : base(typeof(EnumLogConfig))
        {
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string text = ((string)value).Trim();
                // Unlike the error cases below, empty or blank input yields null instead of
                // throwing.
                if (text.Length == 0)
                    return null;

                if (string.Compare(text, NO_LOGGING) == 0)
                    return EnumLogConfig.NO_LOGGING;
                if (string.Compare(text, LOG_TO_USB) == 0)
                    return EnumLogConfig.LOG_TO_USB;
                if (string.Compare(text, LOG_TO_SD) == 0 || string.Compare(text, LOG_TO_MicroSD) == 0)
                    return EnumLogConfig.LOG_TO_SD;
                if (string.Compare(text, LOG_TO_CARD) == 0)
                    return EnumLogConfig.LOG_TO_CARD;

                throw new ArgumentException(string.Format("Invalid EnumLogConfig value: {0}", text));
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Read before the destination check, so it is fetched even when the call ends in the
            // base converter.
            Platform platform = PlatformList.currentPlatform;
            if (destinationType == typeof(string) && value != null)
            {
                // On a Series 1 platform, LOG_TO_CARD has no text and null is returned before the
                // switch. On any other Series value, it falls through and gets its label.
                if (platform.Series == 1 && (EnumLogConfig)value == EnumLogConfig.LOG_TO_CARD)
                    return null;

                switch ((EnumLogConfig)value)
                {
                    case EnumLogConfig.NO_LOGGING:
                        return NO_LOGGING;
                    case EnumLogConfig.LOG_TO_USB:
                        return LOG_TO_USB;
                    case EnumLogConfig.LOG_TO_SD:
                        if (platform.Series == 1)
                            return LOG_TO_MicroSD;
                        return LOG_TO_SD;
                    case EnumLogConfig.LOG_TO_CARD:
                        return LOG_TO_CARD;
                    default:
                        throw new ArgumentException(string.Format("Invalid EnumLogConfig value: {0}", value));
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

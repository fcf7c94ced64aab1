/*
 * Picks the fill colour for one blanking-zone rectangle in a multi-binding. The pin number is the
 * last character of the rectangle's name; it is looked up in the pin-keyed zone dictionary, and
 * BlankingUtilities maps that zone's blanking type to a colour. Any input that does not match
 * yields null.
 */
namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows.Data;
    using Device.Interfaces;
    using Enums;
    using Utilities;

    /// <summary>
    /// 遮蔽區轉換為色碼
    /// </summary>
    public class BlankingZoneToColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// Expected number of bound values: the zone dictionary and the rectangle name.
        /// </summary>
        private const int ValuesCount = 2;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Needs exactly the zone dictionary and then the rectangle name. A different count,
            // order or type falls through to null.
            if (null != values && 2 == values.Length && values[0] is Dictionary<int, BlankingZoneInfo> && values[1] is string)
            {
                string blankingZoneRectangleName = (string)values[1];
                // Only the final character is read, so names must end in a single-digit pin, and
                // an empty name makes Substring throw.
                ushort pinNo = NORSAREX.Base.ConvertUtil.StringToUshort(blankingZoneRectangleName.Substring(blankingZoneRectangleName.Length - 1, 1));
                Dictionary<int, BlankingZoneInfo> blankingZoneInfos = (Dictionary<int, BlankingZoneInfo>)values[0];
                if (!blankingZoneInfos.ContainsKey(pinNo))
                {
                    return null;
                }

                BlankingEnum type = blankingZoneInfos[pinNo].BlankingType;
                return BlankingUtilities.GetBlankingTypeColor(type);
            }

            return null;
        }

        // xaml只有OneWay
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

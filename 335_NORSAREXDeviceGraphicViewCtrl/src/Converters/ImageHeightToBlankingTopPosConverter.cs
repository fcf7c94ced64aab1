/*
 * Gives the top offset of one blanking-zone rectangle, found by the pin digit at the end of its
 * name. The offset starts from a fixed fraction of the image height, halved. Type1 uses that value
 * as is; the other listed types multiply it by 1.8 or 1.6. A missing pin, Type0, any unlisted type
 * or a mismatched binding gives 0.
 */
namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using Device.Interfaces;
    using Enums;
    using NORSAREX.Base;

    /// <summary>
    /// 圖示高度轉換為盲區高度。
    /// </summary>
    public class ImageHeightToBlankingTopPosConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// Multipliers applied to the halved base: 1.8 for Type3 to Type5, 1.6 for Type6 and Type7.
        /// </summary>
        private const double Half = 0.5;
        private const double FloatBlankingOffset = 1.8;
        private const double RRMO2Offset = 1.6;
        private const int ValuesCount = 3;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //// values[0] double ImageHeight
            //// values[1] Dictionary<int, BlankingZoneInfo>
            //// values[2] string name
            if (null != values && values.Count() == ValuesCount && values[0] is double && values[1] is Dictionary<int, BlankingZoneInfo> && values[2] is string)
            {
                var conjPanelImageHeight = (double)values[0];
                var blankingZoneRectangleName = (string)values[2];
                // The pin is the last character of the name, so only single-digit pins can match.
                ushort pinNo = ConvertUtil.StringToUshort(blankingZoneRectangleName.Substring(blankingZoneRectangleName.Length - 1, 1));

                var blankingZoneInfos = (Dictionary<int, BlankingZoneInfo>)values[1];
                if (null == blankingZoneInfos)
                {
                    return 0;
                }

                if (!blankingZoneInfos.ContainsKey(pinNo))
                {
                    return 0d;
                }

                var targetBlankingInfo = blankingZoneInfos[pinNo];
                if (targetBlankingInfo.BlankingType.Equals(BlankingEnum.Type0))
                {
                    return 0d;
                }

                // Example: image height 100 gives a base of 46.15, halved to 23.08. Type1 returns
                // 23.08, Type3 returns 41.54 and Type6 returns 36.92.
                double baseBlankingHeight = conjPanelImageHeight * 0.46153846153846156;
                double topPosBlankingHeight = baseBlankingHeight * Half;
                // Type2 and other unlisted types fall out of the switch and return 0.
                switch (targetBlankingInfo.BlankingType)
                {
                    case BlankingEnum.Type1:
                        return topPosBlankingHeight;
                    case BlankingEnum.Type3:
                    case BlankingEnum.Type4:
                    case BlankingEnum.Type5:
                        return topPosBlankingHeight * FloatBlankingOffset;
                    case BlankingEnum.Type6:
                    case BlankingEnum.Type7:
                        return topPosBlankingHeight * RRMO2Offset;
                }
            }

            return 0d; 
        }

        // xaml只有OneWay
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

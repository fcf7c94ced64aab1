/*
 * Gives the drawn height of one blanking-zone rectangle. The zone is found by the pin digit at the
 * end of the rectangle name. Its height is a fixed fraction of the conjunction image height,
 * scaled by type: full for Type1, 0.3 of it for Type3 to Type5, and half for Type6 and Type7. A
 * missing pin, Type0, any unlisted type or a mismatched binding gives 0.
 */
namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Device.Interfaces;
    using Enums;
    using NORSAREX.Base;

    /// <summary>
    /// 圖示高度轉換為盲區高度。
    /// </summary>
    public class ImageHeightToBlankingHeightConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// Scale for the shorter Type3 to Type5 bars; the next constant scales Type6 and Type7.
        /// </summary>
        private const double PartialHeight = 0.3;
        private const double RRMO2Height = 0.5;

        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            //// values[0] double ImageHeight
            //// values[1] Dictionary<int, BlankingZoneInfo>
            //// values[2] string name
            if (null != values && values.Length == 3 && values[0] is double && values[1] is Dictionary<int, BlankingZoneInfo> && values[2] is string)
            {
                var conjPanelImageHeight = (double)values[0];
                var blankingZoneRectangleName = (string)values[2];
                ushort pinNo = ConvertUtil.StringToUshort(blankingZoneRectangleName.Substring(blankingZoneRectangleName.Length - 1, 1));
                Dictionary<int, BlankingZoneInfo> blankingZoneInfos = (Dictionary<int, BlankingZoneInfo>)values[1];
                if (!blankingZoneInfos.ContainsKey(pinNo))
                {
                    return 0d;
                }

                var targetBlankingInfo = blankingZoneInfos[pinNo];
                if (targetBlankingInfo.BlankingType.Equals(BlankingEnum.Type0))
                {
                    return 0d;
                }

                // Example: an image height of 100 gives a base of 53.85, so Type3 draws 16.15 and
                // Type6 draws 26.92.
                double baseBlankingHeight = conjPanelImageHeight * 0.5384615384615384;
                // Type2 has no case here and falls out of the switch to 0.
                switch (targetBlankingInfo.BlankingType)
                {
                    case BlankingEnum.Type1:
                        return baseBlankingHeight;
                    case BlankingEnum.Type3:
                    case BlankingEnum.Type4:
                    case BlankingEnum.Type5:
                        return baseBlankingHeight * PartialHeight;
                    case BlankingEnum.Type6:
                    case BlankingEnum.Type7:
                        return baseBlankingHeight * RRMO2Height;
                }
            }

            return 0d;
        }

        // xaml只有OneWay
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Builds the tooltip text for one blanking-zone rectangle. Convert finds the zone by the pin digit
 * at the end of the rectangle name and gets a display name for its blanking type from the remark
 * resource. GetTooltip then picks a format string by type and fills in that zone's lens range,
 * tolerance, object widths and the bound resolution string. An unknown pin or type gives null.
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
    using Globalization;
    using NORSAREX.Base;

    /// <summary>
    /// 遮蔽區轉換為tooltip。
    /// </summary>
    public class BlankingZoneToTooltipConverter : IMultiValueConverter
    {
        private const int ValuesCount = 3;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding order is zone dictionary, rectangle name, then resolution text. Any other
            // shape returns null.
            if (null != values && ValuesCount == values.Length && values[0] is Dictionary<int, BlankingZoneInfo> &&
                values[1] is string && values[2] is string)
            {
                string resolution = values[2].ToString();
                string blankingZoneRectangleName = (string)values[1];
                ushort pinNo = ConvertUtil.StringToUshort(blankingZoneRectangleName.Substring(blankingZoneRectangleName.Length - 1, 1));
                Dictionary<int, BlankingZoneInfo> blankingZoneInfos = (Dictionary<int, BlankingZoneInfo>)values[0];
                if (!blankingZoneInfos.ContainsKey(pinNo))
                {
                    return null;
                }

                BlankingZoneInfo targetBlankingZone = blankingZoneInfos[pinNo];
                // The blanking type's numeric value, as a string, is the key passed with the
                // remark resource to obtain the type name that goes first in every format.
                string blankingTypeName = ConvertUtil.GetValueRemark(DiagnocticRes.BlankingTypeTooltipRemark, ((int)targetBlankingZone.BlankingType).ToString(), true);
                return GetTooltip(targetBlankingZone, blankingTypeName, resolution);
            }

            return null;
        }

        #region Private methods

        /// <summary>
        /// Each group of types has its own caption. Type6 shows object width and maximum object
        /// width. Type1 to Type3 show first and last blanked lens and beam tolerance. Type4 and
        /// Type5 add the maximum object width to those. Resolution is always the last argument.
        /// </summary>
        private static object GetTooltip(BlankingZoneInfo targetBlankingZone, string blankingTypeName, string resolution)
        {
            switch (targetBlankingZone.BlankingType)
            {
                case BlankingEnum.Type6:
                    return string.Format(DiagnocticRes.RRMO2TooltipFormatCaption, blankingTypeName, targetBlankingZone.ObjectWidth, targetBlankingZone.MaxObjectWidth, resolution);

                case BlankingEnum.Type1:
                case BlankingEnum.Type2:
                case BlankingEnum.Type3:
                    return string.Format(DiagnocticRes.BlankingTooltipFormatCaption, blankingTypeName, targetBlankingZone.FirstLensBlanking, targetBlankingZone.LastLensBlanking, targetBlankingZone.BeamTolerance, resolution);

                case BlankingEnum.Type4:
                case BlankingEnum.Type5:
                    return string.Format(DiagnocticRes.ReducedResolutionTooltipFormatCaption, blankingTypeName, targetBlankingZone.FirstLensBlanking, targetBlankingZone.LastLensBlanking, targetBlankingZone.BeamTolerance, targetBlankingZone.MaxObjectWidth, resolution);

                // Type0 and any type not listed produce no text.
                default:
                    return null;
            }
        } 

        #endregion

        // xaml只有OneWay
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

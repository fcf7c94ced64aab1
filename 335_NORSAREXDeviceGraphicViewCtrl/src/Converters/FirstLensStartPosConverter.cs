/*
 * Gives the left offset at which a blanked lens range starts within the conjunction image. Convert
 * accepts two binding shapes: five values with an explicit first lens number, or six values where
 * the first lens comes from the blanking zone matched to the pin digit at the end of a name. Both
 * paths hand the beam range and image size to LensStartPos. It places the lens proportionally
 * across the image, widened on both sides by a fixed fraction of its height. Unmatched input
 * yields 0.
 */
namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using Device.Interfaces;
    using Enums;

    /// <summary>
    /// 第一鏡片起始位置轉換。
    /// </summary>
    public class FirstLensStartPosConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[] uint firstLensNo, uint blankingBeamStart, uint beamEnd, float width, float height
            if (null != values && 5 == values.Count() && values[0] is uint && values[1] is uint && values[2] is uint && values[3] is double && values[4] is double)
            {
                return InterpBeamStartPos(values);
            }

            // Six-value shape: zone dictionary, beam start, beam end, image width, image height,
            // element name.
            if (null != values && 6 == values.Count() && values[0] is Dictionary<int, BlankingZoneInfo> && values[1] is uint && values[2] is uint && values[3] is double && values[4] is double && values[5] is string)
            {
                return BlankingZoneStartPos(values);          
            }

            return 0d;            
        }

        private static object BlankingZoneStartPos(object[] values)
        {
            string name = (string)values[5];
            ushort pinNo = NORSAREX.Base.ConvertUtil.StringToUshort(name.Substring(name.Length - 1, 1));
            Dictionary<int, BlankingZoneInfo> blankingZoneInfos = (Dictionary<int, BlankingZoneInfo>)values[0];
            if (!blankingZoneInfos.ContainsKey(pinNo))
            {
                return 0d;
            }

            BlankingZoneInfo targetBlankingInfo = blankingZoneInfos[pinNo];
            // Type0 zones are placed at 0 with no calculation.
            if (targetBlankingInfo.BlankingType.Equals(BlankingEnum.Type0))
            {
                return 0d;
            }

            uint firstLensNo = (uint)targetBlankingInfo.FirstLensBlanking;
            uint blankingBeamStart = (uint)values[1];
            uint blankingBeamEnd = (uint)values[2];
            var imgWidth = (double)values[3];
            var imgHeight = (double)values[4];

            double startPos = LensStartPos(imgHeight, imgWidth, blankingBeamStart, firstLensNo, blankingBeamEnd);

            return startPos;
        }

        private static object InterpBeamStartPos(object[] values)
        {
            uint firstLensNo = (uint)values[0];
            uint blankingBeamStart = (uint)values[1];
            uint blankingBeamEnd = (uint)values[2];
            var imgWidth = (double)values[3];
            var imgHeight = (double)values[4];

            double startPos = LensStartPos(imgHeight, imgWidth, blankingBeamStart, firstLensNo, blankingBeamEnd);
            //// BLANKING_ZONE自己有設置firstLensNo,lastLensNo, BEAM_INTERRUPT自己沒有記錄firstLensNo
            return startPos;
        }

        /// <summary>
        /// Arguments are image height, image width, beam range start, the lens to place and beam
        /// range end. Example: height 100 gives an offset of about 13.74, which widens a width of
        /// 200 to 227.47. Lens 6 of beams 1 to 10 then gives 5 × 227.47 / 10 = 113.74, and
        /// subtracting the offset leaves 100. A lens outside the range lands at minus the offset.
        /// </summary>
        private static double LensStartPos(double conjuntionImageHeight, double imageWidth, uint firstLensNo, uint firstLens, uint lastLensNo)
        {
            double offset = conjuntionImageHeight * 0.13736263736263737; 
            double lensStartIndex = -offset;
            double startPos = 0;
            imageWidth += offset * 2;
            // The range check also keeps the uint subtraction from wrapping and the divisor at
            // least 1.
            if (firstLensNo <= firstLens && firstLens <= lastLensNo)
            {
                startPos = ((firstLens - firstLensNo) * imageWidth) / (lastLensNo - firstLensNo + 1);
            }

            startPos = startPos + lensStartIndex;
            return startPos;
        }

        // xaml只有OneWay
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

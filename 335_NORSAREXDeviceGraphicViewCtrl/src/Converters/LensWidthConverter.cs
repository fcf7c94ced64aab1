/*
 * Gives the drawn width of a blanked or interrupted lens range inside the conjunction image.
 * Convert accepts six values in one of two shapes. One gives explicit range ends with the device's
 * lens numbers and image size; the other gives a zone dictionary plus a Rectangle whose name ends
 * in the pin digit. Both paths reject reversed ranges and ends outside the device range. LensWidth
 * then counts the overlapping lenses with GetLenses and scales that count across the widened
 * image, and the result is capped.
 */
namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Shapes;
    using Device.Interfaces;
    using Enums;
    using NORSAREX.Base;

    /// <summary>
    /// 鏡片轉換為寬度。
    /// </summary>
    public class LensWidthConverter : IMultiValueConverter
    {
        /// <summary>
        /// Zero marks no lens inside GetLenses, so a clipped range end equal to 0 makes the count
        /// 0.
        /// </summary>
        private const uint InvalidBeamNo = 0;
        private const int ValuesCount = 6;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[] uint blankingZone.FirstLensBlanking, uint blankingZone.LastLensBlanking, uint firstLensNo, uint lastLensNo, double img.Height, double img.Width
            if (null != values && ValuesCount == values.Count() && values[0] is uint && values[1] is uint && values[2] is uint && values[3] is uint && values[4] is double && values[5] is double)
            {
                return InterruptedLensWidth(values);
            }

            // Second shape: zone dictionary, device first and last lens, image height, image
            // width, and the Rectangle itself, whose Name supplies the pin.
            if (null != values && ValuesCount == values.Count() && values[0] is Dictionary<int, BlankingZoneInfo> && values[1] is uint && values[2] is uint && values[3] is double && values[4] is double && values[5] is Rectangle)
            {
                return BlankingZoneLensWidth(values);                
            }

            return 0d;
        }

        private object BlankingZoneLensWidth(object[] values)
        {
            Rectangle currentRectangle = (Rectangle)values[5];
            string blankingZoneRectangleName = currentRectangle.Name;
            ushort pinNo = ConvertUtil.StringToUshort(blankingZoneRectangleName.Substring(blankingZoneRectangleName.Length - 1, 1));
            Dictionary<int, BlankingZoneInfo> blankingZoneInfos = (Dictionary<int, BlankingZoneInfo>)values[0];
            if (!blankingZoneInfos.ContainsKey(pinNo))
            {
                return 0d;
            }

            BlankingZoneInfo targetBlankingZone = blankingZoneInfos[pinNo];
            // Type0 zones, and zones whose last blanked lens precedes the first, get width 0.
            if (targetBlankingZone.BlankingType.Equals(BlankingEnum.Type0))
            {
                return 0d;
            }

            uint blankingBeamStart = (uint)targetBlankingZone.FirstLensBlanking;
            uint blankingBeamEnd = (uint)targetBlankingZone.LastLensBlanking;
            if (blankingBeamEnd < blankingBeamStart)
            {
                return 0d;
            }

            uint firstLensNo = (uint)values[1];
            uint lastLensNo = (uint)values[2];
            // Both ends must lie within the device's lens numbers. Either one outside gives 0, not
            // a clipped width.
            if (LensOutOfScope(firstLensNo, lastLensNo, blankingBeamStart))
            {
                return 0d;
            }

            if (LensOutOfScope(firstLensNo, lastLensNo, blankingBeamEnd))
            {
                return 0d;
            }

            var imgHeight = (double)values[3];
            var imgWidth = (double)values[4];
            // LensWidth takes imgWidth as its first argument and imgHeight by ref. The offset
            // therefore comes from the width, imgHeight returns enlarged by twice that offset, and
            // the cap on the next line compares against that enlarged value.
            var blankingZoneWidth = LensWidth(imgWidth, blankingBeamStart, blankingBeamEnd, firstLensNo, lastLensNo, ref imgHeight);
            return blankingZoneWidth > imgHeight ? imgHeight : blankingZoneWidth;
        }

        private static bool LensOutOfScope(uint firstLensNo, uint lastLensNo, uint lens)
        {
            return firstLensNo > lens || lens > lastLensNo;
        }

        /// <summary>
        /// Values are range start, range end, device first lens, device last lens, image height and
        /// image width. The checks match the zone path.
        /// </summary>
        private double InterruptedLensWidth(object[] values)
        {
            uint blankingBeamStart = (uint)values[0];
            uint blankingBeamEnd = (uint)values[1];
            
            if (blankingBeamEnd < blankingBeamStart)
            {
                return 0;
            }

            uint firstLensNo = (uint)values[2];
            uint lastLensNo = (uint)values[3];
            var isLensOutOfScope = LensOutOfScope(firstLensNo, lastLensNo, blankingBeamStart);
            if (isLensOutOfScope)
            {
                return 0;
            }

            if (LensOutOfScope(firstLensNo, lastLensNo, blankingBeamEnd))
            {
                return 0;
            }

            var imgHeight = (double)values[4];
            var imgWidth = (double)values[5];

            // Example: beams 3 to 5 on a device of lenses 1 to 10, image width 100 and height 50.
            // The offset is 13.74, the height becomes 77.47, and the width is 3 × 77.47 / 10 =
            // 23.24.
            var interruptedLensWidth = LensWidth(imgWidth, blankingBeamStart, blankingBeamEnd, firstLensNo, lastLensNo, ref imgHeight);

            return interruptedLensWidth > imgHeight ? imgHeight : interruptedLensWidth;
        }

        /// <summary>
        /// Calculate the lens width.
        /// </summary>
        /// <param name="conjuntionImageHeight">The image height of conjuntion.</param>
        /// <param name="firstLens">The first lens of related field.</param>
        /// <param name="lastLens">The last lens of related field.</param>
        /// <param name="firstLensNo">The first lens of device.</param>
        /// <param name="lastLensNo">THe last lens of evice.</param>
        /// <param name="imageWidth">The image width of conjuntion.</param>
        /// <returns>The lens blanking zone width.</returns>
        private double LensWidth(double conjuntionImageHeight, uint firstLens, uint lastLens, uint firstLensNo, uint lastLensNo, ref double imageWidth)
        {
            // The offset is a fixed fraction of the first argument, and the ref argument is
            // widened by twice the offset before the proportional split.
            double offset = conjuntionImageHeight * 0.13736263736263737;
            imageWidth += offset * 2;
            var lensCount = GetLenses(firstLens, lastLens, firstLensNo, lastLensNo);
            // The range checks before each call ensure lastLensNo is not below firstLensNo, so the
            // uint divisor cannot wrap.
            double lensSize = (lensCount * imageWidth) / (lastLensNo - firstLensNo + 1);
            return lensSize;
        }

        // xaml只有OneWay
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Clips firstLens to lastLens to the device range firstLensNo to lastLensNo and returns
        /// how many lenses overlap, or 0 if none do. Example: 3 to 8 on a device of 1 to 5 clips to
        /// 3 to 5 and gives 3; 7 to 9 on the same device gives 0.
        /// </summary>
        public uint GetLenses(uint firstLens, uint lastLens, uint firstLensNo, uint lastLensNo)
        {
            uint startIndex, lastIndex;
            // A range starting past the device end, or lying wholly before the device start, gets
            // no valid start.
            if (firstLens > lastLensNo)
            {
                startIndex = InvalidBeamNo;
            }
            else if (firstLens < firstLensNo)
            {
                if (lastLens < firstLensNo)
                {
                    startIndex = InvalidBeamNo;
                }
                else
                {
                    startIndex = firstLensNo;
                }
            }
            else
            {
                startIndex = firstLens;
            }

            // The end is clipped to lastLensNo in the same way, or marked invalid when the range
            // starts past the device or ends before it.
            if (lastLens > lastLensNo)
            {
                if (firstLens > lastLensNo)
                {
                    lastIndex = InvalidBeamNo;
                }
                else
                {
                    lastIndex = lastLensNo;
                }
            }
            else
            {
                if (lastLens < firstLensNo)
                {
                    lastIndex = InvalidBeamNo;
                }
                else
                {
                    lastIndex = lastLens;
                }
            }

            uint lenses;
            if (lastIndex == InvalidBeamNo || startIndex == InvalidBeamNo)
            {
                lenses = InvalidBeamNo;
            }
            else
            {
                lenses = lastIndex - startIndex + 1;
            }

            return lenses;
        }
    }
}

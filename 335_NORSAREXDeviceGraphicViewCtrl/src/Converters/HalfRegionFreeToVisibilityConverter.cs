/*
 * Decides whether one half of a blanking overlay is drawn. The right half follows only the
 * IsArBlankingZone flag in values[0]. The left half is also hidden when IsFlBlankingZone is set
 * and the start beam lies in a particular part of the beam range. The IsInterBeam flag chooses
 * which part. Bindings of the wrong count or types give Collapsed.
 */
namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using Device.Interfaces;

    /// <summary>
    /// 半場空閒轉可見
    /// </summary>
    public class HalfRegionFreeToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //// values[0] bool IsArBlankingZone 是否設置了同心圓盲區
            //// values[1] uint BeamStart
            //// values[2] bool IsFlBlankingZone 是否設置了定框盲區
            //// values[3] uint BeamEnd
            //// values[4] bool IsInterBeam 同心圓光束中斷的Mask優於定框Mask
            //// values[5] bool RightPart 右半場

            if (null != values && 6 == values.Count() && values[0] is bool && values[1] is uint && values[2] is bool && values[3] is uint && values[4] is bool && values[5] is bool)
            {
                var blankingZoneMask = (bool)values[0];
                var beamStart = (uint)values[1];
                var beamEnd = (uint)values[3];
                var IsFlBlankingZone = (bool)values[2];
                var isInterBeam = (bool)values[4];
                var rightPart = (bool)values[5];
                if (rightPart)
                {
                    if (!blankingZoneMask)
                    {
                        return Visibility.Collapsed;                        
                    }                    

                    return Visibility.Visible;
                }
                else if (isInterBeam)
                {
                    // In the beam-interrupt case the left half hides when the start beam is below
                    // beamEnd/2 + 1 (integer division). With beamEnd 20 the limit is 11, so start
                    // 5 hides it and start 12 shows it. A start of 0 never hides it.
                    if (!blankingZoneMask || (0 != beamStart && (beamStart < ((beamEnd / 2) + 1)) && IsFlBlankingZone))
                    {
                        return Visibility.Collapsed;                        
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
                else
                {
                    // Otherwise the left half hides when the start beam is above beamEnd/2. With
                    // beamEnd 20, start 12 hides it and start 5 shows it, the reverse of the
                    // branch above.
                    if (!blankingZoneMask || (0 != beamStart && (beamStart > (beamEnd / 2)) && IsFlBlankingZone))
                    {
                        return Visibility.Collapsed;
                    }

                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        // xaml只有OneWay
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

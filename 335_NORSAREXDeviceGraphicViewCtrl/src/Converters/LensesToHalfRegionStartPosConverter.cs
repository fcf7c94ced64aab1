/*
 * Gives the left offset of one half of a beam-range overlay in the conjunction image. The left
 * half starts at the first beam and the right half at beamEnd/2 + 1. That beam is placed
 * proportionally across the image, widened on each side by a fixed fraction of its height, and
 * then shifted left by that fraction. Mismatched bindings give 0.
 */
namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// Lenses to corresponding blanking column start position converter.
    /// </summary>
    public class LensesToHalfRegionStartPosConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //// values[0] bool RightPart 右半場
            //// values[1] uint BeamStart
            //// values[2] uint BeamEnd
            //// values[3] double ConjuntionImageWidth
            //// values[4] double ConjuntionImageHeight
            if (null != values && 5 == values.Count() && values[0] is bool && values[1] is uint && values[2] is uint && values[3] is double && values[4] is double)
            {
                var rightPart = (bool)values[0];
                var blankingBeamStart = (uint)values[1];
                var beamEnd = (uint)values[2];
                var conjPanelImageWidth = (double)values[3];
                var conjPanelImageHeight = (double)values[4];
                double offset = conjPanelImageHeight * 0.13736263736263737;
                double singleLineBlankingWidth = -offset;
                double startPos = 0;
                conjPanelImageWidth += offset * 2;
                var singleLineBeamStart = rightPart ? (beamEnd / 2) + 1 : blankingBeamStart;
                // A start beam past beamEnd/2 + 1 fails this check, so the right half is placed at
                // minus the offset.
                if (blankingBeamStart <= singleLineBeamStart && singleLineBeamStart <= beamEnd)
                {
                    // Example: beams 1 to 20, width 200, height 100. The offset is 13.74 and the
                    // widened width 227.47. The right half gives 10 × 227.47 / 20 - 13.74 = 100,
                    // and the left half gives -13.74.
                    startPos = ((singleLineBeamStart - blankingBeamStart) * conjPanelImageWidth) / (beamEnd - blankingBeamStart + 1);                    
                }

                startPos = startPos + singleLineBlankingWidth;
                return startPos;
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

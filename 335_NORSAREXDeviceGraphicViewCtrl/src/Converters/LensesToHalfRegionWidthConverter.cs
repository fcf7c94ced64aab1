namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// Lenses to corresponding blanking width converter.
    /// </summary>
    public class LensesToHalfRegionWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //// values[0] uint BeamStart
            //// values[1] uint BeamEnd
            //// values[2] double ConjuntionImageWidth
            //// values[3] double ConjuntionImageHeight
            if (null != values && 4 == values.Count() && values[0] is uint && values[1] is uint && values[2] is double && values[3] is double)
            {
                var blankingBeamStart = (uint)values[0];
                var beamEnd = (uint)values[1];
                var conjPanelImageWidth = (double)values[2];
                var conjPanelImageHeight = (double)values[3];
                // The same side margins widen the span here as in the start-position converter, so
                // half widths line up with their start positions.
                double offset = conjPanelImageHeight * 0.13736263736263737;
                conjPanelImageWidth += offset * 2;
                // The left half runs from the start beam up to beamEnd/2, since the start-position
                // converter puts the right half at beam beamEnd/2 + 1.
                var singleLineBeamEnd = blankingBeamStart <= (beamEnd / 2) + 1 ? (beamEnd / 2) + 1 - blankingBeamStart : 0;
                // That beam count times the widened width over the full beam count. With beams 1
                // to 20 and width 200 this gives 100. An odd count drops the middle beam.
                var targetHalfWidth = singleLineBeamEnd * conjPanelImageWidth / (beamEnd - blankingBeamStart + 1);

                return targetHalfWidth;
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

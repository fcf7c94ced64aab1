/*
 * Maps each blanking mode to a shared WPF brush for drawing; Single and Double both give yellow,
 * so the colour alone cannot tell them apart.
 */
using NORSAREX.Enums;
using System.Windows.Media;

namespace NORSAREX.Utilities
{
    public static class BlankingUtilities
    {
        public static SolidColorBrush GetBlankingTypeColor(BlankingEnum blankingType)
        {
            switch (blankingType)
            {
                case BlankingEnum.Fixed:
                    return Brushes.Blue;
                case BlankingEnum.Floating:
                    return Brushes.Purple;
                case BlankingEnum.Reduced:
                    return Brushes.SaddleBrown;
                case BlankingEnum.Cascaded:
                    return Brushes.RosyBrown;
                case BlankingEnum.Single:
                    return Brushes.Yellow;
                case BlankingEnum.Double:
                    return Brushes.Yellow;
                // Any other value, such as an integer cast to the enum, yields null, so callers
                // must check before drawing.
                default:
                    return null;
            }
        }
    }
}

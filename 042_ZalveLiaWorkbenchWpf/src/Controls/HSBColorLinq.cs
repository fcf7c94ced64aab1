/*
 * Extension methods that read one hue, saturation or brightness component of a Color through
 * HSBColor.FromColor, so each call runs a full conversion.
 */
using System.Windows;
using System.Windows.Media;

namespace ZalveLia.Workbench.Wpf.Controls
{
    public static class HSBColorLinq
    {
        public static double GetHue(this Color color)
        {
            return HSBColor.FromColor(color).Hue;
        }

        public static double GetSaturation(this Color color)
        {
            return HSBColor.FromColor(color).Saturation;
        }

        public static double GetBrightness(this Color color)
        {
            return HSBColor.FromColor(color).Brightness;
        }
    }
}

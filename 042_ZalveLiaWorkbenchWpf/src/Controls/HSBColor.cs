/*
 * Converts between WPF colors and a hue, saturation and brightness model where all three
 * components are scaled to 0..255 instead of degrees and fractions. FromHSB turns the stored
 * components into an RGB Color, and FromColor does the reverse; the Color property and the Color
 * constructor route through these two statics. Constructors clamp the components to 0..255, but
 * the property setters store any value unchanged, and FromHSB clamps each RGB channel again before
 * building the result.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace ZalveLia.Workbench.Wpf.Controls
{
    /// <summary>
    /// Holds one color as hue, saturation and brightness (each nominally 0..255) plus an integer
    /// alpha.
    /// </summary>
    public class HSBColor
    {
        #region Private Variables

        private double _h;
        private double _s;
        private double _b;
        private int _a;

        #endregion

        #region Constructors

        /// <summary>
        /// Alpha defaults to fully opaque; out-of-range components are pulled to the nearest of 0
        /// or 255.
        /// </summary>
        public HSBColor(double h, double s, double b)
        {
            Alpha = 255;
            Hue = Math.Min(Math.Max(h, 0), 255);
            Saturation = Math.Min(Math.Max(s, 0), 255);
            Brightness = Math.Min(Math.Max(b, 0), 255);
        }

        public HSBColor(int a, double h, double s, double b)
        {
            Alpha = a;
            Hue = Math.Min(Math.Max(h, 0), 255);
            Saturation = Math.Min(Math.Max(s, 0), 255);
            Brightness = Math.Min(Math.Max(b, 0), 255);
        }

        /// <summary>
        /// Delegates to FromColor and copies its four components, so both paths share one
        /// conversion.
        /// </summary>
        public HSBColor(Color color)
        {
            HSBColor color1 = FromColor(color);
            Alpha = color1.Alpha;
            Hue = color1.Hue;
            Saturation = color1.Saturation;
            Brightness = color1.Brightness;
        }

        #endregion

        #region Public Members

        public Color Color
        {
            get { return FromHSB(this); }
        }

        public double Hue
        {
            get { return _h; }
            set { _h = value; }
        }

        public double Saturation
        {
            get { return _s; }
            set { _s = value; }
        }

        public double Brightness
        {
            get { return _b; }
            set { _b = value; }
        }

        public int Alpha
        {
            get { return _a; }
            set { _a = value; }
        }

        #endregion

        #region Statics

        public static Color FromHSB(double hue, double saturation, double brightness)
        {
            return FromHSB(new HSBColor(hue, saturation, brightness));
        }

        /// <summary>
        /// Brightness is the largest channel and saturation sets how far the smallest channel falls
        /// below it; hue picks a 60-degree sector and interpolates the middle channel. With
        /// saturation 0 all three channels equal brightness, giving gray.
        /// </summary>
        public static Color FromHSB(HSBColor hsbColor)
        {
            double r = hsbColor.Brightness;
            double g = hsbColor.Brightness;
            double b = hsbColor.Brightness;
            if (hsbColor.Saturation != 0)
            {
                double max = hsbColor.Brightness;
                double dif = hsbColor.Brightness * hsbColor.Saturation / 255;
                double min = hsbColor.Brightness - dif;

                // Rescales hue from 0..255 to degrees; for example hue 85 gives 120, landing in
                // the green sector where red and blue stay at min.
                double h = hsbColor.Hue * 360 / 255;

                if (h < 60)
                {
                    r = max;
                    g = h * dif / 60 + min;
                    b = min;
                }
                else if (h < 120)
                {
                    r = -(h - 120) * dif / 60 + min;
                    g = max;
                    b = min;
                }
                else if (h < 180)
                {
                    r = min;
                    g = max;
                    b = (h - 120) * dif / 60 + min;
                }
                else if (h < 240)
                {
                    r = min;
                    g = -(h - 240) * dif / 60 + min;
                    b = max;
                }
                else if (h < 300)
                {
                    r = (h - 240) * dif / 60 + min;
                    g = min;
                    b = max;
                }
                else if (h <= 360)
                {
                    r = max;
                    g = min;
                    b = -(h - 360) * dif / 60 + min;
                }
                else
                {
                    r = 0;
                    g = 0;
                    b = 0;
                }
            }
            // Each channel is clamped to 0..255 and rounded before the byte cast.
            return Color.FromArgb((byte)hsbColor.Alpha, (byte)Math.Round(Math.Min(Math.Max(r, 0), 255)),
                                  (byte)Math.Round(Math.Min(Math.Max(g, 0), 255)), (byte)Math.Round(Math.Min(Math.Max(b, 0), 255)));
        }

        /// <summary>
        /// Returns hue and saturation scaled to 0..255 and brightness as the largest channel. For
        /// (255, 128, 0): max 255, min 0, hue (128-0)/255*60 ≈ 30.1 degrees, which becomes ≈ 21.3
        /// after scaling, with saturation 255.
        /// </summary>
        public static HSBColor FromColor(Color color)
        {
            var ret = new HSBColor(0, 0, 0);
            ret.Alpha = color.A;

            double r = color.R;
            double g = color.G;
            double b = color.B;
            double max = Math.Max(r, Math.Max(g, b));

            // Black returns all-zero components with the source alpha kept, and this also prevents
            // the division by max further down.
            if (max <= 0)
            {
                return ret;
            }
            double min = Math.Min(r, Math.Min(g, b));
            double dif = max - min;

            if (max > min)
            {
                // Green is tested before blue, so on a tie between the two largest channels green
                // decides the sector; red is assumed to be the largest when neither green nor blue
                // is.
                if (g == max)
                    ret.Hue = (b - r) / dif * 60 + 120;
                else if (b == max)
                    ret.Hue = (r - g) / dif * 60 + 240;
                else if (b > g)
                    ret.Hue = (g - b) / dif * 60 + 360;
                else
                    ret.Hue = (g - b) / dif * 60;
                if (ret.Hue < 0)
                    ret.Hue = ret.Hue + 360;
            }
            else
            {
                // Grays have no hue, and since dif is 0 their saturation also comes out as 0.
                ret.Hue = 0;
            }
            ret.Hue *= 255.0 / 360.0;
            ret.Saturation = (dif / max) * 255;
            ret.Brightness = max;

            return ret;
        }

        #endregion
    }
}

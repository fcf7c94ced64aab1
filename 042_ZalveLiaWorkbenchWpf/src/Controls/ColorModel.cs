/*
 * Holds a color selection as hue, saturation and brightness, and exposes it as whole-number slider
 * positions, RGB channels, a Color and its text form. Only those three doubles are stored. Every
 * other view is recomputed from them through HSBColor on each read. Every setter leads back into
 * the Hue, Saturation and Brightness setters, which raise change notifications for each property
 * derived from them. It also supplies the named colors, sorted mainly by hue, for swatch lists.
 */
using System.Collections.Generic;
using System.Linq;

using System.Windows.Media;
using System.Collections;

namespace ZalveLia.Workbench.Wpf.Controls
{
    /// <summary>
    /// The derived properties have no backing fields, so a change to a component must announce
    /// every property computed from it. The notification lists in the three component setters are
    /// what keep bound controls in step.
    /// </summary>
    class ColorModel : ObservableObject
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the ColorModel class.
        /// </summary>
        public ColorModel()
        {
            // This goes through the CurrentColor setter, so the starting components come from
            // HSBColor.FromColor. The fields begin at 0, so notifications fire for each component
            // that differs from 0.
            CurrentColor = Colors.Red;
        }
        #endregion

        /// <summary>
        /// Top of the range for saturation and brightness. SaturationY and BrightnessY mirror their
        /// values against it, and it matches the 255 that BrightnessColor passes as full
        /// brightness.
        /// </summary>
        public double Scale
        {
            get { return 255.0; }
        }
        #region Public Instance Properties

        /// <summary>
        /// Stored hue. Together with _saturation and _brightness, it is the model's only color
        /// state.
        /// </summary>
        double _hue;
        public double Hue
        {
            get
            {
                return this._hue;
            }

            set
            {
                // Skipping unchanged values lets the CurrentColor setter assign all three
                // components without re-announcing the ones that didn't move.
                if (value != this._hue)
                {
                    this._hue = value;
                    this.NotifyPropertyChanged(() => this.Hue);
                    this.NotifyPropertyChanged(() => this.HueX);
                    this.NotifyPropertyChanged(() => this.CurrentColor);
                    this.NotifyPropertyChanged(() => this.CurrentColorText);
                    // BrightnessColor is notified here and in the saturation setter but not in the
                    // brightness setter, because it always uses 255 as its brightness.
                    this.NotifyPropertyChanged(() => this.BrightnessColor);
                    this.NotifyPropertyChanged(() => this.Red);
                    this.NotifyPropertyChanged(() => this.Green);
                    this.NotifyPropertyChanged(() => this.Blue);
                }
            }
        } 
        
        /// <summary>
        /// Integer view of Hue for positioning. The getter truncates, so a hue of 12.7 reads as 12,
        /// and the setter stores a whole number.
        /// </summary>
        public int HueX
        {
            get
            {
                return (int)this.Hue;
            }

            set
            {
                this.Hue = value;
            }
        }

        double _saturation;
        public double Saturation
        {
            get
            {
                return this._saturation;
            }

            set
            {
                if (value != this._saturation)
                {
                    this._saturation = value;
                    this.NotifyPropertyChanged(() => this.Saturation);
                    this.NotifyPropertyChanged(() => this.SaturationY);
                    this.NotifyPropertyChanged(() => this.CurrentColor);
                    this.NotifyPropertyChanged(() => this.CurrentColorText);
                    this.NotifyPropertyChanged(() => this.BrightnessColor);
                    this.NotifyPropertyChanged(() => this.Red);
                    this.NotifyPropertyChanged(() => this.Green);
                    this.NotifyPropertyChanged(() => this.Blue);
                }
            }
        } 
        
        /// <summary>
        /// Inverted position: saturation is mirrored against Scale, so y grows as saturation falls.
        /// Setting 55 stores 200, and reading gives (int)(255 - 200) = 55 again. A y of 0 means
        /// saturation 255.
        /// </summary>
        public int SaturationY
        {
            get
            {
                return (int)(this.Scale - this.Saturation);
            }

            set
            {
                this.Saturation = this.Scale - value;
            }
        } 

        double _brightness;
        
        public double Brightness
        {
            get
            {
                return this._brightness;
            }
            set
            {
                if (value != this._brightness)
                {
                    this._brightness = value;
                    this.NotifyPropertyChanged(() => this.Brightness);
                    this.NotifyPropertyChanged(() => this.BrightnessY);
                    this.NotifyPropertyChanged(() => this.CurrentColor);
                    this.NotifyPropertyChanged(() => this.CurrentColorText);
                    this.NotifyPropertyChanged(() => this.Red);
                    this.NotifyPropertyChanged(() => this.Green);
                    this.NotifyPropertyChanged(() => this.Blue);

                }
            }
        }

        /// <summary>
        /// Mirrored the same way as SaturationY: brightness 255 reads as 0, and brightness 0 reads
        /// as 255. The getter truncates any fractional brightness.
        /// </summary>
        public int BrightnessY 
        {
            get
            {
                return (int)(this.Scale - this.Brightness);
            }

            set
            {
                this.Brightness = this.Scale - value;
            }
        }

        /// <summary>
        /// Reads the channel from the color computed from the stored components. The setter
        /// rebuilds the color with the other two channels kept and sends it through the
        /// CurrentColor setter, so what is stored is the HSB round trip of the new RGB value.
        /// </summary>
        public int Red
        {
            get
            {
                return this.CurrentColor.R;
            }

            set
            {
                // The cast keeps only the low byte, so in an unchecked context out-of-range input
                // wraps rather than clamping: 300 becomes 44, and -1 becomes 255.
                this.CurrentColor = Color.FromRgb((byte)value, this.CurrentColor.G, this.CurrentColor.B);
            }
        }
        
        public int Green
        {
            get
            {
                return this.CurrentColor.G;
            }

            set
            {
                this.CurrentColor = Color.FromRgb(this.CurrentColor.R, (byte)value, this.CurrentColor.B);
            }
        }

        public int Blue
        {
            get
            {
                return this.CurrentColor.B;
            }
            set
            {
                this.CurrentColor = Color.FromRgb(this.CurrentColor.R, this.CurrentColor.G, (byte)value);
            }
        }

        public Color CurrentColor
        {
            get
            {
                // Recomputed on every read and never cached, so CurrentColorText, Red, Green and
                // Blue each run the conversion again.
                Color result = HSBColor.FromHSB(this.Hue, this.Saturation, this.Brightness);
                return result;
            }

            set
            {
                // Splits the color into components and assigns them one at a time. Each setter
                // that sees a change raises its own full round of notifications, so one assignment
                // can notify up to three times.
                HSBColor hsv = HSBColor.FromColor(value);
                this.Hue = hsv.Hue;
                this.Saturation = hsv.Saturation;
                this.Brightness = hsv.Brightness;
            }
        }
        
        public Color BrightnessColor
        {
            get
            {
                // Full-brightness version of the current hue and saturation, so it does not change
                // when Brightness changes.
                Color result = HSBColor.FromHSB(this.Hue, this.Saturation, 255);
                return result;
            }
        }

        public string CurrentColorText
        {
            get 
            {
                // WPF's Color.ToString normally gives the #AARRGGBB hex form.
                return this.CurrentColor.ToString(); 
            }
            set
            {
                // Accepts anything ColorConverter understands, such as a known name or a hex
                // string. Text it can't parse makes the conversion throw before any component is
                // assigned, so the model is left unchanged.
                this.CurrentColor = (Color)ColorConverter.ConvertFromString(value);
            }
        }

        public IEnumerable<string> ColorsHex
        {
            get
            {
                // Deferred query: each enumeration parses and sorts the whole list again. OrderBy
                // is stable, so names with equal keys keep their list order.
                IEnumerable<string> result = from c in this.KnownColors
                                             orderby this.CompareMethod(c)
                                             select c;
                return result;
            }
        }

        /// <summary>
        /// Sort key with hue as the main term and saturation and brightness scaled down as lesser
        /// terms. For example, h = 120, s = 0.5, b = 1 gives 120 + 0.01 + 0.0004 = 120.0104.
        /// </summary>
        double CompareMethod(string c)
        {
            // Throws for a string the converter doesn't recognise, so every name fed to the sort
            // must be a valid color name.
            Color cl = (Color)ColorConverter.ConvertFromString(c);
            double h = cl.GetHue();
            double s = cl.GetSaturation();
            double b = cl.GetBrightness();
            return h + s / 50 + b / (50 * 50);
        }

        /// <summary>
        /// Fixed list of color names, produced lazily by an iterator. ColorsHex and CompareMethod
        /// rely on each entry being a name that ColorConverter resolves.
        /// </summary>
        public IEnumerable<string> KnownColors
        {
            get
            {
                yield return "AntiqueWhite";
                yield return "Aqua";
                yield return "Aquamarine";
                yield return "Beige";
                yield return "Bisque";
                yield return "Black";
                yield return "BlanchedAlmond";
                yield return "Blue";
                yield return "BlueViolet";
                yield return "Brown";
                yield return "BurlyWood";
                yield return "CadetBlue";
                yield return "Chartreuse";
                yield return "Chocolate";
                yield return "Coral";
                yield return "CornflowerBlue";
                yield return "Cornsilk";
                yield return "Crimson";
                yield return "Cyan";
                yield return "DarkBlue";
                yield return "DarkCyan";
                yield return "DarkGoldenrod";
                yield return "DarkGray";
                yield return "DarkGreen";
                yield return "DarkKhaki";
                yield return "DarkMagenta";
                yield return "DarkOliveGreen";
                yield return "DarkOrange";
                yield return "DarkOrchid";
                yield return "DarkRed";
                yield return "DarkSalmon";
                yield return "DarkSeaGreen";
                yield return "DarkSlateBlue";
                yield return "DarkSlateGray";
                yield return "DarkTurquoise";
                yield return "DarkViolet";
                yield return "DeepPink";
                yield return "DeepSkyBlue";
                yield return "DimGray";
                yield return "DodgerBlue";
                yield return "Firebrick";
                yield return "FloralWhite";
                yield return "ForestGreen";
                yield return "Fuchsia";
                yield return "Gainsboro";
                yield return "Gold";
                yield return "Goldenrod";
                yield return "Gray";
                yield return "Green";
                yield return "GreenYellow";
                yield return "HotPink";
                yield return "IndianRed";
                yield return "Indigo";
                yield return "Ivory";
                yield return "Khaki";
                yield return "LawnGreen";
                yield return "LemonChiffon";
                yield return "LightBlue";
                yield return "LightCoral";
                yield return "LightGoldenrodYellow";
                yield return "LightGray";
                yield return "LightGreen";
                yield return "LightPink";
                yield return "LightSalmon";
                yield return "LightSeaGreen";
                yield return "LightSkyBlue";
                yield return "LightSlateGray";
                yield return "LightSteelBlue";
                yield return "LightYellow";
                yield return "Lime";
                yield return "LimeGreen";
                yield return "Linen";
                yield return "Magenta";
                yield return "Maroon";
                yield return "MediumAquamarine";
                yield return "MediumBlue";
                yield return "MediumOrchid";
                yield return "MediumPurple";
                yield return "MediumSeaGreen";
                yield return "MediumSlateBlue";
                yield return "MediumSpringGreen";
                yield return "MediumTurquoise";
                yield return "MediumVioletRed";
                yield return "MidnightBlue";
                yield return "MistyRose";
                yield return "Moccasin";
                yield return "NavajoWhite";
                yield return "Navy";
                yield return "OldLace";
                yield return "Olive";
                yield return "OliveDrab";
                yield return "Orange";
                yield return "OrangeRed";
                yield return "Orchid";
                yield return "PaleGoldenrod";
                yield return "PaleGreen";
                yield return "PaleTurquoise";
                yield return "PaleVioletRed";
                yield return "PapayaWhip";
                yield return "PeachPuff";
                yield return "Peru";
                yield return "Pink";
                yield return "Plum";
                yield return "PowderBlue";
                yield return "Purple";
                yield return "Red";
                yield return "RosyBrown";
                yield return "RoyalBlue";
                yield return "SaddleBrown";
                yield return "Salmon";
                yield return "SandyBrown";
                yield return "SeaGreen";
                yield return "SeaShell";
                yield return "Sienna";
                yield return "Silver";
                yield return "SkyBlue";
                yield return "SlateBlue";
                yield return "SlateGray";
                yield return "SpringGreen";
                yield return "SteelBlue";
                yield return "Tan";
                yield return "Teal";
                yield return "Thistle";
                yield return "Tomato";
                yield return "Turquoise";
                yield return "Violet";
                yield return "Wheat";
                yield return "White";
                yield return "Yellow";
                yield return "YellowGreen";
            }
        }
    }
    #endregion
}

/*
 * Shared color rules for the design-time editors: a static mono switch, a fixed list of allowed
 * colors, conversion between Color and a uint holding red in the low byte, green in the next and
 * blue in the third, and a validity check. ColorEditor reads IsMono to choose its editing style,
 * ColorPicker's PickedColorUnit uses the Color-to-uint conversion, and IsValidColor combines
 * IsMono, the list and ColorPicker's application-series check.
 */
using System.Drawing;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
	/// <summary> color palette
	/// </summary>
    public class ColorPalette
    {
	    /// <summary>
	    /// Process-wide switch with no synchronization; when true, ColorEditor and IsValidColor
	    /// limit choices to black and (248,248,248) gray instead of the full list, for every editor
	    /// opened after the change.
	    /// </summary>
	    public static bool IsMono { get; set; } = false;
		public static Color[] Entries { get { return m_Entries; } }
		/// <summary>
		/// Colors IsValidColor accepts outside mono mode. Each entry is opaque because FromArgb
		/// with three arguments sets alpha to 255. Entries hands out this same array instance, so
		/// writing into it changes what IsValidColor accepts.
		/// </summary>
		private static readonly Color[] m_Entries = new Color[]
		{
			Color.FromArgb(0,0,0), Color.FromArgb(0,0,80), Color.FromArgb(0,72,0), Color.FromArgb(0,72,80),
			Color.FromArgb(0,144,0), Color.FromArgb(0,144,80), Color.FromArgb(0,216,0), Color.FromArgb(0,216,80),
			Color.FromArgb(0,0,168), Color.FromArgb(0,0,248), Color.FromArgb(0,72,168), Color.FromArgb(0,72,248),
			Color.FromArgb(0,144,168), Color.FromArgb(0,144,248), Color.FromArgb(0,216,168), Color.FromArgb(0,216,248),
			Color.FromArgb(0,32,0), Color.FromArgb(0,32,80), Color.FromArgb(0,104,0), Color.FromArgb(0,104,80),
			Color.FromArgb(0,176,0), Color.FromArgb(0,176,80), Color.FromArgb(0,248,0), Color.FromArgb(0,248,80),
			Color.FromArgb(0,32,168), Color.FromArgb(0,32,248), Color.FromArgb(0,104,168), Color.FromArgb(0,104,248),
			Color.FromArgb(0,176,168), Color.FromArgb(0,176,248), Color.FromArgb(0,248,168), Color.FromArgb(0,248,248),
			Color.FromArgb(32,0,0), Color.FromArgb(32,0,80), Color.FromArgb(32,72,0), Color.FromArgb(32,72,80),
			Color.FromArgb(32,144,0), Color.FromArgb(32,144,80), Color.FromArgb(32,216,0), Color.FromArgb(32,216,80),
			Color.FromArgb(32,0,168), Color.FromArgb(32,0,248), Color.FromArgb(32,72,168), Color.FromArgb(32,72,248),
			Color.FromArgb(32,144,168), Color.FromArgb(32,144,248), Color.FromArgb(32,216,168), Color.FromArgb(32,216,248),
			Color.FromArgb(32,32,0), Color.FromArgb(32,32,80), Color.FromArgb(32,104,0), Color.FromArgb(32,104,80),
			Color.FromArgb(32,176,0), Color.FromArgb(32,176,80), Color.FromArgb(32,248,0), Color.FromArgb(32,248,80),
			Color.FromArgb(32,32,168), Color.FromArgb(32,32,248), Color.FromArgb(32,104,168), Color.FromArgb(32,104,248),
			Color.FromArgb(32,176,168), Color.FromArgb(32,176,248), Color.FromArgb(32,248,168), Color.FromArgb(32,248,248),
			Color.FromArgb(72,0,0), Color.FromArgb(72,0,80), Color.FromArgb(72,72,0), Color.FromArgb(72,72,80),
			Color.FromArgb(72,144,0), Color.FromArgb(72,144,80), Color.FromArgb(72,216,0), Color.FromArgb(72,216,80),
			Color.FromArgb(72,0,168), Color.FromArgb(72,0,248), Color.FromArgb(72,72,168), Color.FromArgb(72,72,248),
			Color.FromArgb(72,144,168), Color.FromArgb(72,144,248), Color.FromArgb(72,216,168), Color.FromArgb(72,216,248),
			Color.FromArgb(72,32,0), Color.FromArgb(72,32,80), Color.FromArgb(72,104,0), Color.FromArgb(72,104,80),
			Color.FromArgb(72,176,0), Color.FromArgb(72,176,80), Color.FromArgb(72,248,0), Color.FromArgb(72,248,80),
			Color.FromArgb(72,32,168), Color.FromArgb(72,32,248), Color.FromArgb(72,104,168), Color.FromArgb(72,104,248),
			Color.FromArgb(72,176,168), Color.FromArgb(72,176,248), Color.FromArgb(72,248,168), Color.FromArgb(72,248,248),
			Color.FromArgb(104,0,0), Color.FromArgb(104,0,80), Color.FromArgb(104,72,0), Color.FromArgb(104,72,80),
			Color.FromArgb(104,144,0), Color.FromArgb(104,144,80), Color.FromArgb(104,216,0), Color.FromArgb(104,216,80),
			Color.FromArgb(104,0,168), Color.FromArgb(104,0,248), Color.FromArgb(104,72,168), Color.FromArgb(104,72,248),
			Color.FromArgb(104,144,168), Color.FromArgb(104,144,248), Color.FromArgb(104,216,168), Color.FromArgb(104,216,248),
			Color.FromArgb(104,32,0), Color.FromArgb(104,32,80), Color.FromArgb(104,104,0), Color.FromArgb(104,104,80),
			Color.FromArgb(104,176,0), Color.FromArgb(104,176,80), Color.FromArgb(104,248,0), Color.FromArgb(104,248,80),
			Color.FromArgb(104,32,168), Color.FromArgb(104,32,248), Color.FromArgb(104,104,168), Color.FromArgb(104,104,248),
			Color.FromArgb(104,176,168), Color.FromArgb(104,176,248), Color.FromArgb(104,248,168), Color.FromArgb(104,248,248),
			Color.FromArgb(144,0,0), Color.FromArgb(144,0,80), Color.FromArgb(144,72,0), Color.FromArgb(144,72,80),
			Color.FromArgb(144,144,0), Color.FromArgb(144,144,80), Color.FromArgb(144,216,0), Color.FromArgb(144,216,80),
			Color.FromArgb(144,0,168), Color.FromArgb(144,0,248), Color.FromArgb(144,72,168), Color.FromArgb(144,72,248),
			Color.FromArgb(144,144,168), Color.FromArgb(144,144,248), Color.FromArgb(144,216,168), Color.FromArgb(144,216,248),
			Color.FromArgb(144,32,0), Color.FromArgb(144,32,80), Color.FromArgb(144,104,0), Color.FromArgb(144,104,80),
			Color.FromArgb(144,176,0), Color.FromArgb(144,176,80), Color.FromArgb(144,248,0), Color.FromArgb(144,248,80),
			Color.FromArgb(144,32,168), Color.FromArgb(144,32,248), Color.FromArgb(144,104,168), Color.FromArgb(144,104,248),
			Color.FromArgb(144,176,168), Color.FromArgb(144,176,248), Color.FromArgb(144,248,168), Color.FromArgb(144,248,248),
			Color.FromArgb(176,0,0), Color.FromArgb(176,0,80), Color.FromArgb(176,72,0), Color.FromArgb(176,72,80),
			Color.FromArgb(176,144,0), Color.FromArgb(176,144,80), Color.FromArgb(176,216,0), Color.FromArgb(176,216,80),
			Color.FromArgb(176,0,168), Color.FromArgb(176,0,248), Color.FromArgb(176,72,168), Color.FromArgb(176,72,248),
			Color.FromArgb(176,144,168), Color.FromArgb(176,144,248), Color.FromArgb(176,216,168), Color.FromArgb(176,216,248),
			Color.FromArgb(176,32,0), Color.FromArgb(176,32,80), Color.FromArgb(176,104,0), Color.FromArgb(176,104,80),
			Color.FromArgb(176,176,0), Color.FromArgb(176,176,80), Color.FromArgb(176,248,0), Color.FromArgb(176,248,80),
			Color.FromArgb(176,32,168), Color.FromArgb(176,32,248), Color.FromArgb(176,104,168), Color.FromArgb(176,104,248),
			Color.FromArgb(176,176,168), Color.FromArgb(176,176,248), Color.FromArgb(176,248,168), Color.FromArgb(176,248,248),
			Color.FromArgb(216,0,0), Color.FromArgb(216,0,80), Color.FromArgb(216,72,0), Color.FromArgb(216,72,80),
			Color.FromArgb(216,144,0), Color.FromArgb(216,144,80), Color.FromArgb(216,216,0), Color.FromArgb(216,216,80),
			Color.FromArgb(216,0,168), Color.FromArgb(216,0,248), Color.FromArgb(216,72,168), Color.FromArgb(216,72,248),
			Color.FromArgb(216,144,168), Color.FromArgb(216,144,248), Color.FromArgb(216,216,168), Color.FromArgb(216,216,248),
			Color.FromArgb(216,32,0), Color.FromArgb(216,32,80), Color.FromArgb(216,104,0), Color.FromArgb(216,104,80),
			Color.FromArgb(216,176,0), Color.FromArgb(216,176,80), Color.FromArgb(216,248,0), Color.FromArgb(216,248,80),
			Color.FromArgb(216,32,168), Color.FromArgb(216,32,248), Color.FromArgb(216,104,168), Color.FromArgb(216,104,248),
			Color.FromArgb(216,176,168), Color.FromArgb(216,176,248), Color.FromArgb(216,248,168), Color.FromArgb(216,248,248),
			Color.FromArgb(248,0,0), Color.FromArgb(248,0,80), Color.FromArgb(248,72,0), Color.FromArgb(248,72,80),
			Color.FromArgb(248,144,0), Color.FromArgb(248,144,80), Color.FromArgb(248,216,0), Color.FromArgb(248,216,80),
			Color.FromArgb(248,0,168), Color.FromArgb(248,0,248), Color.FromArgb(248,72,168), Color.FromArgb(248,72,248),
			Color.FromArgb(248,144,168), Color.FromArgb(248,144,248), Color.FromArgb(248,216,168), Color.FromArgb(248,216,248),
			Color.FromArgb(248,32,0), Color.FromArgb(248,32,80), Color.FromArgb(248,104,0), Color.FromArgb(248,104,80),
			Color.FromArgb(248,176,0), Color.FromArgb(248,176,80), Color.FromArgb(248,248,0), Color.FromArgb(248,248,80),
			Color.FromArgb(248,32,168), Color.FromArgb(248,32,248), Color.FromArgb(248,104,168), Color.FromArgb(248,104,248),
			Color.FromArgb(248,176,168), Color.FromArgb(248,176,248), Color.FromArgb(248,248,168), Color.FromArgb(248,248,248)
		};

		/// <summary> translate uint to color
		/// </summary>
		public static Color TranslateColor(uint color)
		{
			// Red comes from bits 0-7, green from bits 8-15 and blue from bits 16-23; the top byte
			// is ignored and alpha is always 255. Example: 0x00123456 gives red 0x56 = 86, green
			// 0x34 = 52, blue 0x12 = 18.
			var b = (byte)((color & 0xFF0000) >> 16);
			var g = (byte)((color & 0xFF00) >> 8);
			var r = (byte)color & 0xFF;
			return Color.FromArgb(r, g, b);
		}

		/// <summary> translate color to uint
		/// </summary>
		public static uint TranslateColor(Color color)
		{
			// Inverse of the uint overload: blue goes to bits 16-23, green to 8-15 and red to 0-7,
			// and alpha is dropped, so the top byte is always zero. Example: (86, 52, 18) gives
			// 0x12 << 16 | 0x34 << 8 | 0x56 = 0x00123456.
			var RB =((uint)color.B << 16);
			var GB =((uint)color.G << 8);
			var MB = (uint)color.R;
			var Color1 = RB | GB | MB;
			return Color1;
		}

		/// <summary> static function, need check color valid;
		/// </summary>
		public static bool IsValidColor(Color color)
		{
			// Builds a new ColorPicker on every call, whose constructor queries the global data
			// service; when the current application series is nonzero no check applies and every
			// color passes, transparent ones included.
			if (new ColorPicker().NeedValidColor() == false)
			{
				return true;
			}
			var cyFlag = false;
			if (ColorPalette.IsMono)
			{
				var blackClr = Color.FromArgb(0, 0, 0);
				// Mono mode accepts only the two colors ColorEditor's drop-down list offers.
				if (Color.FromArgb(248, 248, 248).Equals(color) || blackClr.Equals(color))
				{
					cyFlag = true;
				}
			}
			else
			{
				foreach (var white in m_Entries)
				{
					// Color equality compares the ARGB value and also whether the color is named,
					// so a named color such as Color.Black does not match the FromArgb(0,0,0)
					// entry although the channels agree; any alpha other than 255 never matches.
					if (color == white)
					{
						cyFlag = true;
						break;
					}
				}
			}
			return cyFlag;
		}
    }
}

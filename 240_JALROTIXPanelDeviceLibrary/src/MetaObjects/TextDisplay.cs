/*
 * Holds the design-time settings of a text display element on a panel device: font, text colour,
 * alignment, word wrap, scrolling and blinking. Each setting is a property whose category and
 * display name come from the PVcPanelDeviceLibStrRes resources, and whose RuntimeProperty
 * attribute names a member under "TextVE" that it maps to at runtime. Every setter hands the new
 * value to the inherited SetValue, and throws an Exception with the resource SetValueError message
 * when SetValue returns false. TextColor and FontSize are checked before they are stored.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;

using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
	public class TextDisplay : Box
    {
		string m_FontName = string.Empty;
		/// <summary>
		/// The default of 14 falls inside the 8 to 440 bounds that the FontSize setter checks.
		/// </summary>
		uint m_FontSize = 14;
		uint m_TextColor;
		bool m_FontBold;
		bool m_FontItalic;
		bool m_FontUnderline;
		/// <summary>
		/// A new element starts with the HCENTER_VCENTER alignment rather than the enum's default
		/// value.
		/// </summary>
		EnumAlignment m_Alignment = EnumAlignment.HCENTER_VCENTER;
		bool m_WordWrap;
		bool m_Scroll;
		bool m_Blink;

		/// <summary>
		/// Only passes the host control on to Box; the fields keep their initialisers.
		/// </summary>
		public TextDisplay(System.Windows.Forms.UserControl device)
			: base(device)
		{
		}

		/// <summary>
		/// The Editor and TypeConverter attributes give this uint a colour editor and colour text
		/// conversion in the property grid, while RuntimeProperty maps it to "TextVE.ForeColor".
		/// </summary>
		[CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
		[DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TextColor")]
		[Editor(typeof(JALROTIX.PVcCommonLibrary.Designtime.ColorEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter))]
		[RuntimeProperty(Name = "TextVE.ForeColor")]
		public virtual uint TextColor
		{
			get { return m_TextColor; }
			set
			{
				// The check runs before SetValue, so if ValidateColor throws, m_TextColor keeps
				// its old value.
				ValidateColor(value);
				if (!SetValue<uint>(ref m_TextColor, value, "TextColor"))
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}

		[CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
		[DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontName")]
		[TypeConverter(typeof(JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters.FontNameConverter))]
		[RuntimeProperty(Name = "TextVE.Font.Name")]
		public string FontName
		{
			get { return m_FontName; }
			set
			{
				// The setter does no checking of its own, so any string, even an empty one, goes
				// straight to SetValue.
				if (!SetValue<string>(ref m_FontName, value, "FontName"))
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}

		[CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
		[DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontSize")]
		[RuntimeProperty(Name = "TextVE.Font.Height")]
		public uint FontSize
		{
			get { return m_FontSize; }
			set
			{
				// Uses 8 and 440 as bounds. A value such as 14 passes, and any exception thrown
				// here leaves m_FontSize unchanged.
				ValidateWholeNumber<uint>(8, 440, value);
				if (!SetValue<uint>(ref m_FontSize, value, "FontSize"))
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}

		/// <summary>
		/// The BooleanStringConverter here handles text conversion of the bool in the grid, and the
		/// other boolean properties use it the same way.
		/// </summary>
		[TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.BooleanStringConverter))]
		[CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
		[DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontBold")]
		[RuntimeProperty(Name = "TextVE.Font.Bold")]
		public bool FontBold
		{
			get { return m_FontBold; }
			set
			{
				if (!SetValue<bool>(ref m_FontBold, value, "FontBold"))
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}

		[TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.BooleanStringConverter))]
		[CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
		[DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontItalic")]
		[RuntimeProperty(Name = "TextVE.Font.Italic")]
		public bool FontItalic
		{
			get { return m_FontItalic; }
			set
			{
				if (!SetValue<bool>(ref m_FontItalic, value, "FontItalic"))
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}

		[TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.BooleanStringConverter))]
		[CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
		[DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontUnderline")]
		[RuntimeProperty(Name = "TextVE.Font.Underline")]
		public bool FontUnderline
		{
			get { return m_FontUnderline; }
			set
			{
				if (!SetValue<bool>(ref m_FontUnderline, value, "FontUnderline"))
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}

		/// <summary>
		/// This is the one non-colour property with no TypeConverter attribute; its value maps to
		/// "TextVE.Alignment" unchanged.
		/// </summary>
		[CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
		[DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Alignment")]
		[RuntimeProperty(Name = "TextVE.Alignment")]
		public EnumAlignment Alignment
		{
			get { return m_Alignment; }
			set
			{
				if (!SetValue<EnumAlignment>(ref m_Alignment, value, "Alignment"))
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}

		[TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.BooleanStringConverter))]
		[CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
		[DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "WordWrap")]
		[RuntimeProperty(Name = "TextVE.WordWrap")]
		public bool WordWrap
		{
			get { return m_WordWrap; }
			set
			{
				if (!SetValue<bool>(ref m_WordWrap, value, "WordWrap"))
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}

		/// <summary>
		/// Scroll and Blink follow the WordWrap pattern: no validation, only SetValue and the
		/// exception when it fails.
		/// </summary>
		[TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.BooleanStringConverter))]
		[CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
		[DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Scroll")]
		[RuntimeProperty(Name = "TextVE.Scroll")]
		public bool Scroll
		{
			get { return m_Scroll; }
			set
			{
				if (!SetValue<bool>(ref m_Scroll, value, "Scroll"))
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}

		[TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.BooleanStringConverter))]
		[CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
		[DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Blink")]
		[RuntimeProperty(Name = "TextVE.Blink")]
		public bool Blink
		{
			get { return m_Blink; }
			set
			{
				if (!SetValue<bool>(ref m_Blink, value, "Blink"))
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}
	}
}

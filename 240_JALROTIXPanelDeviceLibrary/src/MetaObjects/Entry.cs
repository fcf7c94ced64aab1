/*
 * Holds the design-time settings of a panel element derived from Box. These cover text appearance,
 * navigation, tag connections, a visibility tag and a timeout. Every setter passes its field by
 * ref, with the property's name, to the inherited SetValue. When SetValue returns false, the
 * setter throws a plain Exception carrying the SetValueError resource text. TextColor, FontSize
 * and Timeout run a validation call before storing. Each property's attributes set its category
 * and display name from PVcPanelDeviceLibStrRes, its designer editor and converter, and a
 * RuntimeProperty name such as DataVE.Font.Height. KeyAssignment also translates between an empty
 * stored value and the None text, then asks m_DevDataSvc to refresh its function key list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// SetValue, ValidateColor, ValidateWholeNumber and m_DevDataSvc are inherited, not declared
    /// here; this class only adds fields and the properties that guard them.
    /// </summary>
    public class Entry : Box
    {
        /// <summary>
        /// Raw uint color that starts at 0; ValidateColor runs only in the setter, so the initial
        /// value is never checked.
        /// </summary>
        uint m_TextColor;
        string m_FontName = string.Empty;
        /// <summary>
        /// The default of 14 lies strictly inside the 8 and 440 bounds that the FontSize setter
        /// validates against, so a fresh instance already holds a size inside that range.
        /// </summary>
        uint m_FontSize = 14;
        bool m_FontBold, m_FontItalic, m_FontUnderline;
        EnumAlignment m_Alignment = EnumAlignment.HLEFT_VCENTER;
        bool m_WordWrap;
        /// <summary>
        /// Starts as empty, so the getter returns the "None" text until a value has been set.
        /// </summary>
        string m_KeyAssignment = string.Empty;
        bool m_AcceptFocus;
        bool m_TouchEnable;
        string m_WriteTag = string.Empty;
        string m_IndicatorTag = string.Empty;
        string m_NotifyTag = string.Empty;
        string m_HandshakeTag = string.Empty;
        string m_VisibilityTag = string.Empty;
        /// <summary>
        /// 1 * 4 evaluates to 4 at compile time, inside the 1 and 60 bounds that the Timeout setter
        /// checks.
        /// </summary>
        uint m_Timeout = 1 * 4;

        /// <summary>
        /// The device goes straight to Box; no further setup is needed because every field has an
        /// initializer or a default value.
        /// </summary>
        public Entry(UserControl device)
            : base(device)
        {
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TextColor"),
        Editor(typeof(JALROTIX.PVcCommonLibrary.Designtime.ColorEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter)),
        RuntimeProperty(Name = "DataVE.ForeColor")]
        public uint TextColor
        {
            get { return m_TextColor; }
            set
            {
                // Called before SetValue, so an exception thrown here leaves m_TextColor
                // unchanged.
                ValidateColor(value);
                // A false result from SetValue becomes an Exception with the SetValueError text.
                // Every setter in this class uses this same store-or-throw pattern.
                if (!SetValue(ref m_TextColor, value, "TextColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontName"),
        TypeConverter(typeof(FontNameConverter)),
        RuntimeProperty(Name = "DataVE.Font.Name")]
        public string FontName
        {
            get { return m_FontName; }
            set
            {
                if (!SetValue(ref m_FontName, value, "FontName"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontSize"),
        RuntimeProperty(Name = "DataVE.Font.Height")]
        public uint FontSize
        {
            get { return m_FontSize; }
            set
            {
                // Bounds 8 and 440 are checked first, so a size this call rejects by throwing
                // never reaches m_FontSize.
                this.ValidateWholeNumber<uint>(8, 440, value);
                if (!SetValue(ref m_FontSize, value, "FontSize"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontBold"),
        TypeConverter(typeof(BooleanStringConverter)),
        RuntimeProperty(Name = "DataVE.Font.Bold")]
        public bool FontBold
        {
            get { return m_FontBold; }
            set
            {
                if (!SetValue(ref m_FontBold, value, "FontBold"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontItalic"),
        TypeConverter(typeof(BooleanStringConverter)),
        RuntimeProperty(Name = "DataVE.Font.Italic")]
        public bool FontItalic
        {
            get { return m_FontItalic; }
            set
            {
                if (!SetValue(ref m_FontItalic, value, "FontItalic"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontUnderline"),
        TypeConverter(typeof(BooleanStringConverter)),
        RuntimeProperty(Name = "DataVE.Font.Underline")]
        public bool FontUnderline
        {
            get { return m_FontUnderline; }
            set
            {
                if (!SetValue(ref m_FontUnderline, value, "FontUnderline"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Alignment"),
        RuntimeProperty(Name = "DataVE.Alignment")]
        public EnumAlignment Alignment
        {
            get { return m_Alignment; }
            set
            {
                if (!SetValue(ref m_Alignment, value, "Alignment"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "WordWrap"),
        TypeConverter(typeof(BooleanStringConverter)),
        RuntimeProperty(Name = "DataVE.WordWrap")]
        public bool WordWrap
        {
            get { return m_WordWrap; }
            set
            {
                if (!SetValue(ref m_WordWrap, value, "WordWrap"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FunctionKey"),
        TypeConverter(typeof(KeyAssignmentConverter)),
        MergableProperty(false),
        RuntimeProperty(Name = "KeyAssignment")]
        public string KeyAssignment
        {
            get 
            {
                // An empty stored value is reported as the None resource text, so the grid shows
                // None rather than a blank entry.
                if (m_KeyAssignment == string.Empty)
                    return PVcPanelDeviceLibStrRes.None;
                else
                    return m_KeyAssignment; 
            }
            set
            {
                string val = value;

                // Reverses the getter's mapping. Choosing the None text stores an empty string,
                // and the getter then returns None again; any other string is stored unchanged.
                if (val == PVcPanelDeviceLibStrRes.None)
                    val = string.Empty;

                if (!SetValue(ref m_KeyAssignment, val, "KeyAssignment"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);

                // This line runs only when SetValue returned true, because a false result throws
                // first. So the function key list in m_DevDataSvc is refreshed after every set
                // that SetValue accepts.
                m_DevDataSvc.RefreshFunctionKeyList();
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AcceptFocus"),
        TypeConverter(typeof(BooleanStringConverter)),
        RuntimeProperty(Name = "AcceptFocus")]
        public bool AcceptFocus
        {
            get { return m_AcceptFocus; }
            set
            {
                if (!SetValue(ref m_AcceptFocus, value, "AcceptFocus"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EnableTouch"),
        TypeConverter(typeof(BooleanStringConverter)),
        RuntimeProperty(Name = "TouchEnable")]
        public bool TouchEnable
        {
            get { return m_TouchEnable; }
            set
            {
                if (!SetValue(ref m_TouchEnable, value, "TouchEnable"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// The setter stores any string with no validation. TagListEditor and TagConverter only
        /// shape how the designer picks and displays the tag. The same holds for the other tag
        /// properties.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "WriteTag"),
        Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(TagConverter)),
        RuntimeProperty(Name = "WriteTag..src")]
        public string WriteTag
        {
            get { return m_WriteTag; }
            set
            {
                if (!SetValue(ref m_WriteTag, value, "WriteTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "IndicatorTag"),
        Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(TagConverter)),
        RuntimeProperty(Name = "IndicatorTag..snk")]
        public string IndicatorTag
        {
            get { return m_IndicatorTag; }
            set
            {
                if (!SetValue(ref m_IndicatorTag, value, "IndicatorTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NotifyTag"),
        Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(TagConverter)),
        RuntimeProperty(Name = "NotifyTag..src")]
        public string NotifyTag
        {
            get { return m_NotifyTag; }
            set
            {
                if (!SetValue(ref m_NotifyTag, value, "NotifyTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HandshakeTag"),
        Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(TagConverter)),
        RuntimeProperty(Name = "HandshakeTag..snk")]
        public string HandshakeTag
        {
            get { return m_HandshakeTag; }
            set
            {
                if (!SetValue(ref m_HandshakeTag, value, "HandshakeTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Filed under Animation rather than Connections, and mapped by RuntimeProperty to
        /// Visible..snk.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag"),
        Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(TagConverter)),
        RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }
            set
            {
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections"),
        DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Timeout"),
        RuntimeProperty(Name = "Timeout")]
        public uint Timeout
        {
            get { return m_Timeout; }
            set
            {
                // Same validate-then-store order as FontSize, with bounds 1 and 60.
                this.ValidateWholeNumber<uint>(1, 60, value);
                if (!SetValue(ref m_Timeout, value, "Timeout"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
    }
}

/*
 * Holds the design-time settings of a table element on a panel device as typed fields, exposed
 * through properties that the property grid shows under localized categories and display names.
 * Every setter passes its field by reference, the new value and the property name to the inherited
 * SetValue, and throws an Exception with the localized SetValueError text when that call returns
 * false. The eight color setters, plus FontSize, BorderWidth and NumOfRows, call a validator
 * before SetValue sees the value. The RP attribute gives each property the name it carries at
 * runtime, and for a few this differs from the designer name, such as TextColor becoming
 * ForegroundColor. KeyAssignment also maps the localized None text to an empty string and asks the
 * device data service to refresh its function key list after each change.
 */
using System.ComponentModel;
using System.Drawing.Design;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using RP = JALROTIX.CommonLibrary.Designtime.ComponentModel.RuntimePropertyAttribute;
using Converters = JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using System.Windows.Forms;
using System;
using E = JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// Each public property pairs a private m_ field with a setter that goes through SetValue, so
    /// any new setting should follow the same field, attribute and setter pattern.
    /// </summary>
    public class Table : MetaObject
    {
        #region Constructors ************************************

        /// <summary>
        /// In C#, the field initializers below run before this call to the base constructor, so the
        /// non-zero defaults are already in place when MetaObject is built with the device.
        /// </summary>
        public Table(UserControl device) : base(device)
        {
        }

        #endregion Constructors

        #region Data Members ************************************

        /// <summary>
        /// Starts as an empty string rather than null, so FontName never reads null before it is
        /// first set.
        /// </summary>
        private string m_FontName = string.Empty;
        /// <summary>
        /// The default 14 lies between the bounds 8 and 440 that the FontSize setter passes to
        /// ValidateWholeNumber.
        /// </summary>
        private uint m_FontSize = 14;
        private uint m_TextColor;
        private bool m_FontBold;
        private bool m_FontItalic;
        private bool m_FontUnderline;
        private bool m_WordWrap;
        private bool m_WrapAround;
        private uint m_HeaderHeight;
        /// <summary>
        /// Header text starts centered both horizontally and vertically; all fields without an
        /// initializer start at 0, false or null.
        /// </summary>
        private E.EnumAlignment m_HeaderAlignment = E.EnumAlignment.HCENTER_VCENTER;
        private uint m_BackColor;
        private bool m_BorderIsBackground;
        private uint m_BorderColor;
        private ushort m_BorderWidth;
        private E.EnumBorderStyle m_BorderStyle;
        private uint m_SelectionBackColor;
        private uint m_SelectionForeColor;
        private bool m_GridVisible;
        private uint m_GridColor;
        private uint m_NumOfRows;
        private bool m_HeaderVisible;
        private uint m_HeaderBackgroundColor;
        private uint m_HeaderForegroundColor;
        /// <summary>
        /// Left null until first set; the KeyAssignment getter treats null and empty the same way,
        /// so both read back as None.
        /// </summary>
        private string m_KeyAssignment;
        private bool m_AcceptFocus;
        private bool m_TouchEnable;
        /// <summary>
        /// Background starts in opaque mode; the color it uses is m_BackColor, which starts at 0.
        /// </summary>
        private E.EnumBackgroundMode m_BackMode = E.EnumBackgroundMode.BACKGROUND_OPAQUE;
        /// <summary>
        /// A table starts with one line per item until LinesPerItem is changed.
        /// </summary>
        private E.EnumLinesPerItem m_LinesPerItem = E.EnumLinesPerItem.ONE_LINE;

        #endregion Data Members

        #region Properties **************************************

        /// <summary>
        /// Exposed at runtime as ForegroundColor, not TextColor, so the two names must be kept
        /// apart when matching runtime data.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "TextColor")]
        [Editor(typeof (ColorEditor), typeof (UITypeEditor))]
        [TypeConverter(typeof (Converters.ColorConverter))]
        [RP(Name = "ForegroundColor")]
        public uint TextColor
        {
            get { return m_TextColor; }
            set
            {
                // Validation runs before SetValue, so if ValidateColor throws, the field keeps its
                // old value.
                ValidateColor(value);
                // A false result from SetValue becomes an Exception with the SetValueError text,
                // so the setter never returns normally after a refused change.
                if (!SetValue(ref m_TextColor, value, "TextColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "FontName")]
        [TypeConverter(typeof (FontNameConverter))]
        [RP(Name = "FontName")]
        public string FontName
        {
            get { return m_FontName; }
            set
            {
                // No validation is applied here, so any string, including null, is passed straight
                // to SetValue.
                if (!SetValue(ref m_FontName, value, "FontName"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "FontSize")]
        [RP(Name = "FontSize")]
        public uint FontSize
        {
            get { return m_FontSize; }
            set
            {
                // The bounds 8 and 440 are checked before storing; for example, the default 14
                // lies between them, while 6 falls outside.
                ValidateWholeNumber(8u, 440u, value);

                if (!SetValue(ref m_FontSize, value, "FontSize"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// BooleanStringConverter turns the bool to and from its display text in the grid; the
        /// runtime name is Bold.
        /// </summary>
        [TypeConverter(typeof (Converters.BooleanStringConverter))]
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "FontBold")]
        [RP(Name = "Bold")]
        public bool FontBold
        {
            get { return m_FontBold; }
            set
            {
                // Comparing with false is the same test as the ! form used by the color setters.
                if (SetValue(ref m_FontBold, value, "FontBold") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Exposed at runtime as Italic.
        /// </summary>
        [TypeConverter(typeof (Converters.BooleanStringConverter))]
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "FontItalic")]
        [RP(Name = "Italic")]
        public bool FontItalic
        {
            get { return m_FontItalic; }
            set
            {
                if (SetValue(ref m_FontItalic, value, "FontItalic") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// The runtime name is spelled UnderLine, with a capital L, and differs from the designer
        /// name FontUnderline.
        /// </summary>
        [TypeConverter(typeof (Converters.BooleanStringConverter))]
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "FontUnderline")]
        [RP(Name = "UnderLine")]
        public bool FontUnderline
        {
            get { return m_FontUnderline; }
            set
            {
                if (SetValue(ref m_FontUnderline, value, "FontUnderline") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// WordWrap and WrapAround are separate flags, each stored and exposed on its own, with
        /// neither setter reading or changing the other.
        /// </summary>
        [TypeConverter(typeof (Converters.BooleanStringConverter))]
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "WordWrap")]
        [RP(Name = "WordWrap")]
        public bool WordWrap
        {
            get { return m_WordWrap; }
            set
            {
                if (SetValue(ref m_WordWrap, value, "WordWrap") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [TypeConverter(typeof (Converters.BooleanStringConverter))]
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "WrapAround")]
        [RP(Name = "WrapAround")]
        public bool WrapAround
        {
            get { return m_WrapAround; }
            set
            {
                if (SetValue(ref m_WrapAround, value, "WrapAround") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }


        /// <summary>
        /// Any value of E.EnumAlignment is handed to SetValue without a range check; the default is
        /// HCENTER_VCENTER.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "HeaderAlignment")]
        [RP(Name = "HeaderAlignment")]
        public E.EnumAlignment HeaderAlignment
        {
            get { return m_HeaderAlignment; }
            set
            {
                if (SetValue(ref m_HeaderAlignment, value, "HeaderAlignment") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Shown in the grid as HeaderHeightPercent but stored and exposed at runtime as
        /// HeaderHeight; unlike FontSize, no bounds are checked here.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "HeaderHeightPercent")]
        [RP(Name = "HeaderHeight")]
        public uint HeaderHeight
        {
            get { return m_HeaderHeight; }
            set
            {
                if (SetValue(ref m_HeaderHeight, value, "HeaderHeight") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Shown as BackgroundColor and exposed at runtime as BackColor; like the other colors, it
        /// is validated before storing.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "BackgroundColor")]
        [Editor(typeof (ColorEditor), typeof (UITypeEditor))]
        [TypeConverter(typeof (Converters.ColorConverter))]
        [RP(Name = "BackColor")]
        public uint BackColor
        {
            get { return m_BackColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_BackColor, value, "BackColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Shown in the grid as BackgroundMode; opaque is the starting value set by the field
        /// initializer.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "BackgroundMode")]
        [RP(Name = "BackMode")]
        public E.EnumBackgroundMode BackMode
        {
            get { return m_BackMode; }
            set
            {
                if (SetValue(ref m_BackMode, value, "BackMode") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }


        /// <summary>
        /// Shown as UseBackgroundColorforBorder; the flag is stored alone, and BorderColor is not
        /// changed when it is set.
        /// </summary>
        [TypeConverter(typeof (Converters.BooleanStringConverter))]
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "UseBackgroundColorforBorder")]
        [RP(Name = "BorderIsBackground")]
        public bool BorderIsBackground
        {
            get { return m_BorderIsBackground; }
            set
            {
                if (SetValue(ref m_BorderIsBackground, value, "BorderIsBackground") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// The color editor and converter let the grid pick and display this uint as a color, while
        /// the field keeps the raw number.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "BorderColor")]
        [Editor(typeof (ColorEditor), typeof (UITypeEditor))]
        [TypeConverter(typeof (Converters.ColorConverter))]
        [RP(Name = "BorderColor")]
        public uint BorderColor
        {
            get { return m_BorderColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_BorderColor, value, "BorderColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// ushort field, so values above 65535 cannot reach the setter at all; ValidateWholeNumber
        /// further limits them to the bounds 1 and 100.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "BorderWidth")]
        [RP(Name = "BorderWidth")]
        public ushort BorderWidth
        {
            get { return m_BorderWidth; }
            set
            {
                ValidateWholeNumber(1, 100, value);
                if (!SetValue(ref m_BorderWidth, value, "BorderWidth"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Any value of E.EnumBorderStyle goes to SetValue unchecked; the field starts at the
        /// enum's zero value.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "BorderStyle")]
        [RP(Name = "BorderStyle")]
        public E.EnumBorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set
            {
                if (SetValue(ref m_BorderStyle, value, "BorderStyle") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Shown as SelectionBackgroundColor and exposed at runtime as SelectionBackColor.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "SelectionBackgroundColor")]
        [Editor(typeof (ColorEditor), typeof (UITypeEditor))]
        [TypeConverter(typeof (Converters.ColorConverter))]
        [RP(Name = "SelectionBackColor")]
        public uint SelectionBackColor
        {
            get { return m_SelectionBackColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_SelectionBackColor, value, "SelectionBackColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Shown as SelectionTextColor and exposed at runtime as SelectionForeColor.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "SelectionTextColor")]
        [Editor(typeof (ColorEditor), typeof (UITypeEditor))]
        [TypeConverter(typeof (Converters.ColorConverter))]
        [RP(Name = "SelectionForeColor")]
        public uint SelectionForeColor
        {
            get { return m_SelectionForeColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_SelectionForeColor, value, "SelectionForeColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// GridVisible and GridColor are independent, and setting the color does not change
        /// visibility.
        /// </summary>
        [TypeConverter(typeof (Converters.BooleanStringConverter))]
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "GridVisible")]
        [RP(Name = "GridVisible")]
        public bool GridVisible
        {
            get { return m_GridVisible; }
            set
            {
                if (SetValue(ref m_GridVisible, value, "GridVisible") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "GridColor")]
        [Editor(typeof (ColorEditor), typeof (UITypeEditor))]
        [TypeConverter(typeof (Converters.ColorConverter))]
        [RP(Name = "GridColor")]
        public uint GridColor
        {
            get { return m_GridColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_GridColor, value, "GridColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Shown as NumberOfRows and exposed at runtime as NumOfRows.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "NumberOfRows")]
        [RP(Name = "NumOfRows")]
        public uint NumOfRows
        {
            get { return m_NumOfRows; }
            set
            {
                // The bounds 1 and 99 are passed to ValidateWholeNumber; for example, 20 is within
                // them, while 100 is above the upper bound.
                ValidateWholeNumber(1u, 99u, value);
                if (!SetValue(ref m_NumOfRows, value, "NumOfRows"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Shown in the grid as DisplayHeader; the header's alignment, height and colors are
        /// separate properties.
        /// </summary>
        [TypeConverter(typeof (Converters.BooleanStringConverter))]
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "DisplayHeader")]
        [RP(Name = "HeaderVisible")]
        public bool HeaderVisible
        {
            get { return m_HeaderVisible; }
            set
            {
                if (SetValue(ref m_HeaderVisible, value, "HeaderVisible") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Stored and exposed at runtime under the same name, HeaderBackgroundColor.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "HeaderBackgroundColor")]
        [Editor(typeof (ColorEditor), typeof (UITypeEditor))]
        [TypeConverter(typeof (Converters.ColorConverter))]
        [RP(Name = "HeaderBackgroundColor")]
        public uint HeaderBackgroundColor
        {
            get { return m_HeaderBackgroundColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_HeaderBackgroundColor, value, "HeaderBackgroundColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Shown as HeaderTextColor but exposed at runtime as HeaderForegroundColor.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "HeaderTextColor")]
        [Editor(typeof (ColorEditor), typeof (UITypeEditor))]
        [TypeConverter(typeof (Converters.ColorConverter))]
        [RP(Name = "HeaderForegroundColor")]
        public uint HeaderForegroundColor
        {
            get { return m_HeaderForegroundColor; }
            set
            {
                ValidateColor(value);
                if (!SetValue(ref m_HeaderForegroundColor, value, "HeaderForegroundColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }


        /// <summary>
        /// Any E.EnumLinesPerItem value is stored unchecked; the default is ONE_LINE.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "LinesPerItem")]
        [RP(Name = "LinesPerItem")]
        public E.EnumLinesPerItem LinesPerItem
        {
            get { return m_LinesPerItem; }
            set
            {
                if (SetValue(ref m_LinesPerItem, value, "LinesPerItem") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }


        /// <summary>
        /// MergableProperty(false) hides this property when several components are selected
        /// together in the property grid, so the key can only be edited on one table at a time.
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "FunctionKey")]
        [TypeConverter(typeof (KeyAssignmentConverter))]
        [MergableProperty(false)]
        [RP(Name = "KeyAssignment")]
        public string KeyAssignment
        {
            get
            {
                // The stored value uses an empty string for "no function key"; the getter turns
                // that into the localized None text so the property grid shows a readable choice.
                // A field that was never set is null, and it is shown as None in the same way.
                if (string.IsNullOrEmpty(m_KeyAssignment))
                    return PVcPanelDeviceLibStrRes.None;
                return m_KeyAssignment;
            }
            set
            {
                // The incoming text is copied so the None check can replace it without changing
                // value.
                string temp = value;

                // Choosing None stores an empty string, so the round trip is: set None, field
                // becomes empty, getter returns None again.
                if (temp == PVcPanelDeviceLibStrRes.None)
                    temp = string.Empty;

                // The stored value, whether empty or a key name, goes through SetValue like every
                // other property, and a refusal throws before the refresh below.
                if (SetValue(ref m_KeyAssignment, temp, "KeyAssignment") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);

                // The function key list is refreshed only after the new key has been stored, so
                // the list reflects the current assignment.
                m_DevDataSvc.RefreshFunctionKeyList();
            }
        }

        /// <summary>
        /// In the Navigation category together with KeyAssignment and TouchEnable; stored as a
        /// plain flag.
        /// </summary>
        [TypeConverter(typeof (Converters.BooleanStringConverter))]
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "AcceptFocus")]
        [RP(Name = "AcceptFocus")]
        public bool AcceptFocus
        {
            get { return m_AcceptFocus; }
            set
            {
                if (SetValue(ref m_AcceptFocus, value, "AcceptFocus") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Shown in the grid as EnableTouch and exposed at runtime as TouchEnable.
        /// </summary>
        [TypeConverter(typeof (Converters.BooleanStringConverter))]
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), "EnableTouch")]
        [RP(Name = "TouchEnable")]
        public bool TouchEnable
        {
            get { return m_TouchEnable; }
            set
            {
                if (SetValue(ref m_TouchEnable, value, "TouchEnable") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        #endregion Properties
    }
}

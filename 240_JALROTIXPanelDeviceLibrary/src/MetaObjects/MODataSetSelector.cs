/*
 * Holds the appearance settings of a data set selector panel object on top of HeaderSelector: font
 * name, size and styles, text colour, alignment, and background fill style and colour. Every
 * setter stores its value through the base class's SetValue and throws a plain Exception with the
 * SetValueError resource text when that call returns false. FontSize and both colours are first
 * passed to base-class validators. Attributes on each property give its designer category,
 * localized display name, converter or editor, and the RuntimeProperty name, always prefixed
 * Recipe, under which it is exposed.
 */
using System;
using System.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MODataSetSelector : HeaderSelector
    {        
        private string m_FontName = string.Empty;
        /// <summary>
        /// The default of 14 lies inside the 8 to 440 bounds that the FontSize setter passes to its
        /// validator.
        /// </summary>
        private UInt32 m_FontSize = 14;
        private bool m_FontBold = false;
        private bool m_FontItalic = false;
        private bool m_FontUnderline = false;      
        private UInt32 m_TextColor = 0x0;
        private EnumAlignment m_Alignment = EnumAlignment.HCENTER_VCENTER;
        /// <summary>
        /// There is no initializer, so the fill style starts at the enum's zero value. The other
        /// fields start at their listed defaults.
        /// </summary>
        private EnumPatternStyle m_BackFillStyle;
        private UInt32 m_BackFillColor = 0x0;

        /// <summary>
        /// All construction work is left to HeaderSelector, which receives the owning device
        /// control.
        /// </summary>
        public MODataSetSelector(UserControl device) : base(device)
        {

        }

        #region "properties"
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontName")]
        [TypeConverter(typeof(FontNameConverter))]
        [RuntimeProperty(Name = "RecipeFontName")]
        public string FontName
        {
            set
            {
                // SetValue takes the field by reference together with the property's own name, and
                // reports failure by returning false. The setter turns that false into an
                // exception, so the caller never continues silently after a rejected store.
                if (!SetValue<string>(ref this.m_FontName, value, "FontName"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
            get
            {
                return this.m_FontName;
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontSize")]
        [RuntimeProperty(Name = "RecipeFontSize")]
        public UInt32 FontSize
        {
            set
            {
                // The range check runs before SetValue, so the field is not touched until the
                // value has been checked against 8 and 440. For example, the default 14 passes
                // straight through to SetValue.
                ValidateWholeNumber<UInt32>(8, 440, value);
                if (!SetValue<UInt32>(ref m_FontSize, value, "FontSize"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
            get
            {
                return this.m_FontSize;
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontBold")]
        [RuntimeProperty(Name = "RecipeFontBold")]
        public bool FontBold
        {
            set
            {
                // The bool setters have no validation step. SetValue is the only thing that can
                // fail here.
                if (!SetValue<bool>(ref m_FontBold, value, "FontBold"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
            get
            {
                return this.m_FontBold;
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontItalic")]
        [RuntimeProperty(Name = "RecipeFontItalic")]
        public bool FontItalic
        {
            set
            {
                if (!SetValue<bool>(ref m_FontItalic, value, "FontItalic"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
            get
            {
                return this.m_FontItalic;
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FontUnderline")]
        [RuntimeProperty(Name = "RecipeFontUnderline")]
        public bool FontUnderline
        {
            set
            {
                if (!SetValue<bool>(ref m_FontUnderline, value, "FontUnderline"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
            get
            {
                return this.m_FontUnderline;
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TextColor")]
        [TypeConverter(typeof(ColorConverter))]
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RuntimeProperty(Name = "RecipeForeColor")]
        public UInt32 TextColor
        {
            set
            {
                // The colour check comes before the store, so a colour it rejects leaves
                // m_TextColor unchanged.
                ValidateColor(value);
                if (!SetValue<UInt32>(ref m_TextColor, value, "TextColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
            get
            {
                return this.m_TextColor;
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Alignment")]
        [RuntimeProperty(Name = "RecipeAlignment")]
        public EnumAlignment Alignment
        {
            set
            {
                if (!SetValue<EnumAlignment>(ref m_Alignment, value, "Alignment"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
            get
            {
                return this.m_Alignment;
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillStyle")]
        [RuntimeProperty(Name = "RecipePatternStyle")]
        public EnumPatternStyle BackFillStyle
        {
            set
            {
                if (!SetValue<EnumPatternStyle>(ref m_BackFillStyle, value, "BackFillStyle"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
            get
            {
                return this.m_BackFillStyle;
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillColor")]
        [TypeConverter(typeof(ColorConverter))]
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RuntimeProperty(Name = "RecipePatternColor")]
        public UInt32 BackFillColor
        {
            set
            {
                // This is the same check-then-store order as TextColor, applied to the background
                // fill colour.
                ValidateColor(value);
                if (!SetValue<UInt32>(ref m_BackFillColor, value, "BackFillColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
            get
            {
                return this.m_BackFillColor;
            }
        }

        #endregion

        /// <summary>
        /// The component name comes from the localized resources, so it follows the resource text
        /// rather than the class name.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MODataSetSelector;
        }        
    }

}

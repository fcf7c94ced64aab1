/*
 * Defines design-time metadata objects for panel devices. State is a plain bag of per-state
 * appearance settings, and each setting's RuntimeProperty name maps it to a runtime property,
 * often a dotted path. MOStringEntry and MOStringDisplay extend Entry and TextDisplay. Their
 * setters may first range-check through base helpers, then write through SetValue, and throw a
 * generic Exception with a localized message when SetValue returns false. MOStringDisplay filters
 * its property descriptors so FixedNumChars is read-only unless FixedLength is true, and its
 * FixedLength setter refreshes the property browser so that change becomes visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// Settings for one state. Id and Flag are hidden from the property grid. Every other property
    /// carries a DisplayName and Category for grid grouping, and a RuntimeProperty name that can be
    /// a nested path such as "Caption.Font.Height".
    /// </summary>
    public class State {

        /// <summary>
        /// Nullable: it stays null until an Id is assigned.
        /// </summary>
        protected int? m_StateId;
        protected EditFlagEnum m_Flag;
        protected uint m_FontSize;

        /// <summary>
        /// Only these three fields get explicit defaults. Auto-properties keep their type defaults:
        /// null strings and Value, zero colors, false flags, and the zero value of each enum.
        /// </summary>
        public State() {
            m_StateId = null;
            m_Flag = EditFlagEnum.U;
            m_FontSize = 14;
        }

        [Browsable(false)]
        public int? Id {
            get {
                return m_StateId;
            }
            set {
                m_StateId = value;
            }
        }

        [Browsable(false)]
        public EditFlagEnum Flag {
            get {
                return m_Flag;
            }
            set {
                m_Flag = value;
            }
        }

        /// <summary>
        /// Nullable, so "no value" is distinct from 0. It is exported under the runtime name
        /// ValueEx rather than Value.
        /// </summary>
        [DisplayName("Value")]
        [Category("Value")]
        [RuntimeProperty(Name = "ValueEx")]
        public long? Value { get; set; }

        [DisplayName("State")]
        [Category("State")]
        [RuntimeProperty(Name = "StateName")]
        public string StateName { get; set; }

        [DisplayName("Color")]
        [Category("Background")]
        [RuntimeProperty(Name = "BackColor")]
        public UInt32 Color { get; set; }

        [DisplayName("Fill Style")]
        [Category("Background")]
        [RuntimeProperty(Name = "PatternStyle")]
        public EnumPatternStyle FillStyle { get; set; }

        [DisplayName("Fill Color")]
        [Category("Background")]
        [RuntimeProperty(Name = "PatternColor")]
        public UInt32 FillColor { get; set; }

        [DisplayName("Text")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.TextElement.Text")]
        public string Text { get; set; }

        [DisplayName("Text Color")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.ForeColor")]
        public UInt32 TextColor { get; set; }

        [DisplayName("Font Name")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.Font.Name")]
        public string FontName { get; set; }

        /// <summary>
        /// Uses an explicit backing field so the constructor's default of 14 applies. No range
        /// check is made, so 0 is accepted.
        /// </summary>
        [DisplayName("Font Size")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.Font.Height")]
        public uint FontSize {
            get {
                return m_FontSize;
            }
            set {
                m_FontSize = value;
            }
        }

        [DisplayName("Font Bold")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.Font.Bold")]
        public bool FontBold { get; set; }

        [DisplayName("Font Italic")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.Font.Italic")]
        public bool FontItalic { get; set; }

        [DisplayName("Font Underline")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.Font.Underline")]
        public bool FontUnderline { get; set; }

        [DisplayName("Alignment")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.Alignment")]
        public EnumAlignment Alignment { get; set; }

        [DisplayName("Word Wrap")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.WordWrap")]
        public bool WordWrap { get; set; }

        [DisplayName("Scroll")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.Scroll")]
        public bool Scroll { get; set; }

        [DisplayName("Blink")]
        [Category("Caption")]
        [RuntimeProperty(Name = "Caption.Blink")]
        public bool Blink { get; set; }

        [DisplayName("Image Name")]
        [Category("Image")]
        [RuntimeProperty(Name = "Image.ImagePath")]
        public string ImageName { get; set; }

        [DisplayName("Image Alignment")]
        [Category("Image")]
        [RuntimeProperty(Name = "Image.Alignment")]
        public EnumAlignment ImageAlignment { get; set; }

        [DisplayName("Image Stretch Mode")]
        [Category("Image")]
        [RuntimeProperty(Name = "Image.StretchMode")]
        public EnumStretchMode ImageStretchMode { get; set; }

        [DisplayName("Image Background Color")]
        [Category("Image")]
        [RuntimeProperty(Name = "Image.BackColor")]
        public UInt32 ImageBackgroundColor { get; set; }

        [DisplayName("Image Foreground Color")]
        [Category("Image")]
        [RuntimeProperty(Name = "Image.ForeColor")]
        public UInt32 ImageForegroundColor { get; set; }
    }

    /// <summary>
    /// Design-time properties of a string entry device. Each setter passes the C# property name,
    /// not the runtime name, to SetValue.
    /// </summary>
    public class MOStringEntry : Entry
    {
        /// <summary>
        /// Defaults: touch indication on, highlight width 2, field width 100, not a password. The
        /// highlight color and keypad type start at zero.
        /// </summary>
        private bool m_TouchIndicationEnabled = true;
        private UInt32 m_TouchHighlightColor;
        private UInt32 m_TouchHighlightWidth = 2;
        
        private UInt32 m_FieldWidth = 100;
        private EnumKeypadType m_StringKeypadType;
        private bool m_isPassword = false;

        public MOStringEntry(UserControl device)
            : base(device)
        {
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "EnableTouchIndication")]
        [RuntimePropertyAttribute(Name = "TouchIndicationEnabled")]
        public bool TouchIndicationEnabled
        {
            get
            {
                return m_TouchIndicationEnabled;
            }
            set
            {
                // SetValue comes from the base class. A false return becomes an Exception carrying
                // the localized SetValueError text.
                if (!SetValue<bool>(ref m_TouchIndicationEnabled, value, "TouchIndicationEnabled"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
		
		[CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "TouchIndicationColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter))]
        [RuntimePropertyAttribute(Name = "TouchHighlightColor")]
        public UInt32 TouchHighlightColor
        {
            get
            {
                return m_TouchHighlightColor;
            }
            set
            {
                // ValidateColor runs before SetValue, so the check happens before anything is
                // written to the field.
                ValidateColor(value);
                if (!SetValue<UInt32>(ref m_TouchHighlightColor, value, "TouchHighlightColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "TouchIndicationWidth")]
        [RuntimePropertyAttribute(Name = "TouchHighlightWidth")]
        public UInt32 TouchHighlightWidth
        {
            get
            {
                return m_TouchHighlightWidth;
            }
            set
            {
                // The width is checked against bounds 1 and 8 before being written. The default of
                // 2 lies within them.
                ValidateWholeNumber<uint>(1, 8, value);
                if (!SetValue<UInt32>(ref m_TouchHighlightWidth, value, "TouchHighlightWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "AlphanumericFieldWidth")]
        [RuntimePropertyAttribute(Name = "FieldWidth")]
        public UInt32 FieldWidth
        {
            get
            {
                return m_FieldWidth;
            }
            set
            {
                // The field width is checked against bounds 1 and 255. The default of 100 lies
                // within them.
                ValidateWholeNumber<uint>(1, 255, value);
                if (!SetValue<UInt32>(ref m_FieldWidth, value, "FieldWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// The grid name is "KeypadType", but the value SetValue receives is "StringKeypadType".
        /// StringKeypadTypeEnumConverter controls how the enum is shown and parsed in the grid.
        /// </summary>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "KeypadType")]
        [System.ComponentModel.TypeConverter(typeof(StringKeypadTypeEnumConverter))]
        [RuntimePropertyAttribute(Name = "KeypadType")]

        public EnumKeypadType StringKeypadType
        {
            get
            {
                return m_StringKeypadType;
            }
            set
            {
                if (!SetValue<EnumKeypadType>(ref m_StringKeypadType, value, "StringKeypadType"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Browsable(true) is only the static starting point. UpdateAttribuetDynamicByVersion
        /// resets this property's browsable flag per platform.
        /// </summary>
        [Browsable(true)]
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "Password")]
        [RuntimePropertyAttribute(Name = "IsPassword")]
        public bool IsPassword
        {
            get
            {
                return m_isPassword;
            }
            set
            {
                if (!SetValue<bool>(ref m_isPassword, value, "IsPassword"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        
        /// <summary>
        /// Returns the localized display name from the resource class, not a type name.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOStringEntry;
        }

        /// <summary>
        /// The browsable flag for IsPassword is platform != 0. For example, platform 0 passes false
        /// and platform 1 passes true. The base call follows so Entry's own per-platform updates
        /// still apply.
        /// </summary>
        public override void UpdateAttribuetDynamicByVersion(int platform)
        {
            UpdateBrowsableAttribute("IsPassword", platform != 0);
            base.UpdateAttribuetDynamicByVersion(platform);
        }


    }

    /// <summary>
    /// Design-time properties of a string display device. It adds fixed-length formatting, a read
    /// tag and a visibility tag, and filters its descriptors so FixedNumChars depends on
    /// FixedLength.
    /// </summary>
    public class MOStringDisplay : TextDisplay
    {
        private bool m_FixedLength;
        /// <summary>
        /// FixedLength starts false, so FixedNumChars (default 16) is initially shown read-only.
        /// </summary>
        private UInt32 m_FixedNumChars = 16;

        /// <summary>
        /// Both tags start as empty strings rather than null.
        /// </summary>
        private string m_ReadTag = String.Empty;
        private string m_VisibilityTag = String.Empty;

        public MOStringDisplay(UserControl device)
            : base(device)
        {
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "FixedLength")]
        [RuntimePropertyAttribute(Name = "FixedLength")]
        public bool FixedLength
        {
            get
            {
                return m_FixedLength;
            }
            set
            {
                if (!SetValue<bool>(ref m_FixedLength, value, "FixedLength"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
                // Runs only after a successful write and only when UpdateRuntime is set. The
                // refresh makes the grid query GetProperties again, so FixedNumChars switches
                // between editable and read-only.
                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshPropertyBrowser();
                }

            }
        }

        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "FixedNumberOfCharacters")]
        [RuntimePropertyAttribute(Name = "FixedNumChars")]
        public UInt32 FixedNumChars
        {
            get
            {
                return m_FixedNumChars; 
            }
            set
            {
                // The character count is checked against bounds 1 and 255 before being stored.
                ValidateWholeNumber<uint>(1, 255, value);
                if (!SetValue<UInt32>(ref m_FixedNumChars, value, "FixedNumChars"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Connections")]
        [DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "ReadTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(TagConverter))]
        [RuntimePropertyAttribute(Name = "ReadTag")]
        public string ReadTag
        {
            get
            {
                return m_ReadTag;
            }
            set
            {
                // The tag name is stored as entered. TagListEditor and TagConverter only shape how
                // the grid edits and shows it.
                if (!SetValue<string>(ref m_ReadTag, value, "ReadTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        /// <summary>
        /// The runtime name "Visible..snk" is used exactly as written and differs from the property
        /// name passed to SetValue.
        /// </summary>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(TagConverter))]
        [RuntimePropertyAttribute(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get
            {
                return m_VisibilityTag;
            }
            set
            {
                if (!SetValue<string>(ref m_VisibilityTag, value, "VisibilityTag"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOStringDisplay;
        }

        /// <summary>
        /// Both GetProperties overloads go through CheckPropertiesDependency. The true argument
        /// makes TypeDescriptor ignore custom type descriptors, so it returns the reflected
        /// properties instead of coming back into this override.
        /// </summary>
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this,attributes, true));
        }

        public override System.ComponentModel.PropertyDescriptorCollection GetProperties()
        {
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, true));
        }

        /// <summary>
        /// Copies every descriptor in its original order and wraps only FixedNumChars. For example,
        /// with m_FixedLength false, FixedNumChars becomes a ReadOnlyPropertyDescriptor and every
        /// other descriptor passes through unchanged. With it true, the original descriptor is
        /// kept.
        /// </summary>
        private System.ComponentModel.PropertyDescriptorCollection CheckPropertiesDependency(System.ComponentModel.PropertyDescriptorCollection properties)
        {
            List<PropertyDescriptor> listproperties = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in properties)
            {
                if (property.Name == "FixedNumChars")
                {
                    if (m_FixedLength)
                    {
                        listproperties.Add(property);
                    }
                    else
                        listproperties.Add(new ReadOnlyPropertyDescriptor(property));
                }
                else
                    listproperties.Add(property);
            }
            // The true argument makes the returned collection itself read-only, so callers cannot
            // add or remove descriptors from it.
            return new System.ComponentModel.PropertyDescriptorCollection(listproperties.ToArray(), true);
        }
    }




}

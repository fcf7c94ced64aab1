using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PVcGlobalDataService.Interfaces;


namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    ///   Selector Meta Data
    /// </summary>
    public class Selector : MetaObject
    {
        #region Fields
        private uint m_BackColor;
        private uint m_ListSelectionBackColor;
        private uint m_ListSelectionForeColor;    
        private EnumPatternStyle m_BackFillStyle;
        private uint m_BackFillColor;
        private Boolean m_BorderIsBackground;
        private uint m_BorderColor;
        private ushort m_BorderWidth;
        private EnumBorderStyle m_BorderStyle;
        /// <summary>
        /// Stored as an empty string for "no key", while the getter shows the localized None text
        /// in its place.
        /// </summary>
        private string m_KeyAssignment;
        /// <summary>
        /// While false, KeyAssignment and TouchEnable are shown read-only by
        /// CheckPropertiesDependency.
        /// </summary>
        private Boolean m_AcceptFocus;
        private Boolean m_TouchEnable;
        private uint m_NumVisibleRows;
        private Boolean m_ListWrapMode;
        private Boolean m_WriteOnEnter;
        /// <summary>
        /// Editable only while m_ListCursorFixed is true; CheckPropertiesDependency shows it
        /// read-only otherwise.
        /// </summary>
        private int m_ListCursorPosition;
        private Boolean m_Cursor;
        private Boolean m_ListCursorFixed;
        /// <summary>
        /// Starts as an empty string rather than null, unlike m_KeyAssignment.
        /// </summary>
        private String m_VisibilityTag = string.Empty;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Selector"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public Selector(UserControl device)
            : base(device)
        {
        }

        
        #endregion Constructors


        #region Properties

        /// <summary>
        /// Gets or sets the color of the background.
        /// </summary>
        /// <value>
        /// The color of the background.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "BackgroundColor"),
        Editor(typeof(ColorEditor), typeof(UITypeEditor)),
        TypeConverterAttribute(typeof(ColorConverter)),
        RuntimeProperty(Name = "BackColor")]
        public uint BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                ValidateColor(value);
                if (!SetValue<uint>(ref m_BackColor, value, "BackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the list selection background.
        /// </summary>
        /// <value>
        /// The color of the list selection background.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "ListSelectionBackgroundColor"),
        Editor(typeof(ColorEditor), typeof(UITypeEditor)),
        TypeConverterAttribute(typeof(ColorConverter)),
        RuntimeProperty(Name = "ListSelectionBackColor")]
        public uint ListSelectionBackColor
        {
            get
            {
                return m_ListSelectionBackColor;
            }
            set
            {
                ValidateColor(value);
                if (!SetValue<uint>(ref m_ListSelectionBackColor, value, "ListSelectionBackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

            }
        }

        /// <summary>
        /// Gets or sets the color of the list selection fore.
        /// </summary>
        /// <value>
        /// The color of the list selection fore.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "ListSelectionTextColor"),
        Editor(typeof(ColorEditor), typeof(UITypeEditor)),
        TypeConverterAttribute(typeof(ColorConverter)),
        RuntimeProperty(Name = "ListSelectionForeColor")]
        public uint ListSelectionForeColor
        {
            get
            {
                return m_ListSelectionForeColor;
            }
            set
            {
                ValidateColor(value);
                if (!SetValue<uint>(ref m_ListSelectionForeColor, value, "ListSelectionForeColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
       
        /// <summary>
        /// Gets or sets the background fill style.
        /// </summary>
        /// <value>
        /// The background fill style.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillStyle"),
        RuntimeProperty(Name = "ShapeVE.PatternStyle")]
        public EnumPatternStyle BackFillStyle
        {
            get
            {
                return m_BackFillStyle;
            }
            set
            {
                if (!SetValue<EnumPatternStyle>(ref m_BackFillStyle, value, "BackFillStyle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the background fill.
        /// </summary>
        /// <value>
        /// The color of the background fill.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillColor"),
        Editor(typeof(ColorEditor), typeof(UITypeEditor)),
        TypeConverterAttribute(typeof(ColorConverter)),
        RuntimeProperty(Name = "ShapeVE.PatternColor")]
        public uint BackFillColor
        {
            get
            {
                return m_BackFillColor;
            }
            set
            {
                ValidateColor(value);
                if (!SetValue<uint>(ref m_BackFillColor, value, "BackFillColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [border is same color as background].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [border is same color as background]; otherwise, <c>false</c>.
        /// </value>
        [TypeConverterAttribute(typeof(BooleanStringConverter)),
        CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "UseBackgroundColorforBorder"),
        RuntimeProperty(Name = "BorderIsBackground")]
        public Boolean BorderIsBackground
        {
            get
            {
                return m_BorderIsBackground;
            }
            set
            {
                if (!SetValue<Boolean>(ref m_BorderIsBackground, value, "BorderIsBackground"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        /// <value>
        /// The color of the border.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "BorderColor"),
        Editor(typeof(ColorEditor), typeof(UITypeEditor)),
        TypeConverterAttribute(typeof(ColorConverter)),
        RuntimeProperty(Name = "BorderColor")]
        public uint BorderColor
        {
            get
            {
                return m_BorderColor;
            }
            set
            {
                ValidateColor(value);
                if (!SetValue<uint>(ref m_BorderColor, value, "BorderColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the border.
        /// </summary>
        /// <value>
        /// The width of the border.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "BorderWidth"),
        RuntimeProperty(Name = "BorderWidth")]
        public ushort BorderWidth
        {
            get
            {
                return m_BorderWidth;
            }
            set
            {
                // Checked as int because the value is a ushort; the range 1..100 also means a
                // border width of zero is rejected.
                ValidateWholeNumber<int>(1, 100, value);

                if (!SetValue<ushort>(ref m_BorderWidth, value, "BorderWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the border style.
        /// </summary>
        /// <value>
        /// The border style.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "BorderStyle"),
        RuntimeProperty(Name = "BorderStyle")]
        public EnumBorderStyle BorderStyle
        {
            get
            {
                return m_BorderStyle;
            }
            set
            {
                if (!SetValue<EnumBorderStyle>(ref m_BorderStyle, value, "BorderStyle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the key assignment.
        /// </summary>
        /// <value>
        /// The key assignment.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "FunctionKey"),
        TypeConverterAttribute(typeof(KeyAssignmentConverter)),
        MergableProperty(false),
        RuntimeProperty(Name = "KeyAssignment")]
        public string KeyAssignment
        {
            get
            {
                // An empty or never set (null) field maps to None.
                if (string.IsNullOrEmpty(m_KeyAssignment))
                    return PVcPanelDeviceLibStrRes.None;
                else
                    return m_KeyAssignment;
            }
            set
            {
                string keyassignment = value;
                // The reverse of the getter's mapping: choosing the localized None entry stores an
                // empty string, so the stored value does not depend on the UI language.
                if (keyassignment == PVcPanelDeviceLibStrRes.None)
                    keyassignment = string.Empty;
                    

                if (!SetValue<string>(ref m_KeyAssignment, keyassignment, "KeyAssignment"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                // Runs after every successful write, even if the key did not change, so the list
                // of function keys stays current when a key is taken or freed.
                m_DevDataSvc.RefreshFunctionKeyList();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [accept focus].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [accept focus]; otherwise, <c>false</c>.
        /// </value>
        [TypeConverterAttribute(typeof(BooleanStringConverter)),
        CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "AcceptFocus"),
        RuntimeProperty(Name = "AcceptFocus")]
        public Boolean AcceptFocus
        {
            get
            {
                return m_AcceptFocus;
            }
            set
            {
                if (!SetValue<Boolean>(ref m_AcceptFocus, value, "AcceptFocus"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                // The browser is refreshed so that KeyAssignment and TouchEnable switch between
                // editable and read-only as soon as focus is turned on or off.
                if (UpdateRuntime)
                    m_DevDataSvc.RefreshPropertyBrowser();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable touch].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable touch]; otherwise, <c>false</c>.
        /// </value>
        [TypeConverterAttribute(typeof(BooleanStringConverter)),
        CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Navigation"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "EnableTouch"),
        RuntimeProperty(Name = "TouchEnable")]
        public Boolean TouchEnable
        {
            get
            {
                return m_TouchEnable;
            }
            set
            {
                if (!SetValue<Boolean>(ref m_TouchEnable, value, "TouchEnable"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        

        /// <summary>
        /// Gets or sets the number visible rows.
        /// </summary>
        /// <value>
        /// The number visible rows.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "List"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "NumberOfVisibleRows"),
        RuntimeProperty(Name = "NumVisibleRows")]
        public uint NumVisibleRows
        {
            get
            {
                return m_NumVisibleRows;
            }
            set
            {
                // The row count is limited to 1..255.
                ValidateWholeNumber<uint>(1,255,value);
                if (!SetValue<uint>(ref m_NumVisibleRows, value, "NumVisibleRows"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [wrap around].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [wrap around]; otherwise, <c>false</c>.
        /// </value>
        [TypeConverterAttribute(typeof(BooleanStringConverter)),
        CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "List"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "WrapAround"),
        RuntimeProperty(Name = "ListWrapMode")]
        public Boolean ListWrapMode
        {
            get
            {
                return m_ListWrapMode;
            }
            set
            {
                if (!SetValue<Boolean>(ref m_ListWrapMode, value, "ListWrapMode"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [write on enter].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [write on enter]; otherwise, <c>false</c>.
        /// </value>
        [TypeConverterAttribute(typeof(BooleanStringConverter)),
        CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "List"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "WriteOnEnter"),
        RuntimeProperty(Name = "WriteOnEnter")]
        public Boolean WriteOnEnter
        {
            get
            {
                return m_WriteOnEnter;
            }
            set
            {
                if (!SetValue<Boolean>(ref m_WriteOnEnter, value, "WriteOnEnter"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the list cursor position.
        /// </summary>
        /// <value>
        /// The list cursor position.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "List"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "FixedCursorPosition"),
        RuntimeProperty(Name = "ListCursorPosition")]
        public int ListCursorPosition
        {
            get
            {
                return m_ListCursorPosition;
            }
            set
            {
                // There is no range check here, and writing it is not tied to ListCursorFixed;
                // only the property grid view is made read-only.
                if (!SetValue<int>(ref m_ListCursorPosition, value, "ListCursorPosition"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show cursor].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show cursor]; otherwise, <c>false</c>.
        /// </value>
        [TypeConverterAttribute(typeof(BooleanStringConverter)),
        CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "List"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "ShowCursor"),
        RuntimeProperty(Name = "Cursor")]
        public Boolean Cursor
        {
            get
            {
                return m_Cursor;
            }
            set
            {
                if (!SetValue<Boolean>(ref m_Cursor, value, "Cursor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [fixed cursor].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [fixed cursor]; otherwise, <c>false</c>.
        /// </value>
        [TypeConverterAttribute(typeof(BooleanStringConverter)),
        CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "List"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "FixedCursor"),
        RuntimeProperty(Name = "ListCursorFixed")]
        public Boolean ListCursorFixed
        {
            get
            {
                return m_ListCursorFixed;
            }
            set
            {
                if (!SetValue<Boolean>(ref m_ListCursorFixed, value, "ListCursorFixed"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                // Refreshing the selected devices' properties re-evaluates
                // CheckPropertiesDependency, so ListCursorPosition is unlocked or locked at once.
                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshSelectedPanelDevicesProperties();
                }
            }
        }

        /// <summary>
        /// Gets or sets the visibility tag.
        /// </summary>
        /// <value>
        /// The visibility tag.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Animation"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag"),
        Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor)),
        TypeConverterAttribute(typeof(TagConverter)),
        RuntimeProperty(Name = "Visible..snk")]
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
        #endregion Properties

        #region Functions

      

        /// <summary>
        /// Gets a collection of PropertyDescriptor objects for the current component using an attribute array as a filter.
        /// </summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute" /> that is used as a filter.</param>
        /// <returns>
        /// A collection of property descriptors.
        /// </returns>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {

            // The type descriptor is called with noCustomTypeDesc set to true, which reads the
            // plain reflected properties and avoids re-entering this override.
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, attributes, true));

        }

        /// <summary>
        /// Gets a collection of PropertyDescriptor objects for the current component using.
        /// </summary>
        /// <returns>
        /// A collection of property descriptors.
        /// </returns>
        public override PropertyDescriptorCollection GetProperties()
        {
            // Same filter as the attribute overload, so every caller sees the same read-only
            // rules.
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, true));
        }

        /// <summary>
        /// Checks the properties dependency.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <returns>PropertyDescriptorCollection</returns>
        private PropertyDescriptorCollection CheckPropertiesDependency(PropertyDescriptorCollection properties)
        {
            // Every property is kept in the result; the ones that are disabled are wrapped as
            // read-only rather than removed, so they still show in the grid.
            List<PropertyDescriptor> filteredProperties = new List<PropertyDescriptor>();

            //Add the properties not disabled
            foreach (PropertyDescriptor propDesc in properties)
            {
                // The property is matched by its name as a string, so renaming ListCursorPosition
                // without changing this literal would leave it editable.
                if (propDesc.Name == "ListCursorPosition" && m_ListCursorFixed == false)
                {
                    filteredProperties.Add(new ReadOnlyPropertyDescriptor(propDesc));
                }
                else if ((propDesc.Name == "KeyAssignment"  ||
                             propDesc.Name == "TouchEnable") &&
                             m_AcceptFocus == false)
                {
                    filteredProperties.Add(new ReadOnlyPropertyDescriptor(propDesc));
                }
                else
                    filteredProperties.Add(propDesc);
            }
            // The collection is created with readOnly set to true, so callers cannot add or remove
            // descriptors from it.
            return new PropertyDescriptorCollection(filteredProperties.ToArray(), true);
        }
        #endregion Functions
    }
}

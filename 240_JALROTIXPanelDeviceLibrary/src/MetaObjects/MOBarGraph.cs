/*
 * Holds the design-time settings of a bar graph panel device: colours, border, the tag it reads,
 * the value range and fill behaviour, and the scale's ticks and line. Every property setter runs
 * its checks, then passes the new value and the property's own name to the base SetValue, and
 * throws a generic resource-text exception when SetValue returns false. Attributes give each
 * property a category, display name, editor, converter and RuntimeProperty name. Both
 * GetProperties overrides go through CheckPropertiesDependency, which shows the five scale-line
 * properties as read-only while ScaleVisible is false. LineWeight and LineStyle check each other
 * so that a dashed line keeps a weight of 1.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Designtime;
using System.Collections.Generic;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    //------------------------------------------
    //
    // MOBarGraph (MetaObjects for BarGraph)
    //
    //------------------------------------------
    public class MOBarGraph : MetaObject
    {
        /// <summary>
        /// Colours are kept as plain uint values; the colour properties below check them with
        /// ValidateColor and show them through ColorEditor and ColorConverter.
        /// </summary>
        private uint m_ForeColor;
        private uint m_BackColor;
        private EnumPatternStyle m_BackFillStyle;
        private uint m_BackFillColor;
        private bool m_BorderIsBackground;
        private uint m_BorderColor;
        private ushort m_BorderWidth;
        private EnumBorderStyle m_BorderStyle;

        /// <summary>
        /// Starts empty rather than null, so a new bar graph reports an empty read tag until one is
        /// chosen.
        /// </summary>
        private string m_ReadTag = string.Empty;

        private double m_MinValue;
        /// <summary>
        /// Together with m_MinValue's default of 0 this gives a starting range of 0 to 100.
        /// </summary>
        private double m_MaxValue = 100;
        private double m_NullValue;
        private EnumOrientation m_FillFrom = EnumOrientation.ORIENTATION_RIGHT;
        private bool m_Segmented;
        private bool m_Bidirectional;
        private bool m_ScaleVisible;
        /// <summary>
        /// The default of 11 lies inside the 2 to 100 range that the MajorTicks setter enforces.
        /// </summary>
        private uint m_MajorTicks = 11;
        private uint m_MinorTicks;
        private uint m_LineColor;
        /// <summary>
        /// These defaults start as weight 1 with a solid style, which meets the rule that a dashed
        /// style needs a weight of 1.
        /// </summary>
        private uint m_LineWeight = 1;
        private EnumLineStyle m_LineStyle = EnumLineStyle.LINE_SOLID;
        private string m_VisibilityTag = string.Empty;

        /// <summary>
        /// Hands the device control to the base class; the fields keep their initial values.
        /// </summary>
        public MOBarGraph(UserControl device) : base(device)
        {
        }

        // Provides a appearance of forecolor
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ForegroundColor")]
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "ForeColor")]
        public uint ForeColor
        {
            // Returns the stored value only; the getter does no conversion or check.
            get
            {
                return m_ForeColor;
            }

            // ValidateColor runs before SetValue, so the value goes through the colour check
            // before it is stored.
            set
            {
                ValidateColor(value);

                // "ForeColor" is the property name given to SetValue; a false result throws with
                // the SetValueError resource text, and every setter in this class uses the same
                // pattern.
                if (!SetValue(ref m_ForeColor, value, "ForeColor"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        // Provides a appearance of backcolor
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundColor")]
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "BackColor")]
        public uint BackColor
        {
            get
            {
                return m_BackColor;
            }

            // Follows the same order as ForeColor: colour check first, then SetValue under the
            // name "BackColor".
            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_BackColor, value, "BackColor"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        // Provides a appearance of backcolor fill style
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillStyle")]
        [RuntimeProperty(Name = "ShapeVE.PatternStyle")]
        public EnumPatternStyle BackFillStyle
        {
            get
            {
                return m_BackFillStyle;
            }

            // No range or colour check here; any value of the pattern enumeration is passed
            // straight to SetValue.
            set
            {
                if (!SetValue(ref m_BackFillStyle, value, "BackFillStyle"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        // Provides a appearance of backcolor fill color
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillColor")]
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "ShapeVE.PatternColor")]
        public uint BackFillColor
        {
            get
            {
                return m_BackFillColor;
            }

            // Like the other colour setters, ValidateColor runs before the stored value changes.
            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_BackFillColor, value, "BackFillColor"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// BooleanStringConverter controls how this flag is shown and parsed in the property grid.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "UseBackgroundColorforBorder")]
        [RuntimeProperty(Name = "BorderIsBackground")]
        public bool BorderIsBackground
        {
            get
            {
                return m_BorderIsBackground;
            }

            // The flag is stored as given; nothing else in this class reads it.
            set
            {
                if (!SetValue(ref m_BorderIsBackground, value, "BorderIsBackground"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        // Provides a appearance of border color
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderColor")]
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "BorderColor")]
        public uint BorderColor
        {
            get
            {
                return m_BorderColor;
            }

            // The border colour has the same colour check as the other colour properties.
            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_BorderColor, value, "BorderColor"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        // Provides a appearance of border width
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderWidth")]
        [RuntimeProperty(Name = "BorderWidth")]
        public ushort BorderWidth
        {
            get
            {
                return m_BorderWidth;
            }

            // ValidateWholeNumber gets the limits 1 and 100 and runs before the ushort is stored.
            set
            {
                ValidateWholeNumber(1, 100, value);

                if (!SetValue(ref m_BorderWidth, value, "BorderWidth"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        // Provides a appearance of border style
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderStyle")]
        [RuntimeProperty(Name = "BorderStyle")]
        public EnumBorderStyle BorderStyle
        {
            get
            {
                return m_BorderStyle;
            }

            // Any value of the border style enumeration is accepted without a check.
            set
            {
                if (!SetValue(ref m_BorderStyle, value, "BorderStyle"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        // Tag for Reading Bar grap MetaObject
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ReadTag")]
        [Editor(typeof(CommonLibrary.Designtime.TagListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Bar.ReadTag..snk")]
        public string ReadTag
        {
            get
            {
                return m_ReadTag;
            }

            // The tag text is not checked here; what a valid tag is comes from TagListEditor and
            // TagConverter at design time.
            set
            {
                if (!SetValue(ref m_ReadTag, value, "ReadTag"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        // Tag for animation
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(CommonLibrary.Designtime.TagListEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get
            {
                return m_VisibilityTag;
            }

            // Stored as given, like ReadTag; its category is Animation, not Connections.
            set
            {
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }


        /// <summary>
        /// MinValue, MaxValue and NullValue are set one at a time, and none of their setters
        /// compares the new value with the other two.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Bar")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MinimumValue")]
        [RuntimeProperty(Name = "Bar.MinValue")]
        public double MinValue
        {
            get
            {
                return m_MinValue;
            }

            // Any double is passed to SetValue as given.
            set
            {
                if (!SetValue(ref m_MinValue, value, "MinValue"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Bar")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MaximumValue")]
        [RuntimeProperty(Name = "Bar.MaxValue")]
        public double MaxValue
        {
            get
            {
                return m_MaxValue;
            }

            // No check against MinValue happens here.
            set
            {
                if (!SetValue(ref m_MaxValue, value, "MaxValue"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Bar")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NullValue")]
        [RuntimeProperty(Name = "Bar.NullValue")]
        public double NullValue
        {
            get
            {
                return m_NullValue;
            }

            // Stored without a range check, like MinValue and MaxValue.
            set
            {
                if (!SetValue(ref m_NullValue, value, "NullValue"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Bar")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FillFromDirection")]
        [RuntimeProperty(Name = "FillFrom")]
        public EnumOrientation FillFrom
        {
            get
            {
                return m_FillFrom;
            }

            // Defaults to ORIENTATION_RIGHT through the field initializer; any enumeration value
            // is accepted.
            set
            {
                if (!SetValue(ref m_FillFrom, value, "FillFrom"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Bar")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Segmented")]
        [RuntimeProperty(Name = "Bar.Segmented")]
        public bool Segmented
        {
            get
            {
                return m_Segmented;
            }

            // Stored without any check, like the other Bar flags.
            set
            {
                if (!SetValue(ref m_Segmented, value, "Segmented"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// The display name links this flag to NullValue, but this class stores it without reading
        /// NullValue.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Bar")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FillAroundNullValue")]
        [RuntimeProperty(Name = "Bar.Bidirectional")]
        public bool Bidirectional
        {
            get
            {
                return m_Bidirectional;
            }

            set
            {
                if (!SetValue(ref m_Bidirectional, value, "Bidirectional"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Scale")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ShowScale")]
        [RuntimeProperty(Name = "ScaleVisible")]
        public bool ScaleVisible
        {
            get
            {
                return m_ScaleVisible;
            }

            // Changing this flag also changes which scale properties CheckPropertiesDependency
            // marks read-only.
            set
            {
                if (!SetValue(ref m_ScaleVisible, value, "ScaleVisible"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
                else
                {
                    // After a successful store, and only when UpdateRuntime is true, the property
                    // browser is refreshed so that it asks for the descriptors again and the
                    // read-only state of the scale properties matches the new flag.
                    if (UpdateRuntime)
                    {
                        m_DevDataSvc.RefreshPropertyBrowser();
                    }
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Scale")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MajorTicks")]
        [RuntimeProperty(Name = "Scale.MajorTicks")]
        public uint MajorTicks
        {
            get
            {
                return m_MajorTicks;
            }

            set
            {
                // Major ticks must be within 2 to 100.
                ValidateWholeNumber(2u, 100u, value);

                if (!SetValue(ref m_MajorTicks, value, "MajorTicks"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Scale")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MinorTicks")]
        [RuntimeProperty(Name = "Scale.MinorTicks")]
        public uint MinorTicks
        {
            get
            {
                return m_MinorTicks;
            }

            set
            {
                // Minor ticks may be 0, unlike major ticks, up to 100.
                ValidateWholeNumber(0u, 100u, value);

                if (!SetValue(ref m_MinorTicks, value, "MinorTicks"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Scale")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LineColor")]
        [Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ColorConverter))]
        [RuntimeProperty(Name = "Scale.ForeColor")]
        public uint LineColor
        {
            // Shown read-only while ScaleVisible is false, though the setter itself does not check
            // that flag.
            get
            {
                return m_LineColor;
            }

            set
            {
                // Colour check runs before the value is stored.
                ValidateColor(value);

                if (!SetValue(ref m_LineColor, value, "LineColor"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Scale")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LineWidth")]
        [RuntimeProperty(Name = "Scale.LineWeight")]
        public uint LineWeight
        {
            get
            {
                return m_LineWeight;
            }

            // The dash rule is tested before the range check. For example, with LINE_DASH set, a
            // value of 3 throws DashedLineWidthMustBeOne, and so does 0. With LINE_SOLID, 3 passes
            // both checks and is stored.
            set
            {
                // Reads the currently stored style, so this check depends on the order in which
                // the two properties are set.
                if (m_LineStyle == EnumLineStyle.LINE_DASH && value != 1)
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.DashedLineWidthMustBeOne);
                }

                // Only a value that passes the dash rule reaches this range check of 1 to 100.
                ValidateWholeNumber(1u, 100u, value);

                if (!SetValue(ref m_LineWeight, value, "LineWeight"))
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Scale")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LineStyle")]
        [RuntimeProperty(Name = "Scale.LineStyle")]
        public EnumLineStyle LineStyle
        {
            get
            {
                return m_LineStyle;
            }

            // This mirrors the LineWeight check. To go from a solid line of weight 4 to a dashed
            // one, set LineWeight to 1 first and then LineStyle to LINE_DASH; setting the style
            // first throws.
            set
            {
                // Other styles skip the weight test, so a move away from LINE_DASH is always
                // allowed past this check.
                if (value == EnumLineStyle.LINE_DASH && m_LineWeight != 1)
                {
                    throw new System.Exception(PVcPanelDeviceLibStrRes.DashedLineWidthMustBeOne);
                }
                else
                {
                    if (!SetValue(ref m_LineStyle, value, "LineStyle"))
                    {
                        throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the localized name from the library's string resources rather than the class
        /// name.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOBarGraph;
        }

        /// <summary>
        /// Passing true skips the custom type descriptor, so TypeDescriptor returns the reflected
        /// properties instead of calling back into this override.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, attributes, true));
        }

        /// <summary>
        /// Same as the attribute-filtered overload, but with no attribute filter.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties()
        {
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, true));
        }

        /// <summary>
        /// Builds a new collection in the same order, with each property either passed through
        /// unchanged or wrapped as read-only. The properties are matched by name strings, so
        /// renaming one of the five scale properties means changing this list too. For example,
        /// with m_ScaleVisible false, MajorTicks comes back wrapped, while ScaleVisible itself and
        /// MinValue pass unchanged.
        /// </summary>
        private PropertyDescriptorCollection CheckPropertiesDependency(PropertyDescriptorCollection properties)
        {
            // A new list is built so that the collection passed in is not changed.
            List<PropertyDescriptor> lstdsc = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor _property in properties)
            {
                // The five properties that depend on ScaleVisible; all other properties skip this
                // branch.
                if (_property.Name == "LineColor" || _property.Name == "LineStyle" || _property.Name == "LineWeight"
                    || _property.Name == "MajorTicks" || _property.Name == "MinorTicks")
                {
                    // Reads the field directly, so the result follows the last value stored
                    // through the ScaleVisible setter.
                    if (m_ScaleVisible)
                    {
                        lstdsc.Add(_property);
                    }
                    else
                    {
                        // The wrapper leaves the property listed but not editable, so its value
                        // stays visible while the scale is hidden.
                        lstdsc.Add(new ReadOnlyPropertyDescriptor(_property));
                    }
                }
                else
                {
                    lstdsc.Add(_property);
                }
            }
            // The true argument makes the returned collection read-only, so callers cannot add or
            // remove descriptors.
            return new PropertyDescriptorCollection(lstdsc.ToArray(), true);
        }

    }

}

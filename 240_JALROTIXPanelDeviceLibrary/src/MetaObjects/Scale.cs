/*
 * Holds the design-time appearance settings of a scale for the device control passed to the base
 * MetaObject. Each setter validates its value, then stores it through SetValue with the property
 * name, and throws a generic exception if SetValue returns false. Attributes give each property a
 * localized category and display name and a runtime name such as "ScaleVE.MajorTicks". LineWeight
 * and LineStyle check each other: a dashed style requires a weight of 1, so moving a wider line to
 * dashed means setting the weight to 1 first, and while dashed the weight stays locked at 1.
 */
using System;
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
    ///   Scale Meta Data
    /// </summary>
    public class Scale : MetaObject
    {
        #region Fields
        /// <summary>
        /// Starts at 0; no color check is applied until the setter is used.
        /// </summary>
        private uint m_LineColor;
        /// <summary>
        /// Default of 1 lets LineStyle switch to LINE_DASH without touching the weight first.
        /// </summary>
        private uint m_LineWeight = 1;
        private EnumLineStyle m_LineStyle = EnumLineStyle.LINE_SOLID;
        /// <summary>
        /// Default of 11 lies inside the 2 to 100 bounds the setter checks.
        /// </summary>
        private uint m_MajorTicks = 11;
        /// <summary>
        /// Default of 0 equals the setter's lower bound.
        /// </summary>
        private uint m_MinorTicks;
        private Boolean m_TicksOnly;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Scale"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public Scale(UserControl device)
            : base(device)
        {
        }


        #endregion Constructors


        #region Properties

        /// <summary>
        /// Gets or sets the line color.
        /// </summary>
        /// <value>
        /// The line color.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "LineColor"),
        Editor(typeof(ColorEditor), typeof(UITypeEditor)),
        TypeConverterAttribute(typeof(ColorConverter)),
        RuntimeProperty(Name = "ScaleVE.ForeColor")]
        public uint LineColor
        {
            get
            {
                return m_LineColor;
            }
            set
            {
                // Validation runs before SetValue, so if ValidateColor throws, the stored color is
                // left unchanged.
                ValidateColor(value);

                // SetValue gets the field by reference plus the property name; a false result is
                // turned into an Exception carrying the SetValueError text.
                if (!SetValue<uint>(ref m_LineColor, value, "LineColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the line.
        /// </summary>
        /// <value>
        /// The width of the line.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "LineWidth"),
        RuntimeProperty(Name = "ScaleVE.LineWeight")]
        public uint LineWeight
        {
            get
            {
                return m_LineWeight;
            }
            // The dash rule is tested before the range check, so with a dashed style, setting 2
            // fails with the dashed-width message, not a range message.
            set
            {
                //Dashed width must be one
                if (m_LineStyle == EnumLineStyle.LINE_DASH && value != 1)
                    throw new Exception(PVcPanelDeviceLibStrRes.DashedLineWidthMustBeOne);

                // Bounds 1 and 100 are passed as uint, matching the property type.
                ValidateWholeNumber<uint>(1, 100, value);

                // Reached only after both checks pass, so the field never holds a weight other
                // than 1 while the style is dashed.
                if (!SetValue<uint>(ref m_LineWeight, value, "LineWeight"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the line style.
        /// </summary>
        /// <value>
        /// The line style.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "LineStyle"),
        RuntimeProperty(Name = "ScaleVE.LineStyle")]
        public EnumLineStyle LineStyle
        {
            get
            {
                return m_LineStyle;
            }
            // The incoming style is compared with the current weight: with weight 3, setting
            // LINE_DASH throws, while leaving dashed for any other style is never checked.
            set
            {
                //Dashed width must be one
                if (value == EnumLineStyle.LINE_DASH && m_LineWeight != 1)
                    throw new Exception(PVcPanelDeviceLibStrRes.DashedLineWidthMustBeOne);

                // The style is stored only after the weight check, keeping the dashed-width rule
                // true from either setter.
                if (!SetValue<EnumLineStyle>(ref m_LineStyle, value, "LineStyle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the major ticks.
        /// </summary>
        /// <value>
        /// The major ticks.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "MajorTicks"),
        RuntimeProperty(Name = "ScaleVE.MajorTicks")]
        public uint MajorTicks
        {
            get
            {
                return m_MajorTicks;
            }
            set
            {
                // The lower bound of 2 differs from MinorTicks, which allows 0.
                ValidateWholeNumber<uint>(2, 100, value);

                if (!SetValue<uint>(ref m_MajorTicks, value, "MajorTicks"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets the minor ticks.
        /// </summary>
        /// <value>
        /// The minor ticks.
        /// </value>
        [CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "MinorTicks"),
        RuntimeProperty(Name = "ScaleVE.MinorTicks")]
        public uint MinorTicks
        {
            get
            {
                return m_MinorTicks;
            }
            set
            {
                // Zero is permitted here, matching the field default.
                ValidateWholeNumber<uint>(0, 100, value);

                if (!SetValue<uint>(ref m_MinorTicks, value, "MinorTicks"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ticks only].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ticks only]; otherwise, <c>false</c>.
        /// </value>
        [TypeConverterAttribute(typeof(BooleanStringConverter)),
        CategoryExAttribute(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
        DisplayNameExAttribute(typeof(PVcPanelDeviceLibStrRes), "TicksOnly"),
        RuntimeProperty(Name = "ScaleVE.TicksOnly")]
        public Boolean TicksOnly
        {
            get
            {
                return m_TicksOnly;
            }
            set
            {
                // No range or consistency check applies to this flag; only a failed SetValue
                // throws.
                if (!SetValue<Boolean>(ref m_TicksOnly, value, "TicksOnly"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        #endregion Properties
    }
}

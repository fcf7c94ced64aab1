/*
 * Holds the editable appearance settings of a box-shaped panel device: background colour and fill
 * pattern, border colour, width and style, shape and corner radius. Each property keeps its value
 * in a private field and writes it only through the base SetValue, passing its own name. A false
 * result from SetValue becomes an exception carrying the localized set-value error. Colour and
 * numeric setters call the base validation before SetValue.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// Box adds nothing beyond these properties, and the device control goes straight to the base
    /// constructor. The constructor assigns no fields, so each field keeps its type default until
    /// its setter runs: 0, false, or the enum's zero value.
    /// </summary>
    public class Box : MetaObject
    {
        #region Constructors
        public Box(UserControl device)
            : base(device)
        {

        }
        #endregion

        #region Interface Properties

        /// <summary>
        /// The attributes put the property in the localized Appearance category, attach a colour
        /// converter and a colour editor, and link it to the runtime name BackColor. The colour is
        /// a 32-bit uint, not a Color.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.BackgroundColor))]
        [TypeConverter(typeof(ColorConverter))]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [RuntimePropertyAttribute(Name = "BackColor")]
        public virtual uint BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                // ValidateColor is called before SetValue, so the check sees the new value while
                // m_BackColor still holds the old one.
                ValidateColor(value);

                // SetValue takes the field by reference together with the property name. Only its
                // false result is handled here, by throwing, so the caller sees a failed write as
                // an exception.
                if (!SetValue(ref m_BackColor, value, "BackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// The runtime name is ShapeVE.PatternStyle, while SetValue is given BackFillStyle. The two
        /// strings are separate, and the enum value is stored without a range check.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.BackgroundFillStyle))]
        [RuntimePropertyAttribute(Name = "ShapeVE.PatternStyle")]
        public EnumPatternStyle BackFillStyle
        {
            get { return m_BackFillStyle; }
            set
            {
                if (!SetValue(ref m_BackFillStyle, value, "BackFillStyle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Like BackFillStyle, this is linked to a ShapeVE sub-name at runtime. Unlike the fill
        /// style, the colour is validated before it is stored.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.BackgroundFillColor))]
        [TypeConverter(typeof(ColorConverter))]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [RuntimePropertyAttribute(Name = "ShapeVE.PatternColor")]
        public uint BackFillColor
        {
            get
            {
                return m_BackFillColor;
            }
            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_BackFillColor, value, "BackFillColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.UseBackgroundColorforBorder))]
        [TypeConverter(typeof(BooleanStringConverter))]
        [RuntimePropertyAttribute(Name = "BorderIsBackground")]
        public bool BorderIsBackground
        {
            get { return m_BorderIsBackground; }
            set
            {
                // Any bool is acceptable, so no validation comes before SetValue.
                if (!SetValue(ref m_BorderIsBackground, value, "BorderIsBackground"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.BorderColor))]
        [TypeConverter(typeof(ColorConverter))]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [RuntimePropertyAttribute(Name = "BorderColor")]
        public uint BorderColor
        {
            get
            {
                return m_BorderColor;
            }
            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_BorderColor, value, "BorderColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.BorderWidth))]
        [RuntimePropertyAttribute(Name = "BorderWidth")]
        public ushort BorderWidth
        {
            get { return m_BorderWidth; }
            set
            {
                // The range given to ValidateWholeNumber is 1 to 100, so a width of 0 falls
                // outside it. The ushort type keeps negative values from arriving at all.
                ValidateWholeNumber(1, 100, value);

                if (!SetValue(ref m_BorderWidth, value, "BorderWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.BorderStyle))]
        [RuntimePropertyAttribute(Name = "BorderStyle")]
        public EnumBorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set
            {
                // BorderStyle and Shape accept any enum value; no check runs before SetValue.
                if (!SetValue(ref m_BorderStyle, value, "BorderStyle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Shape))]
        [RuntimePropertyAttribute(Name = "Shape")]
        public EnumShape Shape
        {
            get { return m_Shape; }
            set
            {
                if (!SetValue(ref m_Shape, value, "Shape"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.CornerRadius))]
        [RuntimePropertyAttribute(Name = "CornerRadius")]
        public short CornerRadius
        {
            get { return m_CornerRadius; }
            set
            {
                // CornerRadius is a signed short, but the range given is 0 to 9999, so negative
                // radii fall outside it. 9999 sits well below the short maximum of 32767.
                ValidateWholeNumber(0, 9999, value);

                if (!SetValue(ref m_CornerRadius, value, "CornerRadius"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        #endregion Interface Properties

        #region Data Members
        /// <summary>
        /// Backing fields; each one is written only through SetValue inside its own property
        /// setter.
        /// </summary>
        private uint m_BackColor;
        private EnumPatternStyle m_BackFillStyle;
        private uint m_BackFillColor;
        private bool m_BorderIsBackground;
        private uint m_BorderColor;
        private ushort m_BorderWidth;
        private EnumBorderStyle m_BorderStyle;
        private EnumShape m_Shape;
        private short m_CornerRadius;
        #endregion
    }
}

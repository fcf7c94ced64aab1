/*
 * Holds the design-time line settings shared by line-based meta-objects: color, weight and style.
 * Each setter runs its own checks and then stores the value through the inherited SetValue, and a
 * false result from SetValue becomes an Exception carrying a resource message. Weight and style
 * guard each other: a dashed line must have weight 1. The order of assignment therefore matters.
 * To make a heavy line dashed, set LineWeight to 1 before LineStyle. To make a dashed line
 * heavier, change LineStyle away from dash first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;

using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// META-OBJECT: Line base meta-object. 
    /// </summary>
    public class Line : MetaObject
    {
        /// <summary>
        /// These have no initializer, so color and weight start at 0 while style starts as solid;
        /// the dash check in LineStyle sees that 0.
        /// </summary>
        private uint m_LineColor;
        private uint m_LineWeight;
        private EnumLineStyle m_LineStyle = EnumLineStyle.LINE_SOLID;

        /// <summary>
        /// Creates an instance of the meta-object.
        /// </summary>
        /// <param name="device">The panel device with which the meta-object is associated.</param>
        public Line(UserControl device)
            : base(device)
        {
        }

        #region Properties

        /// <summary>
        /// The RuntimeProperty name ties this value to the runtime shape's ForeColor; the Editor
        /// and TypeConverter attributes drive the property grid.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LineColor"),
         Editor(typeof(ColorEditor), typeof(System.Drawing.Design.UITypeEditor)),
         TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter)),
         RuntimeProperty(Name = "ShapeVE.ForeColor")]
        public uint LineColor
        {
            get
            {
                return m_LineColor;
            }
            set
            {
                // The color check runs before SetValue, so a value that fails it is never stored.
                ValidateColor(value);
                // SetValue gets the field by ref along with the property name; the setter throws
                // unless it returns true.
                if (!SetValue(ref m_LineColor, value, "LineColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LineWidth"),
         RuntimeProperty(Name = "ShapeVE.LineWeight")]
        public uint LineWeight
        {
            get
            {
                return m_LineWeight;
            }
            set
            {
                // The dash rule is checked before the range check, so with a dashed style even 0
                // or 5 gets the dashed-width message. Only 1 passes on to the range check.
                if (m_LineStyle == EnumLineStyle.LINE_DASH && value != 1)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.DashedLineWidthMustBeOne);
                }
                // The bounds are 1 and 100 inclusive; for example 100 passes the check and 101
                // does not.
                ValidateWholeNumber(1u, 100u, value);
                if (!SetValue(ref m_LineWeight, value, "LineWeight"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance"),
         DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "LineStyle"),
         RuntimeProperty(Name = "ShapeVE.LineStyle")]
        public EnumLineStyle LineStyle
        {
            get
            {
                return m_LineStyle;
            }
            set
            {
                // This mirrors the LineWeight rule. Because the weight starts at 0, it must be set
                // to 1 before LINE_DASH can be chosen.
                if (value == EnumLineStyle.LINE_DASH && m_LineWeight != 1)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.DashedLineWidthMustBeOne);
                }
                // Switching away from dash has no weight check, so any stored weight is kept as it
                // is.
                if (!SetValue(ref m_LineStyle, value, "LineStyle"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        #endregion
    }
}

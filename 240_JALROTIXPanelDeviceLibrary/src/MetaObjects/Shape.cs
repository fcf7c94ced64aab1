/*
 * Design-time base for filled figures. It extends Line with a background colour, a fill pattern
 * style and a pattern colour, each shown in the Appearance category and linked by its
 * RuntimeProperty attribute to a ShapeVE property. Colours are 32-bit unsigned values edited with
 * the common colour editor and converter. Every setter stores its value through SetValue and
 * throws when that call returns false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Designtime;
using System.Drawing.Design;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class Shape : Line
    {
        #region Local Variables

        /// <summary>
        /// Both colours start at zero, and the fill style starts at the enum's zero value, until a
        /// value is assigned.
        /// </summary>
        private UInt32 m_BackColor;
        private EnumPatternStyle m_BackFillStyle;
        private UInt32 m_BackFillColor;
        
        #endregion

        #region Constructor

        public Shape(UserControl device)
            : base(device)
        {

        }


        #endregion

        #region Properties

        #region Appearance

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundColor")]
        [Editor(typeof(PVcCommonLibrary.Designtime.ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PVcCommonLibrary.Designtime.TypeConverters.ColorConverter))]
        [RuntimeProperty(Name = "ShapeVE.BackColor")]       
        public UInt32 BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                // Checked before storing, so if ValidateColor throws, the field keeps its old
                // value.
                ValidateColor(value);

                if (SetValue(ref m_BackColor, value, "BackColor") == false)
                {
                    throw new Exception((System.String)PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// No custom editor or converter is attached, so the grid uses the default enum drop-down.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillStyle")]
        [RuntimeProperty(Name = "ShapeVE.PatternStyle")]
         public EnumPatternStyle BackFillStyle
        {
            get
            {
                return m_BackFillStyle;
            }
            set
            {
                if (SetValue(ref m_BackFillStyle, value, "BackFillStyle") == false)
                {
                    throw new Exception((System.String)PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BackgroundFillColor")]
        [Editor(typeof(PVcCommonLibrary.Designtime.ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PVcCommonLibrary.Designtime.TypeConverters.ColorConverter))]
        [RuntimeProperty(Name = "ShapeVE.PatternColor")]                
        public UInt32 BackFillColor
        {
            get
            {
                return m_BackFillColor;
            }
            set
            {
                // Same order as BackColor: validate first, then store.
                ValidateColor(value);

                if (SetValue(ref m_BackFillColor, value, "BackFillColor") == false)
                {
                    throw new Exception((System.String)PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        #endregion

        #endregion
    }
}

/*
 * Holds the design-time settings of an alarm banner on a screen: boolean appearance flags, border
 * colour, width and style, position and size, and screen number, each labelled in the property
 * grid through localized category and display-name resource keys. Every setter except AccessRights
 * runs any range or geometry check first, then stores the value through the inherited SetValue
 * under the same name its RuntimeProperty attribute declares. A false result from SetValue becomes
 * an Exception carrying the SetValueError text. The four position setters pass the other three
 * stored coordinates along with the new one, so the whole rectangle is checked as it would stand
 * after the change.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using PVMC = JALROTIX.CommonLibrary.Designtime.ComponentModel;
using PVCOMMON = JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PanelDeviceLibrary.Properties;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// The constructor only hands the screen control to ScreenMetaObject, so every starting value
    /// comes from the field initializers in this class.
    /// </summary>
    public class AlarmBannerMetaObject : ScreenMetaObject
    {
        ///////////////////////////////////////////////////////////////////////
        // Constructor
        ///////////////////////////////////////////////////////////////////////
        public AlarmBannerMetaObject(UserControl screen)
            : base(screen)
        {

        }


        ///////////////////////////////////////////////////////////////////////
        // Specific alarm banner properties
        ///////////////////////////////////////////////////////////////////////
        bool m_DisplayPhantom;
        /// <summary>
        /// The string given to SetValue matches the RuntimeProperty name, here "DisplayPhantom";
        /// every property in this class that calls SetValue follows the same pairing.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayPhantom")]
        [RuntimeProperty(Name = "DisplayPhantom")]
        public bool DisplayPhantom
        {
            get
            {
                return m_DisplayPhantom;
            }
            set
            {
                // SetValue takes the backing field by reference; the empty true branch is the
                // success path, and only a false result has an effect, the exception below.
                if (SetValue(ref m_DisplayPhantom, value, "DisplayPhantom") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Starts false, as do m_DisplayPhantom and m_ActivateBackground; among the boolean fields
        /// only m_BorderIsBackground starts true.
        /// </summary>
        bool m_UseAlarmColors;
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "UseAlarmColors")]
        [RuntimeProperty(Name = "UseAlarmColors")]
        public bool UseAlarmColors
        {
            get
            {
                return m_UseAlarmColors;
            }
            set
            {
                if (SetValue(ref m_UseAlarmColors, value, "UseAlarmColors") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        bool m_ActivateBackground;
        /// <summary>
        /// The runtime and SetValue name is ActivateBackground, while the grid label comes from the
        /// EnableNonCoveredObjectsOnBannerDisplay key, so the label text and the property name
        /// differ.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EnableNonCoveredObjectsOnBannerDisplay")]
        [RuntimeProperty(Name = "ActivateBackground")]
        public bool ActivateBackground
        {
            get
            {
                return m_ActivateBackground;
            }
            set
            {
                if (SetValue(ref m_ActivateBackground, value, "ActivateBackground") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Starts true; no code in this class links it to BorderColor, which is stored and checked
        /// on its own whatever this flag holds.
        /// </summary>
        bool m_BorderIsBackground = true;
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
            set
            {
                if (SetValue(ref m_BorderIsBackground, value, "BorderIsBackground") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// The colour is kept as a uint, edited with the standard ColorEditor and converted for the
        /// grid by the PVCOMMON ColorConverter rather than the System.Drawing one.
        /// </summary>
        uint m_BorderColor;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderColor")]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PVCOMMON.TypeConverters.ColorConverter))]
        [RuntimeProperty(Name = "BorderColor")]
        public uint BorderColor
        {
            get
            {
                return m_BorderColor;
            }
            set
            {
                // If ValidateColor throws, SetValue is never reached and m_BorderColor keeps its
                // previous value.
                ValidateColor(value);
                if (SetValue(ref m_BorderColor, value, "BorderColor") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        ushort m_BorderWidth;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderWidth")]
        [RuntimeProperty(Name = "BorderWidth")]
        public ushort BorderWidth
        {
            get
            {
                return m_BorderWidth;
            }
            set
            {
                // The ushort widens implicitly to int to fit ValidateWholeNumber<int>, with bounds
                // 1 and 100 passed.
                ValidateWholeNumber<int>(1, 100, value);
                if (SetValue(ref m_BorderWidth, value, "BorderWidth") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        EnumBorderStyle m_BorderStyle;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "BorderStyle")]
        [RuntimeProperty(Name = "BorderStyle")]
        public EnumBorderStyle BorderStyle
        {
            get
            {
                return m_BorderStyle;
            }
            set
            {
                // No range check precedes this call, so any EnumBorderStyle value, including an
                // integer cast to the enum that names no member, goes straight to SetValue.
                if (SetValue(ref m_BorderStyle, value, "BorderStyle") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // The Absolute position properties
        ///////////////////////////////////////////////////////////////////////
        int m_AbsX;
        /// <summary>
        /// With m_AbsX at 0 these give a starting rectangle at (0, 4) sized 480 by 50, and these
        /// are the values the first position check sees.
        /// </summary>
        int m_AbsY = 4;
        int m_AbsWidth = 480;
        int m_AbsHeight = 50;

        /// <summary>
        /// The base position members are overridden here and marked Browsable(true), so they appear
        /// as Left, Top, Width and Height under the Common category.
        /// </summary>
        [Browsable(true)]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Left")]
        [RuntimeProperty(Name = "AbsX")]
        public override int AbsX
        {
            get
            {
                return m_AbsX;
            }
            set
            {
                // The new left edge is checked with the stored top, width and height; with the
                // starting values, setting AbsX to 10 checks (10, 4, 480, 50).
                ValidatePositionAndSize(value, m_AbsY, m_AbsWidth, m_AbsHeight);
                if (SetValue(ref m_AbsX, value, "AbsX") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [Browsable(true)]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Top")]
        [RuntimeProperty(Name = "AbsY")]
        public override int AbsY
        {
            get
            {
                return m_AbsY;
            }
            set
            {
                // Each setter substitutes only its own coordinate, so changing two coordinates
                // makes two separate checks, the first made against the old value of the other.
                ValidatePositionAndSize(m_AbsX, value, m_AbsWidth, m_AbsHeight);
                if (SetValue(ref m_AbsY, value, "AbsY") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [Browsable(true)]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Width")]
        [RuntimeProperty(Name = "AbsWidth")]
        public override int AbsWidth
        {
            get
            {
                return m_AbsWidth;
            }
            set
            {
                // The new width goes in the third slot; with the starting values, setting AbsWidth
                // to 300 checks (0, 4, 300, 50).
                ValidatePositionAndSize(m_AbsX, m_AbsY, value, m_AbsHeight);
                if (SetValue(ref m_AbsWidth, value, "AbsWidth") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [Browsable(true)]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Height")]
        [RuntimeProperty(Name = "AbsHeight")]
        public override int AbsHeight
        {
            get
            {
                return m_AbsHeight;
            }
            set
            {
                // The new height goes in the last slot; with the starting values, setting
                // AbsHeight to 80 checks (0, 4, 480, 80).
                ValidatePositionAndSize(m_AbsX, m_AbsY, m_AbsWidth, value);
                if (SetValue(ref m_AbsHeight, value, "AbsHeight") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }



        ///////////////////////////////////////////////////////////////////////
        // The Screen properties
        ///////////////////////////////////////////////////////////////////////
        int m_ScreenNum;

        /// <summary>
        /// Browsable(false) keeps the screen number out of the property grid, yet it is still
        /// declared as a runtime property and stored through SetValue.
        /// </summary>
        [Browsable(false)]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Screen")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ScreenNumber")]
        [RuntimeProperty(Name = "ScreenNum")]
        public override int ScreenNum
        {
            get
            {
                return m_ScreenNum;
            }
            set
            {
                // The bounds passed are 1 and 99, and m_ScreenNum is written only once SetValue is
                // reached.
                ValidateWholeNumber<int>(1, 99, value);
                if (SetValue(ref m_ScreenNum, value, "ScreenNum") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// An auto-property: unlike every other setter in this class it runs no check and does not
        /// go through SetValue, so assigning it never raises SetValueError.
        /// </summary>
        [Browsable(false)]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Screen")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AccessRights")]
        [RuntimeProperty(Name = "AccessRights")]
        public override string AccessRights
        {
            get;
            set;
        }

    }
}

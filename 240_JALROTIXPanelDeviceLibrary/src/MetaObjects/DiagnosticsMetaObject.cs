/*
 * Holds the design-time settings of a diagnostics display on a screen: which alert levels it
 * shows, border options, position and size, and screen number, each labelled in the property grid
 * through localized resource keys. Every setter except AccessRights runs any check first, then
 * stores through the inherited SetValue under the name its RuntimeProperty attribute declares,
 * throwing an Exception with the SetValueError text when SetValue returns false. The position
 * setters check the full rectangle with only the new coordinate substituted.
 * SetDisplayErrorAlertBrowseState rewrites, through reflection, whether DisplayError is listed in
 * the grid at all.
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
    /// Its border, position and screen members repeat those of AlarmBannerMetaObject with the same
    /// starting values and bounds; neither class takes them from the other, so a change made in one
    /// does not reach the other.
    /// </summary>
    public class DiagnosticsMetaObject : ScreenMetaObject
    {
        ///////////////////////////////////////////////////////////////////////
        // The Appearance properties
        ///////////////////////////////////////////////////////////////////////
        bool m_DisplayPhantom;
        /// <summary>
        /// Error and warning alerts start enabled and information alerts start disabled;
        /// DisplayPhantom starts false and the border-follows-background flag starts true.
        /// </summary>
        bool m_DisplayError = true;
        bool m_DisplayWarning = true;
        bool m_DisplayInformation;        
        bool m_BorderIsBackground = true;

        // Constructor
        public DiagnosticsMetaObject(UserControl screen)
            : base(screen)
        {

        }

        /// <summary>
        /// As in every SetValue call in this class, the name string passed matches the
        /// RuntimeProperty name, here "DisplayPhantom".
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
        /// This explicit Browsable(true) supplies the attribute that
        /// SetDisplayErrorAlertBrowseState rewrites; the grid label comes from the
        /// DisplayErrorAlert key while the runtime name stays DisplayError.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayErrorAlert")]
        [RuntimeProperty(Name = "DisplayError")]
        [Browsable(true)]
        public bool DisplayError
        {
            get
            {
                return m_DisplayError;
            }
            set
            {
                // The empty branch is the success path; a false result from SetValue is turned
                // into the exception below.
                if (SetValue(ref m_DisplayError, value, "DisplayError") == true)
                {

                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// No code here makes the three alert flags depend on one another, so all three may be
        /// false or true at once.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayWarningAlert")]
        [RuntimeProperty(Name = "DisplayWarning")]
        public bool DisplayWarning
        {
            get
            {
                return m_DisplayWarning;
            }
            set
            {
                if (SetValue(ref m_DisplayWarning, value, "DisplayWarning") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Only DisplayError is looked up by SetDisplayErrorAlertBrowseState, so this property's
        /// visibility in the grid is never changed by it.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DisplayInformationAlert")]
        [RuntimeProperty(Name = "DisplayInformation")]
        public bool DisplayInformation
        {
            get
            {
                return m_DisplayInformation;
            }
            set
            {
                if (SetValue(ref m_DisplayInformation, value, "DisplayInformation") == true)
                {
                }
                else
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }


        /// <summary>
        /// Starts true through m_BorderIsBackground; BorderColor is stored and checked
        /// independently of this flag.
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

        uint m_BorderColor;
        /// <summary>
        /// The colour is a uint, edited with the standard ColorEditor and converted for the grid by
        /// the PVCOMMON ColorConverter rather than the System.Drawing one.
        /// </summary>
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
                // If ValidateColor throws, SetValue is not reached and m_BorderColor keeps its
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
                // The ushort widens implicitly to int for ValidateWholeNumber<int>, with bounds 1
                // and 100 passed.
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
                // No check precedes this call, so any EnumBorderStyle value, including an integer
                // cast to the enum that names no member, is handed to SetValue.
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
        /// With m_AbsX at 0 the starting rectangle is at (0, 4) and measures 480 by 50, the values
        /// the first position check sees.
        /// </summary>
        int m_AbsY = 4;
        int m_AbsWidth = 480;
        int m_AbsHeight = 50;

        /// <summary>
        /// The base position members are overridden and marked Browsable(true), so they appear as
        /// Left, Top, Width and Height under Common.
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
                // The new left edge is checked with the stored top, width and height; from the
                // starting values, AbsX = 20 checks (20, 4, 480, 50).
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
                // Only the top is substituted, so setting two coordinates in turn checks the first
                // change against the other's old value.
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
                // The new width takes the third slot; from the starting values, AbsWidth = 240
                // checks (0, 4, 240, 50).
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
                // The new height takes the last slot; from the starting values, AbsHeight = 100
                // checks (0, 4, 480, 100).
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
        /// Browsable(false) hides the screen number from the grid, though it stays a runtime
        /// property stored through SetValue.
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
                // The bounds passed are 1 and 99; m_ScreenNum is written only after this call
                // returns.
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
        /// An auto-property with no check and no SetValue call, so assigning it never raises
        /// SetValueError.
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


        //This function will allow the designer to toggle the browsable state of the DisplayError property.
        public void SetDisplayErrorAlertBrowseState(bool isEnable)
        {
            // The whole lookup sits in the try block: a missing property, attribute or field shows
            // up as an exception here, which the catch absorbs instead of passing it on to the
            // caller.
            try
            {
                // Properties are read from the type, not from this instance, so the attribute
                // changed below is one held for the type rather than anything stored in this
                // object.
                PropertyDescriptor property = TypeDescriptor.GetProperties(this.GetType())["DisplayError"];
                // The indexer returns the descriptor's attribute of that type, and the cast relies
                // on the [Browsable(true)] placed on DisplayError.
                BrowsableAttribute exAttributes = (BrowsableAttribute)property.Attributes[typeof(BrowsableAttribute)];
                // BrowsableAttribute exposes Browsable as read-only, so its private instance field
                // named browsable is found by reflection and written directly.
                System.Reflection.FieldInfo fld = exAttributes.GetType().GetField(("browsable"), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                // From here on, that attribute object reports isEnable as its Browsable value.
                fld.SetValue(exAttributes, isEnable);
            }
            catch (Exception ex)
            {
                // A failure is only written to trace output under the
                // SetDisplayErrorAlertBrowseField prefix, and the method returns normally.
                System.Diagnostics.Trace.WriteLine(("SetDisplayErrorAlertBrowseField" + ex.Message));
            }
        }
    }
}

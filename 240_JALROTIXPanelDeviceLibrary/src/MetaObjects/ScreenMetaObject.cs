/*
 * Describes one screen of a panel device: its number and name, access rights, grid spacing, focus
 * cursor, background colour, absolute geometry, and twelve function-key flags. Validated
 * properties follow one pattern: a range or colour check, then the base SetValue with the property
 * name, throwing the localized set-value error when SetValue returns false. Grid spacing is
 * checked against the screen size only when the base device data service is present. The
 * function-key flags live in a fixed bool array, which UnAssignedKeyList turns into text such as
 * F1,F3 and parses back.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    #region Class ScreenMetaObject

    /// <summary>
    /// GetComponentName is overridden to return the localized Screen label, and DisplayName joins
    /// the screen number and name for callers.
    /// </summary>
    public class ScreenMetaObject : MetaObject
    {
        #region Constructors
        public ScreenMetaObject(UserControl screen)
            : base(screen)
        {
            // Defaults go through the property setters rather than the fields, so
            // ValidateWholeNumber, ValidateColor and SetValue all run during construction.
            // ScreenNum 1 and FocusCursorThick 4 lie inside their setter ranges.
            Id = 0;
            Name = string.Empty;
            ScreenNum = 1;
            AbsHeight = 0;
            AbsWidth = 0;
            AccessRights = string.Empty;
            // The grid setters check against the screen size only when m_DevDataSvc is non-null.
            // This 10-by-10 default is therefore range-checked only if the base constructor has
            // already provided the service; otherwise it is stored as is.
            GridCellWidth = 10;
            GridCellHeight = 10;
            FocusCursorColor = 0xA8B0B0;
            FocusCursorThick = 4;
            BackColor = 0xF8F8F8;

            //function key list
            m_FuncKeyList = new bool[NUM_OF_FUNC_KEY];
            // The array is created after the setters above have run. Every slot is set to false,
            // so a new screen has no function key flagged.
            for (int i = 0; i < NUM_OF_FUNC_KEY; i++)
            {
                m_FuncKeyList[i] = false;
            }
        }
        #endregion

        #region Public Properties

        //Name property is defined in Base class(MetaObject)
        
        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                // For example, ScreenNum 3 and Name Main give "3 - Main". An empty Name leaves "3
                // - ".
                string name = ScreenNum + " - " + Name;
                return name;
            }
        }

        #endregion

        #region Public Methods

        #endregion Public Methods

        #region Interface Properties

        /// <summary>
        /// Absolute Height
        /// </summary>
        [RuntimePropertyAttribute(Name = "AbsHeight")]
        [Browsable(false)]
        public virtual int AbsHeight { get; set; }

        /// <summary>
        /// Absolute Width
        /// </summary>
        [RuntimePropertyAttribute(Name = "AbsWidth")]
        [Browsable(false)]
        public virtual int AbsWidth { get; set; }

        /// <summary>
        /// Absolute X
        /// </summary>
        [Browsable(false)]
        public virtual int AbsX { get; set; }

        /// <summary>
        /// Absolute Y
        /// </summary>
        [Browsable(false)]
        public virtual int AbsY { get; set; }

        /// <summary>
        /// Animation Absolute Width
        /// </summary>
        [RuntimePropertyAttribute(Name = "AbsWidth..snk")]
        [Browsable(false)]
        public string AnimationAbsWidth { get; set; }

        /// <summary>
        /// Animation Absolute Height
        /// </summary>
        [RuntimePropertyAttribute(Name = "AbsHeight..snk")]
        [Browsable(false)]
        public string AnimationAbsHeight { get; set; }

        /// <summary>
        /// Animation Absolute X
        /// </summary>
        [RuntimePropertyAttribute(Name = "AbsX..snk")]
        [Browsable(false)]
        public string AnimationAbsX { get; set; }

        /// <summary>
        /// Animation Absolute Y
        /// </summary>
        [RuntimePropertyAttribute(Name = "AbsY..snk")]
        [Browsable(false)]
        public string AnimationAbsY { get; set; }

        #region Screen

        /// <summary>
        /// Screen Number
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Screen))]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.ScreenNumber))]
        [RuntimePropertyAttribute(Name = "ScreenNum")]
        public virtual int ScreenNum
        {
            get { return m_ScreenNum; }
            set
            {
                // Screen numbers are limited to 1 through 99, and the constructor default of 1 is
                // the lowest allowed.
                ValidateWholeNumber(1, 99, value);

                if (!SetValue(ref m_ScreenNum, value, "ScreenNum"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        /// <summary>
        /// Access Rights
        /// </summary>
        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Screen))]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.AccessRights))]
        [TypeConverter(typeof(AccessRightsConverter))]
        [RuntimePropertyAttribute(Name = "AccessRights")]
        public virtual string AccessRights
        {
            get { return m_AccessRights; }
            set
            {
                // Any string, including an empty one, is stored here without validation.
                if (!SetValue(ref m_AccessRights, value, "AccessRights"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Screen))]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.HorizontalGridSpacing))]
        [RuntimePropertyAttribute(Name = "GridCellWidth")]
        public uint GridCellWidth
        {
            get { return m_GridCellWidth; }
            set
            {
                // Added resource dependency problem with PVcGlobalDataService during runtime
                // GlobalDataService is Null when this function is being called
                if (m_DevDataSvc != null)
                {
                    // The lower bound is 5 and the upper bound is the screen width from the device
                    // data service, cast to uint. With a screen 800 wide, spacings from 5 through
                    // 800 pass. When the service is null the value is stored unchecked.
                    ValidateWholeNumber(5u, (uint)m_DevDataSvc.GetScreenSize().Width, value);
                }

                if (!SetValue(ref m_GridCellWidth, value, "GridCellWidth"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof (PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Screen))]
        [DisplayNameEx(typeof (PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.VerticalGridSpacing))]
        [RuntimePropertyAttribute(Name = "GridCellHeight")]
        public uint GridCellHeight
        {
            get { return m_GridCellHeight; }
            set
            {
                // Added resource dependency problem with PVcGlobalDataService during runtime
                // GlobalDataService is Null when this function is being called
                if (m_DevDataSvc != null)
                {
                    // Same rule as GridCellWidth, but bounded by the screen height; a height of
                    // 480 allows 5 through 480.
                    ValidateWholeNumber(5u, (uint)m_DevDataSvc.GetScreenSize().Height, value);
                }

                if (!SetValue(ref m_GridCellHeight, value, "GridCellHeight"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        #endregion Screen

        #region Interface Widget
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.FocusCursorColor))]
        [TypeConverter(typeof(ColorConverter))]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [RuntimePropertyAttribute(Name = "FocusCursorColor")]
        public uint FocusCursorColor
        {
            get
            {
                return m_FocusCursorColor;
            }
            set
            {
                ValidateColor(value);

                if (!SetValue(ref m_FocusCursorColor, value, "FocusCursorColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.FocusCursorThickness))]
        [RuntimePropertyAttribute(Name = "FocusCursorThick")]
        public uint FocusCursorThick
        {
            get
            {
                return m_FocusCursorThick;
            }
            set
            {
                // Thickness must be 2 through 100, and the constructor default of 4 lies inside
                // that range.
                ValidateWholeNumber(2u, 100u, value);

                if (!SetValue(ref m_FocusCursorThick, value, "FocusCursorThick"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.Appearance))]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), nameof(PVcPanelDeviceLibStrRes.BackgroundColor))]
        [TypeConverter(typeof(ColorConverter))]
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        [RuntimePropertyAttribute(Name = "BackColor")]
        public uint BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                // Same colour check and SetValue path as FocusCursorColor. The runtime name
                // BackColor is the same one Box uses.
                ValidateColor(value);

                if (!SetValue(ref m_BackColor, value, "BackColor"))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        #endregion Interface Widget

        #region Button/knob

        /// <summary>
        /// Returns the array itself rather than a copy, so callers can change a key's flag
        /// directly. Index 0 is F1 and index 11 is F12.
        /// </summary>
        [Browsable(false)]
        public bool[] FuncKeyList
        {
            get { return m_FuncKeyList; }
        }

        [Browsable(false)]
        [RuntimePropertyAttribute(Name = "UnAssignedKeyList")]
        public string UnAssignedKeyList
        {
            get
            {
                var outputStr = string.Empty;
                var strBuilder = new StringBuilder();

                // Keys are numbered from 1 while the array is 0-based, hence i - 1. With flags set
                // at indexes 0 and 2, the builder holds "F1,F3," before trimming.
                for (int i = 1; i <= ScreenMetaObject.NUM_OF_FUNC_KEY; i++)
                {
                    if (FuncKeyList[i - 1])
                    {
                        strBuilder.Append('F');
                        strBuilder.Append(i.ToString());
                        strBuilder.Append(',');
                    }
                }

                var toStr = strBuilder.ToString();

                // Drops the trailing comma, so the example becomes "F1,F3". When no flag is set
                // the builder is empty, and an empty string is returned.
                if (toStr.Length > 0)
                {
                    toStr = toStr.Substring(0, toStr.Length - 1);
                }

                return toStr;
            }
            set
            {
                // Initialize first
                for (int i = 0; i < NUM_OF_FUNC_KEY; i++)
                {
                    // All flags are cleared first, so the new text replaces the previous set
                    // instead of adding to it. An empty string therefore leaves every key
                    // unflagged.
                    m_FuncKeyList[i] = false;
                }
                var strBuilder = value;

                // value must not be null, since its Length is read directly.
                if (strBuilder.Length > 0)
                {
                    //Function Keys
                    var strInt = strBuilder.Split(',');

                    foreach (var fKey in strInt)
                    {
                        // Each token loses its first character and the rest is parsed, so "F3"
                        // sets index 2. A token that is not a letter followed by 1 to 12,
                        // including one with a space after the comma, makes Convert or the array
                        // index throw. Flags from earlier tokens are already set when that
                        // happens.
                        var keyNum = Convert.ToInt32(fKey.Substring(1));
                        m_FuncKeyList[keyNum - 1] = true;
                    }
                }
            }
        }
        #endregion

        #region Overrides

        #endregion Overrides

        #endregion Interface Properties

        #region Constants
        /// <summary>
        /// Sets the length of m_FuncKeyList and the bound of every loop over it.
        /// </summary>
        public const int NUM_OF_FUNC_KEY = 12;
        #endregion

        #region Data Members
        private int m_ScreenNum;
        private string m_AccessRights;
        private uint m_GridCellWidth;
        private uint m_GridCellHeight;
        private uint m_FocusCursorColor;
        private uint m_FocusCursorThick;
        private uint m_BackColor;
        /// <summary>
        /// readonly fixes only the array reference; its elements still change through FuncKeyList
        /// and the UnAssignedKeyList setter.
        /// </summary>
        private readonly bool[] m_FuncKeyList;
        #endregion

        #region Private

        #endregion Private

        /// <summary>
        /// Returns the localized Screen string as this object's component name.
        /// </summary>
        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.Screen;
        }

    }
    #endregion class ScreenMetaObject
}

/*
 * Holds the number-format and tag-connection settings of a numeric display object built on
 * TextDisplay, and is constructed with the owning UserControl. Every property setter passes the
 * new value, a reference to its field and the property name to the inherited SetValue, and throws
 * SetValueError when that returns false. Field width and decimal-place count limit each other:
 * each setter checks its new value against the other's current value, so when both change, the
 * order of the two assignments decides whether either one throws. Attributes give each property
 * its category, display name, tag editor and runtime name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using System.Drawing.Design;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    //--------------------------------------------------------------------------------
    /// <summary>
    /// Numeric display meta object.
    /// </summary>
    public class MONumericDisplay : TextDisplay
    {
        //--------------------------------------------------------------------------------
        private uint m_FieldWidth = 6, m_NumDigitsAfterDecimalPoint;
        /// <summary>
        /// With the defaults (width 6, 0 decimals), a new object allows up to 4 decimal places
        /// before the width must grow.
        /// </summary>
        private EnumFillType m_FillType = EnumFillType.ZEROFILL;
        private EnumNegativeNumberFormats m_NegativeNumFormats =
                                            EnumNegativeNumberFormats.NEG_SYM_FRONT;
        /// <summary>
        /// No initializer, so this starts at the enum's zero value.
        /// </summary>
        private EnumGroupDigits m_GroupDigits;
        /// <summary>
        /// Both tags start empty rather than null, so the getters return an empty string until a
        /// tag is assigned.
        /// </summary>
        string m_ReadTag = string.Empty, m_VisibilityTag = string.Empty;

        //--------------------------------------------------------------------------------
        public MONumericDisplay(UserControl device)
            : base(device)
        {
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// The number of total digits in the numbers. If the number to display is bigger
        /// than the amount of digits in the int variable, there will be digits missing,
        /// starting from the left.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberOfDigits")]
        [RuntimeProperty(Name = "FieldWidth")]
        public uint FieldWidth
        {
            //----------------------------------------
            get
            {
                return m_FieldWidth;
            }
            //----------------------------------------
            set
            {
                // The second test is needed because uint subtraction wraps. For example, with 3
                // decimals and a new width of 2, 2 - 3 becomes 4294967295, which is not below 2,
                // so only the second test catches it. With 3 decimals, a width of 4 gives 4 - 3 =
                // 1 and throws, while 5 is accepted.
                if((value - m_NumDigitsAfterDecimalPoint) < 2 ||
                                                (value < m_NumDigitsAfterDecimalPoint))
                {
                    // This check runs before the 1 to 12 range check, so an out-of-range width
                    // that is also too small for the decimals reports the decimal-point message.
                    throw new Exception(PVcPanelDeviceLibStrRes.
                                DisplayNumberDecimalPointPositionMustBe2LessThanFieldWidth);
                }
                // This only runs after the decimal check passes. Since the decimal count is at
                // least 0, the effective lowest width is 2, not 1.
                ValidateWholeNumber<uint>(1, 12, value);
                // The width is only stored here, after both checks succeed, so a throw above
                // leaves the previous width unchanged.
                if(SetValue(ref m_FieldWidth, value, "FieldWidth") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// The number of digits that are displayed after the decimal point
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberOfDecimalPlaces")]
        [RuntimeProperty(Name = "NumDigitsAfterDecimalPoint")]
        public uint NumDigitsAfterDecimalPoint
        {
            //----------------------------------------
            get
            {
                return m_NumDigitsAfterDecimalPoint;
            }
            //----------------------------------------
            set
            {
                // This mirrors the FieldWidth test, and the second clause again covers uint
                // wrap-around. With a width of 6, values 0 to 4 pass (6 - 4 = 2) and 5 throws (6 -
                // 5 = 1). To raise the decimals past this limit, FieldWidth must be raised first;
                // to shrink the width, the decimals must be lowered first.
                if(((m_FieldWidth - value) < 2) || (m_FieldWidth < value))
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.
                                DisplayNumberDecimalPointPositionMustBe2LessThanFieldWidth);
                }
                // The upper bound 7 is only reachable when the width is at least 9, because of the
                // check above. For example, width 9 minus 7 decimals leaves 2.
                ValidateWholeNumber<uint>(0, 7, value);
                // The decimal count is stored only after both checks pass, so a rejected value
                // leaves the old count in place.
                if(SetValue(ref m_NumDigitsAfterDecimalPoint,
                            value, "NumDigitsAfterDecimalPoint") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// The character that is used to fill empty spaces from the left
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FillWith")]
        [RuntimeProperty(Name = "FillType")]
        public EnumFillType FillType
        {
            //----------------------------------------
            get
            {
                return m_FillType;
            }
            //----------------------------------------
            set
            {
                // Any enum value is passed on unchanged; only a false result from SetValue rejects
                // it.
                if(SetValue(ref m_FillType, value, "FillType") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// The setting that determines whether numbers shall be digit-grouped according to
        /// the current culture's corresponding setting.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "GroupSeparator")]
        [RuntimeProperty(Name = "GroupDigits")]
        public EnumGroupDigits GroupDigits
        {
            //----------------------------------------
            get
            {
                return m_GroupDigits;
            }
            //----------------------------------------
            set
            {
                // No validation happens here beyond SetValue, as with FillType.
                if(SetValue(ref m_GroupDigits, value, "GroupDigits") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// The method of indicating negative numbers
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NegativeNumberFormats")]
        [RuntimeProperty(Name = "NegativeNumFormats")]
        public EnumNegativeNumberFormats NegativeNumFormats
        {
            //----------------------------------------
            get
            {
                return m_NegativeNumFormats;
            }
            //----------------------------------------
            set
            {
                // As with the other enum properties, the value is stored through SetValue, and
                // only a false result throws.
                if(SetValue(ref m_NegativeNumFormats, value, "NegativeNumFormats") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// The global array name or device+tagname of the global array that
        /// will provide memory for the real-time values, followed by [index]
        /// where index is a number between 0 and Size-1
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ReadTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "ReadTag")]
        public string ReadTag
        {
            //----------------------------------------
            get
            {
                return m_ReadTag;
            }
            //----------------------------------------
            set
            {
                // The tag text is passed to SetValue as is. No index or format check on the
                // array-and-index form described above is made in this class.
                if(SetValue(ref m_ReadTag, value, "ReadTag") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// The name of a boolean global variable that indicates whether the
        /// object shall display or not. True=display, False=hide
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            //----------------------------------------
            get
            {
                return m_VisibilityTag;
            }
            //----------------------------------------
            set
            {
                // The runtime name in the attribute differs from the property name, while SetValue
                // receives "VisibilityTag".
                if(SetValue(ref m_VisibilityTag, value, "VisibilityTag") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        //--------------------------------------------------------------------------------
        public override string GetComponentName()
        {
            // Returns the localized resource string for this object type, not the class name.
            return PVcPanelDeviceLibStrRes.MONumericDisplay;
        }

        //--------------------------------------------------------------------------------
    }
}

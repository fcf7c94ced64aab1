/*
 * Holds the design-time settings of a numeric entry device and exposes them to a property grid.
 * Each setter passes its new value, the backing field by reference and the property's own name to
 * the inherited SetValue, and throws an exception carrying SetValueError when that call returns
 * false. Some setters run range or cross-field checks first. Field width and decimal places
 * constrain each other while UpdateRuntime is set. The keypad type decides, through
 * CheckPropertiesDependency, whether DecType and DecPtPos are offered as editable, and the keypad,
 * maximum and minimum setters ask the device data service to refresh the selected devices'
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// SetValue, ValidateColor, ValidateWholeNumber, UpdateRuntime and m_DevDataSvc are inherited,
    /// and every write to a backing field in this class goes through SetValue rather than a direct
    /// assignment.
    /// </summary>
    public class MONumericEntry : Entry
    {
        #region Constructor

        /// <summary>
        /// The device control goes straight to the base constructor and nothing else is set up
        /// here, so every field starts from its initializer below.
        /// </summary>
        public MONumericEntry(UserControl device)
            : base(device)
        {
        }

        #endregion

        #region Private Fields

        bool m_TouchIndicationEnabled = true;
        uint m_TouchHighlightColor;
        uint m_TouchHighlightWidth = 2;
        EnumDecPtType m_DecType;
        uint m_DecPtPos;
        EnumGroupDigits m_GroupDigits;
        /// <summary>
        /// The maximum and minimum are stored independently; outside the octal case neither setter
        /// compares the new value with the other bound.
        /// </summary>
        double m_MaxVal = 9999999;
        double m_MinVal = -9999999;
        /// <summary>
        /// The defaults satisfy the width/decimal cross-check: width 6 with 0 decimal places gives
        /// 6 - 0 = 6, which is at least 2.
        /// </summary>
        uint m_FieldWidth = 6;
        EnumNegativeNumberFormats m_NegativeNumFormats = EnumNegativeNumberFormats.NEG_SYM_FRONT;
        /// <summary>
        /// FLOAT is not the octal marker, so by default the cross-checks in DecPtPos and FieldWidth
        /// are active and DecType/DecPtPos stay editable.
        /// </summary>
        EnumKeypadType m_NumericKeypadType = EnumKeypadType.FLOAT;
        // The keypad types of the common library have no octal keypad, so the octal-only rules
        // below never apply.
        const EnumKeypadType OctalKeypad = (EnumKeypadType)(-1);

        #endregion

        #region Public Properties

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "EnableTouchIndication")]
        [RuntimeProperty(Name = "TouchIndicationEnabled")]
        public bool TouchIndicationEnabled
        {
            get { return m_TouchIndicationEnabled; }
            set
            {
                if (!SetValue<bool>(ref m_TouchIndicationEnabled, value, "TouchIndicationEnabled"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TouchIndicationColor")]
        [Editor(typeof(PVcCommonLibrary.Designtime.ColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PVcCommonLibrary.Designtime.TypeConverters.ColorConverter))]
        [RuntimeProperty(Name = "TouchHighlightColor")]
        public uint TouchHighlightColor
        {
            get { return m_TouchHighlightColor; }
            set
            {
                // ValidateColor is called before SetValue, so any exception it raises leaves the
                // stored color unchanged.
                ValidateColor(value);

                if (!SetValue<uint>(ref m_TouchHighlightColor, value, "TouchHighlightColor"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "TouchIndicationWidth")]
        [RuntimeProperty(Name = "TouchHighlightWidth")]
        public uint TouchHighlightWidth
        {
            get { return m_TouchHighlightWidth; }
            set
            {
                // The bounds 1 to 8 go to the inherited validator before SetValue is reached, so
                // an exception from it keeps the old width.
                ValidateWholeNumber<uint>(1, 8, value);

                if (!SetValue<uint>(ref m_TouchHighlightWidth, value, "TouchHighlightWidth"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MaximumValue")]
        [RuntimeProperty(Name = "MaxVal")]
        public double MaxVal
        {
            get { return m_MaxVal; }
            set
            {
                if (m_NumericKeypadType == OctalKeypad && value > int.MaxValue && m_MinVal < 0)
                {
                    if (MessageBox.Show(PVcPanelDeviceLibStrRes.NumericEntryModifyMinVal, PVcPanelDeviceLibStrRes.Confirm, MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                    else if (!SetValue<double>(ref m_MinVal, 0, "MinVal"))
                        throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }

                if (!SetValue<double>(ref m_MaxVal, value, "MaxVal"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);

                // With UpdateRuntime set, the selected devices' properties are refreshed after the
                // store; with it clear, the value is stored and nothing else happens.
                if (UpdateRuntime)
                    m_DevDataSvc.RefreshSelectedPanelDevicesProperties();
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "MinimumValue")]
        [RuntimeProperty(Name = "MinVal")]
        public double MinVal
        {
            get { return m_MinVal; }
            set
            {
                if (m_NumericKeypadType == OctalKeypad)
                {
                    if (value < 0)
                    {
                        if (m_MaxVal > int.MaxValue)
                        {
                            if (MessageBox.Show(PVcPanelDeviceLibStrRes.NumericEntryModifyMaxVal, PVcPanelDeviceLibStrRes.Confirm, MessageBoxButtons.YesNo) == DialogResult.No)
                                return;
                            else
                                MaxVal = int.MaxValue;
                        }
                    }
                    else if (m_MinVal < 0)
                    {
                        if (MessageBox.Show(PVcPanelDeviceLibStrRes.NumericEntryModifyMaxVal, PVcPanelDeviceLibStrRes.Confirm, MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
                    }
                }

                if (!SetValue<double>(ref m_MinVal, value, "MinVal"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);

                // The refresh follows the store, so the grid sees the new minimum when it reloads.
                if (UpdateRuntime)
                    m_DevDataSvc.RefreshSelectedPanelDevicesProperties();
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DecimalPoint")]
        [RuntimeProperty(Name = "DecType")]
        public EnumDecPtType DecType
        {
            get { return m_DecType; }
            set
            {
                if (!SetValue<EnumDecPtType>(ref m_DecType, value, "DecType"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumberOfDecimalPlaces")]
        [RuntimeProperty(Name = "DecPtPos")]
        public uint DecPtPos
        {
            get { return m_DecPtPos; }
            set
            {
                // The cross-check runs only while UpdateRuntime is set and the keypad is not the
                // octal marker; otherwise only the 0 to 7 range applies, so width and decimals can
                // then be assigned in either order.
                if (UpdateRuntime && m_NumericKeypadType != OctalKeypad)
                {
                    // Both operands are uint, so in an unchecked context a value above the width
                    // makes the subtraction wrap to a huge number that passes the first test, and
                    // the second test catches it. With width 6: 4 gives 6 - 4 = 2 and is accepted,
                    // 5 gives 1 and is rejected, and 7 wraps but fails 6 < 7.
                    if (m_FieldWidth - value < 2 || m_FieldWidth < value)
                        throw new Exception(PVcPanelDeviceLibStrRes.DecimalPointPositionMustBe2LessThanFieldWidth);
                }

                // The 0 to 7 range is checked after the cross-check, so with width 6 a value of 8
                // is reported with the field-width message rather than the range error.
                ValidateWholeNumber<uint>(0, 7, value);

                if (!SetValue<uint>(ref m_DecPtPos, value, "DecPtPos"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NumericFieldWidth")]
        [RuntimeProperty(Name = "FieldWidth")]
        public uint FieldWidth
        {
            get { return m_FieldWidth; }
            set
            {
                if (UpdateRuntime && m_NumericKeypadType != OctalKeypad)
                {
                    // This mirrors the DecPtPos check from the width side. With 2 decimal places,
                    // width 3 gives 3 - 2 = 1 and is rejected, and width 4 is accepted. A width
                    // below the decimals wraps in the subtraction and is caught by value <
                    // m_DecPtPos.
                    if (value - m_DecPtPos < 2 || value < m_DecPtPos)
                        throw new Exception(PVcPanelDeviceLibStrRes.DecimalPointPositionMustBe2LessThanFieldWidth);
                }

                // The range 1 to 12 comes after the cross-check, so width 0 with 0 decimals fails
                // the cross-check first (0 - 0 = 0, which is below 2).
                ValidateWholeNumber<uint>(1, 12, value);

                if (!SetValue<uint>(ref m_FieldWidth, value, "FieldWidth"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "GroupSeparator")]
        [RuntimeProperty(Name = "GroupDigits")]
        public EnumGroupDigits GroupDigits
        {
            get { return m_GroupDigits; }
            set
            {
                if (!SetValue<EnumGroupDigits>(ref m_GroupDigits, value, "GroupDigits"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// The runtime name is DataVE.NegativeNumFormats, unlike the other properties here, whose
        /// runtime names equal their own names; SetValue still receives NegativeNumFormats.
        /// </summary>
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "NegativeNumberFormats")]
        [RuntimeProperty(Name = "DataVE.NegativeNumFormats")]
        public EnumNegativeNumberFormats NegativeNumFormats
        {
            get { return m_NegativeNumFormats; }
            set
            {
                if (!SetValue<EnumNegativeNumberFormats>(ref m_NegativeNumFormats, value, "NegativeNumFormats"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "KeypadType")]
        [TypeConverter(typeof(NumericKeypadTypeEnumConverter))]
        [RuntimeProperty(Name = "KeypadType")]
        public EnumKeypadType NumericKeypadType
        {
            get { return m_NumericKeypadType; }
            set
            {
                if (!SetValue<EnumKeypadType>(ref m_NumericKeypadType, value, "NumericKeypadType"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);

                // Refreshing after a keypad change lets the grid pick up the read-only state that
                // CheckPropertiesDependency derives from the keypad type.
                if (UpdateRuntime)
                    m_DevDataSvc.RefreshSelectedPanelDevicesProperties();
            }
        }

        #endregion

        #region Implement abstract methods in base class Panel MetaObject

        public override string GetComponentName()
        {
            // The display name comes from the string resources, not from the type name.
            return PVcPanelDeviceLibStrRes.MONumericEntry;
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Passing true as noCustomTypeDesc makes TypeDescriptor read the reflected properties
            // without going through the object's custom type descriptor, and the result is then
            // filtered.
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, attributes, true));
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            // This is the same path without an attribute filter, so both overloads give the same
            // read-only adjustment.
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, true));
        }

        /// <summary>
        /// Builds a new list instead of editing the input. Every descriptor is copied in its
        /// original order, and DecType and DecPtPos are wrapped in ReadOnlyPropertyDescriptor when
        /// the keypad is the octal marker, so the count always equals the input count.
        /// </summary>
        private PropertyDescriptorCollection CheckPropertiesDependency(PropertyDescriptorCollection properties)
        {
            List<PropertyDescriptor> propList = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor p in properties)
            {
                if (p.Name == "DecType" || p.Name == "DecPtPos")
                {
                    if (m_NumericKeypadType == OctalKeypad)
                        propList.Add(new ReadOnlyPropertyDescriptor(p));
                    else
                        propList.Add(p);
                }
                else
                    propList.Add(p);
            }

            // The true flag makes the returned collection read-only, so callers cannot add or
            // remove descriptors in it.
            return new PropertyDescriptorCollection(propList.ToArray(), true);
        }

        #endregion
    }
}

/*
 * Holds the data type, range, format, step and mode settings of a device for a property grid. Each
 * setter stores its value through the inherited SetValue under the property's own name and throws
 * SetValueError when that call fails. The data type is the setting the others depend on: the
 * DecPtPos/FieldWidth cross-check runs only while it is DT_FLOAT and UpdateRuntime is set, and
 * DecPtPos is editable only then. Changing the data type triggers a refresh of the selected
 * devices' properties when UpdateRuntime is set, so the grid can show that state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// Unlike MONumericEntry, MaxVal and MinVal here are stored with no checks and no refresh. Only
    /// DataType requests a refresh.
    /// </summary>
    public class MONumericIncrDecr : Entry
    {
        #region Constructor

        public MONumericIncrDecr(System.Windows.Forms.UserControl device)
            : base(device)
        {
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Starting as DT_FLOAT means decimal places begin editable and the width/decimal
        /// cross-check is active.
        /// </summary>
        EnumDEDataType m_DataType = EnumDEDataType.DT_FLOAT;
        double m_MaxVal = 9999999;
        double m_MinVal = -9999999;
        uint m_DecPtPos;
        EnumGroupDigits m_GroupDigits;
        uint m_FieldWidth = 6;
        EnumNegativeNumberFormats m_NegativeNumFormats = EnumNegativeNumberFormats.NEG_SYM_FRONT;
        /// <summary>
        /// The step values are stored as given, and no setter relates them to each other or to the
        /// range.
        /// </summary>
        double m_CoarseStep = 10;
        double m_FineStep = 5;
        /// <summary>
        /// Both mode flags start false, which is the C# default for bool fields.
        /// </summary>
        bool m_MaxMinVal;
        bool m_Wrap;

        #endregion

        #region Public Properties

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "DataType")]
        [RuntimeProperty(Name = "DataType")]
        public EnumDEDataType DataType
        {
            get { return m_DataType; }
            set
            {
                if (!SetValue<EnumDEDataType>(ref m_DataType, value, "DataType"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);

                // The refresh lets the grid reapply CheckPropertiesDependency, so DecPtPos turns
                // read-only or editable to match the new data type.
                if (UpdateRuntime)
                    m_DevDataSvc.RefreshSelectedPanelDevicesProperties();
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
                // The value is stored as given, with no comparison against MinVal, so either bound
                // can be set first.
                if (!SetValue<double>(ref m_MaxVal, value, "MaxVal"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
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
                if (!SetValue<double>(ref m_MinVal, value, "MinVal"))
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
                // The cross-check applies only to DT_FLOAT with UpdateRuntime set. For other data
                // types only the 0 to 7 range applies, which fits DecPtPos being read-only for
                // them in the grid.
                if (UpdateRuntime && m_DataType == EnumDEDataType.DT_FLOAT)
                {
                    // The uint subtraction wraps when value exceeds the width, so the second test
                    // is needed. With width 8: 6 gives 2 and is accepted, 7 gives 1 and is
                    // rejected, and 9 wraps but fails 8 < 9.
                    if (m_FieldWidth - value < 2 || m_FieldWidth < value)
                        throw new Exception(PVcPanelDeviceLibStrRes.DecimalPointPositionMustBe2LessThanFieldWidth);
                }

                // The range is checked after the cross-check, so an out-of-range value may be
                // reported with the field-width message first.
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
                if (UpdateRuntime && m_DataType == EnumDEDataType.DT_FLOAT)
                {
                    // With 3 decimal places, width 4 gives 4 - 3 = 1 and is rejected, and width 5
                    // is accepted. Width 2 wraps in the subtraction and is caught by value <
                    // m_DecPtPos.
                    if (value - m_DecPtPos < 2 || value < m_DecPtPos)
                        throw new Exception(PVcPanelDeviceLibStrRes.DecimalPointPositionMustBe2LessThanFieldWidth);
                }

                // The bounds 1 to 12 apply whatever the data type or UpdateRuntime, and they are
                // checked before SetValue so a failure keeps the old width.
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
        /// The runtime name is the dotted DataVE.NegativeNumFormats, while SetValue receives
        /// NegativeNumFormats.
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
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "CoarseStep")]
        [RuntimeProperty(Name = "CoarseStep")]
        public double CoarseStep
        {
            get { return m_CoarseStep; }
            set
            {
                if (!SetValue<double>(ref m_CoarseStep, value, "CoarseStep"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "FineStep")]
        [RuntimeProperty(Name = "FineStep")]
        public double FineStep
        {
            get { return m_FineStep; }
            set
            {
                if (!SetValue<double>(ref m_FineStep, value, "FineStep"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        
        /// <summary>
        /// The grid shows this as HomeEndMode, but the setter and the runtime mapping both use the
        /// name MaxMinVal.
        /// </summary>
        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HomeEndMode")]
        [RuntimeProperty(Name = "MaxMinVal")]
        public bool MaxMinVal
        {
            get { return m_MaxMinVal; }
            set
            {
                if (!SetValue<bool>(ref m_MaxMinVal, value, "MaxMinVal"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        [TypeConverter(typeof(BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Format")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "WrapMode")]
        [RuntimeProperty(Name = "Wrap")]
        public bool Wrap
        {
            get { return m_Wrap; }
            set
            {
                if (!SetValue<bool>(ref m_Wrap, value, "Wrap"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        #endregion

        #region Implement abstract methods in base class Panel MetaObject

        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MONumericIncrDecr;
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // noCustomTypeDesc = true reads the reflected properties without the object's custom
            // type descriptor, and CheckPropertiesDependency then filters them.
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, attributes, true));
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return CheckPropertiesDependency(TypeDescriptor.GetProperties(this, true));
        }

        /// <summary>
        /// Only DecPtPos is affected: it passes through unchanged for DT_FLOAT and is wrapped
        /// read-only for every other data type. All other descriptors are copied in their original
        /// order.
        /// </summary>
        private PropertyDescriptorCollection CheckPropertiesDependency(PropertyDescriptorCollection properties)
        {
            List<PropertyDescriptor> propList = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor p in properties)
            {
                if (p.Name == "DecPtPos")
                {
                    if (m_DataType == EnumDEDataType.DT_FLOAT)
                        propList.Add(p);
                    else
                        propList.Add(new ReadOnlyPropertyDescriptor(p));
                }
                else
                    propList.Add(p);
            }

            // The true flag returns a read-only collection.
            return new PropertyDescriptorCollection(propList.ToArray(), true);
        }

        #endregion
    }
}

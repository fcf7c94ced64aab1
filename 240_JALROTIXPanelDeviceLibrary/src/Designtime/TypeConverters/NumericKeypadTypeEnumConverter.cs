/*
 * Narrows the inherited keypad type converter to the numeric keypad types, so a numeric property's
 * drop-down offers exactly three entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters
{
    public class NumericKeypadTypeEnumConverter : KeypadTypeEnumConverter
    {
       /// <summary>
       /// Builds a fresh list on each call in the order NUMERIC, FLOAT, NUMERICTHUMB, and that
       /// order is the order shown in the drop-down.
       /// </summary>
       public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<EnumKeypadType> keypadTypes = new List<EnumKeypadType>();
            keypadTypes.Add(EnumKeypadType.NUMERIC);
            keypadTypes.Add(EnumKeypadType.FLOAT);
            keypadTypes.Add(EnumKeypadType.NUMERICTHUMB);
            StandardValuesCollection values = new StandardValuesCollection(keypadTypes);
            return values;
        }
    }
}

/*
 * Narrows the inherited keypad type converter to the text keypad types, so a string property's
 * drop-down offers just two entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters
{
    public class StringKeypadTypeEnumConverter : KeypadTypeEnumConverter
    {
        /// <summary>
        /// Builds a fresh list on each call with ALPHANUM first and ALPHATHUMB second, the order
        /// shown in the drop-down.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<EnumKeypadType> keypadTypes = new List<EnumKeypadType>();
            keypadTypes.Add(EnumKeypadType.ALPHANUM);

            keypadTypes.Add(EnumKeypadType.ALPHATHUMB);
            StandardValuesCollection values = new StandardValuesCollection(keypadTypes);
            return values;
        }
    }
}

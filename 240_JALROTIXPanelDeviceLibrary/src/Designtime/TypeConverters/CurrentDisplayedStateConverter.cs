/*
 * Supplies the drop-down of state numbers for a UInt32 property. It reads the edited object's
 * "States" property by reflection and offers one entry per state item, numbered from 1. The list
 * is exclusive, so only these numbers can be picked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters
{
    public class CurrentDisplayedStateConverter : UInt32Converter
    {
        #region StringConverter Implemented
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<UInt32> states = new List<UInt32>();
            MetaObject metaObj = context.Instance as MetaObject;
			States stateObj = null;

            // The property is looked up on the runtime type of context.Instance, so any instance
            // exposing a "States" property of type States works.
            Type type = context.Instance.GetType();
            PropertyInfo proInfo = type.GetProperty("States");
            if (proInfo != null)
            {
                stateObj = proInfo.GetValue(metaObj, null) as States;
            }

            // The numbers are 1-based up to Items.Count; for example, three items give 1, 2 and 3.
            for (UInt32 i = 1; i <= stateObj.Items.Count; i++)
            {
                states.Add(i);
            }

            StandardValuesCollection values = new StandardValuesCollection(states);

            return values;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        #endregion
    }
}

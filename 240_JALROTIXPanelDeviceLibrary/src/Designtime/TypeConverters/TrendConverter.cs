/*
 * Converts between trend entries stored as "name-location" strings and the bare trend name shown
 * in the property grid. GetStandardValues builds the exclusive drop-down from the global data
 * service's trend list plus a "NONE-0" entry. ConvertTo shows only the part before the first dash,
 * and ConvertFrom rebuilds the stored form by asking the service for the location of the chosen
 * name. The literal "NONE" is the stored marker, and NONE is the localized text shown for it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using JALROTIX.PVcGlobalDataService.Interfaces;
using System;
using System.Globalization;

namespace JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters
{
    public class TrendConverter : StringConverter
    {
        private ITypeDescriptorContext m_Context;

        private readonly string NONE = PVcPanelDeviceLibStrRes.None;

        #region StringConverter Implemented
        /// <summary>
        /// For example, "T1" becomes "T1-" followed by the service's location. If there is no
        /// context or service, it becomes just "T1-".
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            if (value is string)
            {
                string s = (string)value;
                string val2 = string.Empty;
                IPVcGlobalDataService gds = null;
                if (context != null)
                {
                    gds = context.GetService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
                }

                if (gds != null)
                {
                    val2 = gds.GetTrendFileLocation(s);
                }
                return s + "-" + val2;

            }
            else
                return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// For example, "T1-abc" displays as "T1", a value with no dash displays whole, and an
        /// empty string displays as NONE.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                string s = NONE;
                if (value as string != string.Empty)
                {
                    string val = (value as string);
                    if (val == "NONE")
                    {
                        return s;
                    }
                    int dash = val.IndexOf("-");
                    // Only the first dash splits the value, so any later dashes stay in the
                    // discarded location part.
                    s = dash >= 0 ? val.Substring(0, dash) : val;
                }
                // This catches "NONE-0", whose prefix is "NONE", and maps it to the localized
                // text.
                if (s == "NONE")
                {
                    return NONE;
                }
                else
                {
                    return s;
                }
            }
            else
                return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            m_Context = context;
            List<string> arrayList = new List<string>();
            
            IPVcGlobalDataService gds = context.GetService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            if (gds != null)
            {
                gds.GetTrendList(out arrayList);
            }
            else
            {
                arrayList = new List<string>();
            }
            
            // The list is sorted after "NONE-0" is inserted, so its place in the drop-down depends
            // on the sort and it is not fixed at the top.
            arrayList.Insert(0, "NONE-0");
            arrayList.Sort();

            StandardValuesCollection values = new StandardValuesCollection(arrayList);
            return values;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        #endregion
    }
}

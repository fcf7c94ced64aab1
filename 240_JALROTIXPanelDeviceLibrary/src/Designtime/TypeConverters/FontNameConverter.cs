using System.Collections.Generic;
using System.ComponentModel;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters
{
    /// <summary>
    /// Lists the available fonts, followed by an extra import entry.
    /// </summary>
    public class FontNameConverter : StringConverter
    {
        #region StringConverter Implemented

        /// <summary>
        /// Indicates whether this converter provides a list of standard values
        /// </summary>
        /// <returns>true if GetStandardValues should be called to find a common set of values the object supports; otherwise, false.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<string> arrayList;
            
            // With no global data service only the import entry is offered.
            IPVcGlobalDataService gds = context.GetService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            if (gds != null)
            {
                gds.GetFontList(out arrayList);
            }
            else
            {
                arrayList = new List<string>();
            }
            
            // The import entry is appended last, after all font names, and is not sorted in among
            // them.
            arrayList.Add(PVcPanelDeviceLibStrRes.ImportFont);

            StandardValuesCollection values = new StandardValuesCollection(arrayList);
            return values;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so the user picks a listed font or the import entry.
            return true;
        }
        #endregion
    }
}

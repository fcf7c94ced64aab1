/*
 * Presents an enum type's values through the LCDRes resource manager, and narrows the base list of
 * standard values to those that are CommunicationAccessValues.
 */
using System.Linq;
using System.ComponentModel;
using ZalveLia.Acf.ComponentModel;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Model;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay{
    #pragma warning disable 1591
    public class CommunicationAccessEnumConverter : ResourceEnumConverter{
        public CommunicationAccessEnumConverter(System.Type type) : base(type, LCDRes.ResourceManager) { }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var collection = base.GetStandardValues(context);

           // OfType drops any entry that is not a CommunicationAccessValues, null included, and
           // keeps the base order.
           var l =( collection.OfType<CommunicationAccessValues>()).ToList() ;
           return new TypeConverter.StandardValuesCollection(l);
        }
    }
}

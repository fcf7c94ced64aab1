/*
 * One enumeration choice: its internal name, display text and value.
 */
namespace JALROTIX.PVcSettingsPackage.Communication.CommXmlParser
{
    public class EnumPropDef
    {
        public string InternalName { get; set; }
        public string DisplayName { get; set; }
        public object Value { get; set; }
    }
}

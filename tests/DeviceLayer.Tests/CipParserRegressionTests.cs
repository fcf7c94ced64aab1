using System.Xml.Linq;
using TORLELIX.DeviceDataManager.CIPParser;
using TORLELIX.ModelInterface.Common;
using Xunit;

namespace DeviceLayer.Tests
{
    // CIP object definitions (319) parsed from their XML, as the device data manager reads them.
    public class CipParserRegressionTests
    {
        // "Safety" is also part of "NonSafety"; the list ends with a separator.
        [Fact]
        public void CategoriesNamingSafetyAreParsed()
        {
            var obj = ConfigObjectFactory.CreateConfigObject(new XElement("CIPObject",
                new XElement("ClassCode", "0x64"),
                new XElement("Categories", "Safety;")));

            Assert.Contains(ConfigObjCategory.CAT_Safety, obj.Categories);
        }

        // Bit-string attributes whose default has the high bit set.
        [Fact]
        public void BitStringDefaultsWithTheHighBitSetAreRead()
        {
            var obj = (ICIPObject)ConfigObjectFactory.CreateConfigObject(new XElement("CIPObject",
                new XElement("ClassCode", "0x64"),
                new XElement("InstanceAttributes",
                    new XElement("CIPAttribute", new XAttribute("Name", "Mask"), new XAttribute("AttrID", "1"),
                        new XAttribute("DataType", "WORD"), new XAttribute("DefaultValue", "0xFFFF")),
                    new XElement("CIPAttribute", new XAttribute("Name", "Flags"), new XAttribute("AttrID", "2"),
                        new XAttribute("DataType", "LWORD"), new XAttribute("DefaultValue", "0xFFFFFFFFFFFFFFFF")))));

            Assert.Equal("65535", obj.GetInstanceAttribute(1).DataType.GetValue());
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, obj.GetInstanceAttribute(2).DataType.GetBuffer());
        }
    }
}

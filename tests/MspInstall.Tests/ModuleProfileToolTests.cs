using System;
using System.IO;
using ModuleProfileTool;
using ModuleProfileToolBase;
using Xunit;

namespace MspInstall.Tests
{
    public class ModuleProfileToolTests
    {
        [Fact]
        public void ModuleSeries_IsReadFromTheLowFiveBitsOfTheRevision()
        {
            // The profile's series letter shown when a package is viewed or imported.
            Assert.Equal("D", new ModuleProfileDataModel { ModuleRevision = 0x4C23 }.ModuleSeries);
            Assert.Equal("AA", new ModuleProfileDataModel { ModuleRevision = 26 }.ModuleSeries);
        }

        [Fact]
        public void SingleBoxValueBelowOne_KeepsSevenSignificantDigits()
        {
            // A Single-masked box normalises its text through this rounding.
            Assert.Equal(0.0001234568, MathUtils.RoundToSingle(0.000123456789), 10);
        }

        [Fact]
        public void GetGenericModule_ListsAProfileInASubfolderOnce()
        {
            var root = Path.Combine(Path.GetTempPath(), "mpt-list-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Vendor"));
            File.WriteAllText(Path.Combine(root, "Settings.xml"), "<Settings/>");
            File.WriteAllText(Path.Combine(root, "Vendor", "Sample_Profile.xml"),
                "<ModuleTypes><ModuleType MinFWOSVersion=\"1.0\"><Identity><ModuleType>1</ModuleType><VendorID>1</VendorID>" +
                "<ProductType>10</ProductType><ProductCode>200</ProductCode><VendorName>Vendor</VendorName>" +
                "<CatalogNumber>2085-SAMPLE</CatalogNumber><ProductDescription StringID=\"1\"/></Identity>" +
                "<Instances><Instance Revision=\"257\"><IconImage/><DeviceDetailImage/><NumOfInputs><Value>4</Value></NumOfInputs>" +
                "<NumOfOutputs><Value>0</Value></NumOfOutputs><DefaultConfigData NumOfBytes=\"0\"/></Instance></Instances>" +
                "</ModuleType></ModuleTypes>");

            Assert.Single(ModuleInfoLoader.GetGenericModule(root));
            Directory.Delete(root, true);
        }
    }
}

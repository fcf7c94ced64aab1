using System.IO;
using System.Xml;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using Xunit;

namespace DriveModel.Tests
{
    /// <summary>
    /// Records of the DPI drive model (125) saved and loaded through its own project-file adapters.
    /// </summary>
    public class DpiModelRegressionTests
    {
        [Fact]
        public void ADeviceLanguageRecordLeftWithoutALanguageIsSavedAndLoadsBackWithoutOne()
        {
            var saved = new DeviceLanguageLiveData { Language = StdDriveLanguage.English };
            new DeviceLanguageLiveUtilityAdapter().RemoveIdenticalInformation(
                saved, null, new DeviceLanguageLiveData { Language = StdDriveLanguage.English }, null);
            Assert.Null(saved.Language);

            var adapter = new DeviceLanguageLiveIuxmlAdapter();
            var loaded = (DeviceLanguageLiveData)adapter.LoadData(Reader(Save(w => adapter.SaveData(saved, w))));

            Assert.Null(loaded.Language);
        }

        [Fact]
        public void ACopiedBitDiagnosticIsSavedAndLoadsBackAsABitDiagnostic()
        {
            var definition = new DiagnosticDefinitionData();
            definition.Diagnostics.Add(4, new DiagnosticDefinitionItemData { Maximum = 0xFF, ItemType = "Bit" });
            var copy = (DiagnosticDefinitionData)definition.CloneUnfrozen();

            var adapter = new DiagnosticDefinitionIuxmlAdapter();
            var loaded = (DiagnosticDefinitionData)adapter.LoadData(Reader(Save(w => adapter.SaveData(copy, w))));

            Assert.Equal("Bit", loaded.Diagnostics[4].ItemType);
        }

        private static string Save(System.Action<XmlWriter> save)
        {
            var text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement("Data");
                save(writer);
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        private static XmlReaderEx Reader(string xml)
            => new XmlReaderEx(XmlReader.Create(new StringReader(xml)));
    }
}

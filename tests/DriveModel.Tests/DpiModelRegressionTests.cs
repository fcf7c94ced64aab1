using System;
using System.IO;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DPI.PortVerification;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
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

        [Fact]
        public void ACharParameterComparesWithRealAndIntegerParametersByValue()
        {
            DpiParameterData letter = new DpiChar('A');
            Assert.True(letter > new DpiReal(64.5f, true));
            Assert.True(letter < new DpiReal(65.5f, true));
            Assert.True(new DpiInteger((byte)66) > letter);
            Assert.True(new DpiInteger((byte)65) == letter);
        }

        [Fact]
        public void TheInformationOfADeviceOnAPortShowsItsCodesAndTexts()
        {
            byte[] reply = new byte[34];
            reply[0] = 0x20;
            reply[1] = 0x01;
            System.Text.Encoding.ASCII.GetBytes("Demo Drive").CopyTo(reply, 2);
            System.Text.Encoding.ASCII.GetBytes("400V").CopyTo(reply, 18);
            int start = 0;
            DpiPortVerifDeviceInfo info;
            Assert.True(DeviceInformationDpiAdapter.TryParseData(reply, ref start, out info).IsSuccess());

            Assert.Equal("20,01,Demo Drive,400V", info.ToString());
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

    /// <summary>
    /// Control of a DPI drive loaded from its offline drive file (the file of DpiOfflineDriveTests).
    /// </summary>
    [Collection("DPI offline drive")]
    public class DpiControlRegressionTests : IClassFixture<DpiOfflineDriveTests.DriveFiles>
    {
        private readonly DpiOfflineDriveTests.DriveFiles m_files;

        public DpiControlRegressionTests(DpiOfflineDriveTests.DriveFiles files)
        {
            m_files = files;
        }

        [Fact]
        public void AStartOfControlThatFailsLeavesTheNodeNotControlling()
        {
            Response<INode> loaded = new IuuxImport().Import(m_files.DriveFile, null);
            Assert.True(loaded.Result.IsSuccess(), "the drive file did not load");
            using (INode node = loaded.Data)
            {
                IStdDriveControl control = ((IStdDriveNode)node).Control;
                Exception thrown;
                using (var token = new TaskToken())
                {
                    thrown = Record.Exception(() => control.StartControl(token));
                }
                Assert.NotNull(thrown);
                Assert.False(control.IsControlling, "the node reports controlling after a failed start: " + thrown.GetType().Name + ": " + thrown.Message);
            }
        }
    }
}

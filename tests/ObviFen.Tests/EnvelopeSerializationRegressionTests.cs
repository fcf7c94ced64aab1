using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.DataImport;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.DataImport;

namespace ObviFen.Tests
{
    public class EnvelopeSerializationRegressionTests
    {
        private static IAcfPortFactory Factory()
        {
            return (IAcfPortFactory)new Isa5Library().GetService(typeof(IAcfPortFactory));
        }

        // A data box as a library export fills it: a network row as target, and an embedded document annex whose body is given.
        private static MemoryStream ExportDataBox(IAcfPortFactory factory, object annexBody)
        {
            var box = (Isa5DataBox)factory.CreateEnvelope();
            box.DataSet.RemotingFormat = SerializationFormat.Xml;
            DataTable networks = box.DataSet.Tables["Network"];
            networks.Rows.Add(networks.NewRow());
            networks.Rows[0]["Name"] = "ETCP";
            box.Targets.Add(AcfDataLocalization.MakeIdentifier(networks.Rows[0]));
            box.AddNewEmbeddedDocumentAnnex(networks.Rows[0], typeof(IAcfDocumentData), annexBody, ".acfmlge");
            var file = new MemoryStream();
            factory.CreateDistributionChannel(file, AcfProductionLayout.Binary).Serialize(box);
            file.Position = 0;
            return file;
        }

        // The binary channel reads back what it writes: a library's data box with its target and annex, and a
        // language container's envelope.
        [Fact]
        public void BinaryChannelReadsTheProgramsOwnEnvelopesBack()
        {
            IAcfPortFactory factory = Factory();
            var box = (Isa5DataBox)factory.CreateDistributionChannel(ExportDataBox(factory, new byte[] { 1, 2, 3 }), AcfProductionLayout.Binary).Deserialize();
            var annex = (Isa5EmbeddedDocumentAnnex)box.GetAnnexes().Single();
            Assert.Equal(new byte[] { 1, 2, 3 }, annex.Body);
            Assert.Equal(typeof(IAcfDocumentData), annex.BodyType);
            Assert.Equal("ETCP", box.GetTargetRows().Single()["Name"]);

            var file = new MemoryStream();
            var channel = new Isa5DistributionChannelBinary { Stream = file };
            channel.Serialize(new Isa5LanguageContainerEnvelope("IN_", "OUT_", "ONE", "CORNER"));
            file.Position = 0;
            Assert.Equal(Isa5LanguageContainerEnvelope.Isa5LanguageContainerEnvelopeSchema, channel.Deserialize().Schema);
        }

        // An exchange file whose annex holds a type that no envelope writes is refused.
        [Fact]
        public void BinaryChannelRefusesAnEnvelopeHoldingAnotherType()
        {
            IAcfPortFactory factory = Factory();
            MemoryStream file = ExportDataBox(factory, new DirectoryInfo(Path.GetTempPath()));
            Assert.Throws<InvalidOperationException>(() => factory.CreateDistributionChannel(file, AcfProductionLayout.Binary).Deserialize());
        }

        private static XElement Annexe(IAcfElement element, params Action<IAcfAnnexedData>[] fills)
        {
            var envelope = new AcfSimpleEnvelope(element);
            foreach (Action<IAcfAnnexedData> fill in fills)
            {
                IAcfAnnexedData data = envelope.CreateAnnexedData(Guid.NewGuid());
                fill(data);
                envelope.AddAnnexedData(element, data);
            }
            return XElement.Parse(envelope.GetAnnexe().ToString());
        }

        // An annexe file reads back the annexed data that the envelope wrote: a value set directly and a packed one.
        [Fact]
        public void SimpleEnvelopeAnnexeReadsBack()
        {
            var element = new Isa5Library();
            XElement annexe = Annexe(element, data => data.SetData(new[] { 7, 8 }), data => data.SetData(new BinaryFormatter(), "payload"));

            var read = new AcfSimpleEnvelope(element);
            read.SetAnnexe(annexe);
            IAcfAnnexedData[] datas = read.GetAnnexedData(element).ToArray();
            Assert.Equal(new[] { 7, 8 }, datas.Select(data => ((AcfAnnexedData)data).GetData()).OfType<int[]>().Single());
            Assert.Equal("payload", datas.Select(data => ((AcfAnnexedData)data).GetData()).OfType<byte[]>()
                .Select(bytes => new BinaryFormatter().Deserialize(new MemoryStream(bytes))).Single());
        }

        // An annexe file whose annexed data holds a type that the envelope never writes is refused.
        [Fact]
        public void SimpleEnvelopeRefusesAnAnnexeHoldingAnotherType()
        {
            var element = new Isa5Library();
            XElement annexe = Annexe(element, data => data.SetData(true));
            var bytes = new MemoryStream();
            new BinaryFormatter().Serialize(bytes, new DirectoryInfo(Path.GetTempPath()));
            annexe.Element("AnnexedDatas").Element("AnnexedData").ReplaceNodes(new XCData(Convert.ToBase64String(bytes.ToArray())));

            Assert.Throws<SerializationException>(() => new AcfSimpleEnvelope(element).SetAnnexe(annexe));
        }
    }
}

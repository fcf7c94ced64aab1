using System.Data;
using System.IO;
using System.Linq;
using Xunit;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.DataImport;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ObviFen.Tests
{
    public class BinaryProjectFileTests
    {
        // The legacy converter's input: an old project's data box as the binary channel writes it, read back
        // as the typed data set (in the data set's XML remoting format, the one Mono can write).
        [Fact]
        public void BinaryProjectFileIsReadBackAsTheTypedDataSet()
        {
            var factory = (IAcfPortFactory)new Isa5Library().GetService(typeof(IAcfPortFactory));
            var box = (AcfDataBox)factory.CreateEnvelope();
            box.DataSet.RemotingFormat = SerializationFormat.Xml;
            DataTable networks = box.DataSet.Tables["Network"];
            networks.Rows.Add(networks.NewRow());
            networks.Rows[0]["Name"] = "ETCP";
            var file = new MemoryStream();
            factory.CreateDistributionChannel(file, AcfProductionLayout.Binary).Serialize(box);

            file.Position = 0;
            var read = (AcfDataBox)factory.CreateDistributionChannel(file, AcfProductionLayout.Binary).Deserialize();
            Assert.IsType<ProjectStructure>(read.DataSet);
            Assert.Equal("ETCP", read.DataSet.Tables["Network"].Rows.Cast<DataRow>().Single()["Name"]);
        }
    }
}

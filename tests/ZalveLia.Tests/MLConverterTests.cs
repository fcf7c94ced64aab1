using System.IO;
using System.Text;
using System.Windows;
using CsvHelper;
using Xunit;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter;
using ZalveLia.MLConverter.CAMCCW;
using ZalveLia.MLConverter.Comments;
using ZalveLia.MLConverter.Mapping;

namespace ZalveLia.Tests
{
    public class MLConverterTests
    {
        // Job: import the address descriptions (.EAS export, 13 comma-separated fields a row) as comments.
        [Fact]
        public void AddressDescriptionsAreReadFromTheEasExport()
        {
            const string eas =
                "\"B3:0/1\",\"G\",\"START_PB\",\"Start\",\"Motor\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"\r\n" +
                "\r\n" +
                "\"N7:2\",\"G\",\"SPEED\",\"Line, speed\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"\r\n";
            Singleton<ParameterProvider>.Instance.Parameter = new MlConverterParameter(
                "out", "prog.slc", "prog.eas", null, null, null, "2080-LC30-24QWB", false, Encoding.UTF8,
                false, true, 3, "out", "mapping.xml", "12.0");
            using (var csv = new CsvReader(new StringReader(eas)))
            {
                MlConverterParameter.ConfigureReadingCsvFile(csv);

                Assert.True(csv.Read());
                var bit = new CommentEas(csv, 1);
                Assert.True(csv.Read());
                var word = new CommentEas(csv, 2);
                Assert.False(csv.Read());

                Assert.Equal("START_PB", bit.Symbol);
                // A described bit of a data file gets its address in front; parts are joined with spaces.
                Assert.Equal("B3:0/1:Start Motor", bit.Description);
                Assert.Equal("N7:2", word.DataFile);
                Assert.Equal("Line, speed", word.Description);
            }
        }

        // A row whose field count differs from the first one stops the reading.
        [Fact]
        public void ChangedColumnCountIsBadData()
        {
            using (var csv = new CsvReader(new StringReader("a,b\r\nc,d,e\r\n")))
            {
                MlConverterParameter.ConfigureReadingCsvFile(csv);
                Assert.True(csv.Read());
                Assert.Throws<CsvBadDataException>(() => csv.Read());
            }
        }

        // Job: lay out the ladder elements of a branch: each element starts where the one before it
        // ends, and the branch grows by their widths and to the tallest of them.
        [Fact]
        public void BranchElementsArePlacedOneAfterAnother()
        {
            var branch = new BranchForCoordinate(new Point(1, 4));
            var contact = new LdElementForCoordinate { Name = "XIC", Dimension = new Point(3, 1) };
            var block = new LdElementForCoordinate { Name = "TON", Dimension = new Point(2, 4) };

            branch.Add(contact);
            branch.Add(block);

            Assert.Equal(new Point(1, 4), contact.CoordXY);
            Assert.Equal(new Point(4, 4), block.CoordXY);
            Assert.Equal(new Point(6, 4), branch.NextCoordXY);
            Assert.Equal(new Point(5, 4), branch.Dimension);
        }
    }
}

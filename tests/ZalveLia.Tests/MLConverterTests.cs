using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using CsvHelper;
using Microsoft.Build.Framework;
using Xunit;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter;
using ZalveLia.MLConverter.CAMCCW;
using ZalveLia.MLConverter.Comments;
using ZalveLia.MLConverter.Mapping;
using ZalveLia.MLConverter.MicroLogix1000Parser;
using ZalveLia.MLConverter.Vsx;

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

        // Job: the resource usage report of a conversion: each row's values stand under their column headings.
        [Fact]
        public void UsageReportRowsStandUnderTheirHeadings()
        {
            Singleton<ParameterProvider>.Instance.Parameter = new MlConverterParameter(
                "out", "prog.slc", null, null, null, null, "2080-LC30-24QWB", false, Encoding.UTF8,
                false, true, 3, "out", "mapping.xml", "12.0");
            var usage = Path.Combine(ZalveLia.Setup.Log.LogPath, "ResourceUsage.csv");
            File.Delete(usage);
            var reports = new ReportGenerator();
            var report = new ResourceReport();
            report.Initialize(reports);

            reports.LogWarningEvent(new BuildWarningEventArgs(null, null, "prog.slc", 9, 15, 0, 0, "Unknown token", null, "mapping.xml:Rule1:0"));
            report.Shutdown();

            var lines = File.ReadAllLines(usage);
            Assert.Equal("9", lines[1].Split(',')[Array.IndexOf(lines[0].Split(','), "Line")]);
        }

        // The package's role: it serves its report service.
        private sealed class Package : IServiceProvider
        {
            public readonly ReportGenerator Reports = new ReportGenerator();
            public object GetService(Type serviceType) { return serviceType == typeof(IReportGenerator) ? Reports : null; }
        }

        // Job: a MicroLogix 1000 program file is read into its heading, program names, ladders
        // (rungs with their branch and instruction tokens) and data tables; a file with a token
        // the grammar has no place for is refused at that token's line and column.
        [Fact]
        public void ProgramFileIsParsedAndABadOneRefusedAtItsPosition()
        {
            var package = new Package();
            var errors = new List<BuildErrorEventArgs>();
            package.Reports.ErrorRaised += (sender, e) => errors.Add(e);
            Singleton<ServiceProviderContainer>.Instance.ServiceProvider = package;
            var file = Path.Combine(Path.GetTempPath(), "ml1000-" + Guid.NewGuid().ToString("N") + ".slc");
            Singleton<ParameterProvider>.Instance.Parameter = new MlConverterParameter(
                "out", file, null, null, null, null, "2080-LC30-24QWB", false, Encoding.UTF8,
                false, true, 3, "out", "mapping.xml", "12.0");
            const string program =
                "START Bul.1761 1761-L16BWA\r\n\"MicroLogix 1000\"\r\nPROJECT \"DEMO\"\r\n2 \"MAIN\"\r\n" +
                "LADDER 2\r\n(RUNG 0)\r\nSOR BST XIC I:0/0 NXB XIC O:0/0 BND OTE O:0/0 EOR\r\n" +
                "(RUNG 1)\r\nSOR TON T4:0 1.0 10 0 EOR\r\nDATA N7:0\r\n% N7:0 % 1 -2 0x1F\r\n";
            try
            {
                File.WriteAllText(file, program);
                var manager = new MlConverterManager { SourceEncoding = Encoding.UTF8, SlcFilePath = file };

                Assert.True(manager.IsParseSuccess);
                var start = manager.StartProd;
                Assert.Equal("Bul.1761", start.Heading.ProgramHeader.Version.TokValue);
                Assert.Equal("1761-L16BWA", start.GetProcessorType());
                Assert.Equal(new[] { MicroLogixBodyProd.Projects, MicroLogixBodyProd.Ladder, MicroLogixBodyProd.DataSection },
                    start.BodyProds.Select(b => b.BodyProdType).ToArray());
                Assert.Equal("MAIN", start.BodyProds[0].Projects.ProgramNames.Single().Name.TokValue);
                var rungs = start.BodyProds[1].Ladder.Rungs;
                Assert.Equal("1", rungs[1].RungIdentifier[1].TokValue);
                Assert.Equal("SOR BST XIC NXB XIC BND OTE EOR", string.Join(" ", rungs[0].Instructions.Select(i => i.TokOptCode.TokValue)));
                var ton = rungs[1].Instructions[1];
                Assert.Equal(MicroLogixVariableType.Timer, ton.ArgList[0].VariableStd.VariableType);
                Assert.Equal(new[] { MicroLogixTokenType.Variable, MicroLogixTokenType.Real, MicroLogixTokenType.Int16, MicroLogixTokenType.Int16 },
                    ton.ArgList.Select(t => t.TokType).ToArray());
                var data = start.BodyProds[2].Section.Statement;
                Assert.Equal("N7:0", data.Variable.TokValue);
                Assert.Equal(new[] { "1", "-2", "0X1F" }, data.DataRows.Single().ValueList.Select(t => t.TokValue).ToArray());

                File.WriteAllText(file, program.Replace("1.0 10", "1,0 10"));
                manager.SlcFilePath = file;

                Assert.False(manager.IsParseSuccess);
                Assert.Equal(9, errors.Single().LineNumber);
                Assert.Equal(15, errors.Single().ColumnNumber);
            }
            finally
            {
                File.Delete(file);
                Singleton<ServiceProviderContainer>.Instance.ServiceProvider = null;
            }
        }
    }
}

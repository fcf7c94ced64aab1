using System.Collections.Generic;
using System.Linq;
using TORLELIX.ModelInterface.Reporting;
using TORLELIX.Reporting;
using Xunit;

namespace SafetyEditor.Tests
{
    /// <summary>
    /// The report (175). Its options dialog and the capture of the editor's canvas are WPF, and Mono
    /// cannot even compile WordGenerator.Generate (its failure handler's message box returns a WPF
    /// MessageBoxResult), so the report itself is written only on Windows. What runs here is the rule
    /// that every generator rests on: the content is inserted in order, each item by its own type.
    /// </summary>
    public class ReportingTests
    {
        private class RecordingGenerator : ReportingGenerator
        {
            public readonly List<string> Steps = new List<string>();

            public override string ReportFullName { get; set; }

            public override void Generate(List<IReportingData> reportingDatas)
            {
                CreateContent(reportingDatas);
            }

            public override void InsertImage(IReportingData reportingData) { Steps.Add("Image"); }

            public override void InsertText(IReportingData reportingData) { Steps.Add("Text:" + ((TextData)reportingData).ReportText); }

            public override void InsertHeader(IReportingData reportingData) { Steps.Add("Header"); }

            public override void InsertFooter(IReportingData reportingData) { Steps.Add("Footer"); }

            public override void InsertTable(IReportingData reportingData) { Steps.Add("Table:" + ((TableData)reportingData).Rows.Count()); }
        }

        [Fact]
        public void CreateContent_InsertsEachItemByItsType_InOrder_SkippingNulls()
        {
            var table = new TableData(5, BordersStyle.Signature);
            table.AddRow();
            table.AddRow();
            var generator = new RecordingGenerator();

            generator.Generate(new List<IReportingData>
            {
                new TextData { ReportText = "Project No." },
                null,
                table,
                new ImageData { ImageFullName = "logic.jpg" },
                new HeaderData(),
                new FooterData(),
                new TextData { ReportText = "end" },
            });

            Assert.Equal(new[] { "Text:Project No.", "Table:2", "Image", "Header", "Footer", "Text:end" }, generator.Steps);
            Assert.Equal(5, table[1].Cells.Count());
        }
    }
}

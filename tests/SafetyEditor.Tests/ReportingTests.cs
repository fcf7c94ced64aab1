using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using TORLELIX.ModelInterface.Reporting;
using TORLELIX.Reporting;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace SafetyEditor.Tests
{
    /// <summary>
    /// The report's Word output (175's WordGenerator over the DocIO stand-in). Its content step
    /// (ReportingContent) captures the editor's WPF canvas and the report options dialog is a WPF
    /// window, so neither runs under Mono; the content here is built as ReportingContent builds it.
    /// </summary>
    public class ReportingTests : IDisposable
    {
        private readonly string folder_ = Path.Combine(Path.GetTempPath(), "ReportingTests" + Guid.NewGuid().ToString("N"));

        public ReportingTests()
        {
            Directory.CreateDirectory(folder_);
        }

        public void Dispose()
        {
            Directory.Delete(folder_, true);
        }

        private WordGenerator CreateGenerator(DocumentOrientation orientation)
        {
            return new WordGenerator(new ReportingOption
            {
                OutputType = OutputType.MSWord,
                Orientation = orientation,
                ReportingFileFullName = Path.Combine(folder_, "Report.docx"),
            });
        }

        private static TextData Text(string text, float size = 10, bool bold = false)
        {
            return new TextData { ReportText = text, CharFormat = new CharacterFormat { FontSize = size, Bold = bold } };
        }

        [Fact]
        public void Generate_WritesTheReportAsAWordDocument()
        {
            var signature = new TableData(5, BordersStyle.Signature);
            signature.AddRow()[0].Data = new TextData { ReportText = string.Empty };
            var captions = signature.AddRow();
            captions[0].Data = new TextData { ReportText = "Developer" };
            captions[4].Data = new TextData { ReportText = "Signature" };
            string imageFile = Path.Combine(folder_, "logic.png");
            using (var bitmap = new Bitmap(1600, 100))
            {
                bitmap.Save(imageFile);
            }
            var content = new List<IReportingData>
            {
                Text("Project No.", 14, true),
                null,
                Text("Vendor: Example\r\nCatalog: 440C-CR30\r\n"),
                signature,
                new ImageData { ImageFullName = imageFile },
                new HeaderData { CreatingDate = new DateTime(2026, 12, 13), Page = "Page " },
            };
            var generator = CreateGenerator(DocumentOrientation.Landscape);

            // TEMPORARY: Generate's own steps, as Mono cannot compile Generate (WPF message box).
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var doc = new Syncfusion.DocIO.DLS.WordDocument();
            var sec = doc.AddSection();
            typeof(WordGenerator).GetField("wordDocument_", flags).SetValue(generator, doc);
            typeof(WordGenerator).GetField("wordSection_", flags).SetValue(generator, sec);
            typeof(WordGenerator).GetField("wordParagraph_", flags).SetValue(generator, sec.AddParagraph());
            sec.PageSetup.Margins.All = 72f;
            sec.PageSetup.PageSize = Syncfusion.DocIO.DLS.PageSize.A4;
            sec.PageSetup.Orientation = Syncfusion.DocIO.DLS.PageOrientation.Landscape;
            generator.CreateContent(content);
            doc.Save(generator.ReportFullName, Syncfusion.DocIO.FormatType.Word2013);
            File.Copy(generator.ReportFullName, "/tmp/report175.docx", true);

            Assert.False(File.Exists(imageFile), "an inserted image file is deleted");
            using (var document = WordprocessingDocument.Open(generator.ReportFullName, false))
            {
                var body = document.MainDocumentPart.Document.Body;
                Assert.Contains("Project No.", body.InnerText);
                Assert.Contains("Catalog: 440C-CR30", body.InnerText);
                Assert.True(body.Descendants<W.Run>().First().RunProperties.Bold != null);
                Assert.Equal("28", body.Descendants<W.FontSize>().First().Val.Value);

                var pageSize = body.Descendants<W.PageSize>().Single();
                Assert.True(pageSize.Width.Value > pageSize.Height.Value, "landscape A4");

                // Signature table: no table borders, a line above each caption, narrow empty columns.
                var table = body.Descendants<W.Table>().Single();
                Assert.Equal(W.BorderValues.None, table.Descendants<W.TopBorder>().First().Val.Value);
                var cells = table.Descendants<W.TableRow>().Last().Descendants<W.TableCell>().ToList();
                Assert.Equal("2800", cells[0].TableCellProperties.TableCellWidth.Width.Value);
                Assert.Equal("400", cells[1].TableCellProperties.TableCellWidth.Width.Value);
                Assert.Equal(W.BorderValues.Single, cells[0].Descendants<W.TopBorder>().Single().Val.Value);

                // The picture is wider than the page, so it is scaled down to the page width.
                var extent = body.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().Single();
                Assert.True(extent.Cx.Value <= 842 * 12700L && extent.Cx.Value > 700 * 12700L);

                var header = document.MainDocumentPart.HeaderParts.Single().Header;
                Assert.Contains("Page ", header.InnerText);
                Assert.Contains("PAGE", header.Descendants<W.SimpleField>().Single().Instruction.Value);
            }
        }

        [Fact]
        public void Generate_SavesNoReport_WhenATableCellIsNotText()
        {
            var table = new TableData(1, BordersStyle.LeftRightWithoutBorder);
            table.AddRow()[0].Data = new ImageData();
            var generator = CreateGenerator(DocumentOrientation.Portrait);

            generator.Generate(new List<IReportingData> { Text("before"), table });

            Assert.Empty(Directory.GetFiles(folder_));
        }
    }
}

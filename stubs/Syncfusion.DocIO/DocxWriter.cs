// Stand-in for the Syncfusion DocIO library: writes the in-memory WordDocument of WordDocument.cs as a
// .docx file through the Open XML SDK (NuGet DocumentFormat.OpenXml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace Syncfusion.DocIO.DLS
{
    internal class DocxWriter
    {
        private const int TwipsPerPoint = 20;
        private const long EmuPerPoint = 12700;

        private readonly MainDocumentPart mainPart_;
        private readonly WordDocument document_;
        /// <summary>The part being written: the main document, a header or a footer.</summary>
        private OpenXmlPart part_;
        /// <summary>Pictures written so far; each drawing needs its own id.</summary>
        private uint drawingId_;

        private DocxWriter(MainDocumentPart mainPart, WordDocument document)
        {
            part_ = mainPart;
            mainPart_ = mainPart;
            document_ = document;
        }

        /// <summary>Reads the paragraph styles and the last section's page setup of a Word file.</summary>
        public static void ReadTemplate(WordDocument document, string fileName)
        {
            using (var package = WordprocessingDocument.Open(fileName, false))
            {
                var mainPart = package.MainDocumentPart;
                document.Sections.Clear();
                document.Styles.Clear();
                if (mainPart.StyleDefinitionsPart != null && mainPart.StyleDefinitionsPart.Styles != null)
                {
                    foreach (var style in mainPart.StyleDefinitionsPart.Styles.Elements<W.Style>())
                    {
                        if (style.Type != null && style.Type.Value == W.StyleValues.Paragraph && style.StyleName != null)
                        {
                            document.Styles.Add(new WParagraphStyle(style.StyleName.Val, style.StyleId));
                        }
                    }
                }

                var section = document.AddSection();
                var properties = mainPart.Document.Body.Elements<W.SectionProperties>().LastOrDefault();
                var size = properties == null ? null : properties.GetFirstChild<W.PageSize>();
                var margin = properties == null ? null : properties.GetFirstChild<W.PageMargin>();
                if (size != null && size.Width != null && size.Height != null)
                {
                    section.PageSetup.Orientation = size.Width.Value > size.Height.Value ? PageOrientation.Landscape : PageOrientation.Portrait;
                    section.PageSetup.PageSize = new System.Drawing.SizeF(size.Width.Value / (float)TwipsPerPoint, size.Height.Value / (float)TwipsPerPoint);
                }
                if (margin != null)
                {
                    if (margin.Top != null) section.PageSetup.Margins.Top = Math.Abs(margin.Top.Value) / (float)TwipsPerPoint;
                    if (margin.Bottom != null) section.PageSetup.Margins.Bottom = Math.Abs(margin.Bottom.Value) / (float)TwipsPerPoint;
                    if (margin.Left != null) section.PageSetup.Margins.Left = margin.Left.Value / (float)TwipsPerPoint;
                    if (margin.Right != null) section.PageSetup.Margins.Right = margin.Right.Value / (float)TwipsPerPoint;
                }
            }
        }

        public static void Write(WordDocument document, string fileName)
        {
            if (document.TemplatePath != null)
            {
                // A copy of the template keeps its styles, headers and footers; its body is replaced.
                File.Copy(document.TemplatePath, fileName, true);
            }
            using (var package = document.TemplatePath != null
                ? WordprocessingDocument.Open(fileName, true)
                : WordprocessingDocument.Create(fileName, WordprocessingDocumentType.Document))
            {
                W.SectionProperties templateSection = null;
                MainDocumentPart mainPart;
                W.Body body;
                if (document.TemplatePath != null)
                {
                    package.ChangeDocumentType(WordprocessingDocumentType.Document);
                    mainPart = package.MainDocumentPart;
                    body = mainPart.Document.Body;
                    templateSection = body.Elements<W.SectionProperties>().LastOrDefault();
                    body.RemoveAllChildren();
                }
                else
                {
                    mainPart = package.AddMainDocumentPart();
                    body = new W.Body();
                    mainPart.Document = new W.Document(body);
                }
                var writer = new DocxWriter(mainPart, document);

                for (int i = 0; i < document.Sections.Count; i++)
                {
                    WSection section = document.Sections[i];
                    body.Append(writer.Items(section.Items).ToList());
                    var sectionProperties = writer.SectionProperties(section);
                    if (templateSection != null && i == document.Sections.Count - 1)
                    {
                        foreach (var reference in templateSection.Elements<W.HeaderFooterReferenceType>().Reverse())
                        {
                            sectionProperties.PrependChild(reference.CloneNode(true));
                        }
                    }
                    if (i < document.Sections.Count - 1)
                    {
                        // Every section but the last ends with a paragraph that holds its properties.
                        body.Append(new W.Paragraph(new W.ParagraphProperties(sectionProperties)));
                    }
                    else
                    {
                        body.Append(sectionProperties);
                    }
                }
                mainPart.Document.Save();
            }
        }

        private W.SectionProperties SectionProperties(WSection section)
        {
            var setup = section.PageSetup;
            var properties = new W.SectionProperties();

            if (section.HeadersFooters.Header.Items.Count > 0)
            {
                var headerPart = mainPart_.AddNewPart<HeaderPart>();
                part_ = headerPart;
                headerPart.Header = new W.Header(Items(section.HeadersFooters.Header.Items).ToList());
                properties.Append(new W.HeaderReference { Type = W.HeaderFooterValues.Default, Id = mainPart_.GetIdOfPart(headerPart) });
            }
            if (section.HeadersFooters.Footer.Items.Count > 0)
            {
                var footerPart = mainPart_.AddNewPart<FooterPart>();
                part_ = footerPart;
                footerPart.Footer = new W.Footer(Items(section.HeadersFooters.Footer.Items).ToList());
                properties.Append(new W.FooterReference { Type = W.HeaderFooterValues.Default, Id = mainPart_.GetIdOfPart(footerPart) });
            }
            part_ = mainPart_;

            properties.Append(new W.PageSize
            {
                Width = (UInt32Value)(uint)Math.Round(setup.PageSize.Width * TwipsPerPoint),
                Height = (UInt32Value)(uint)Math.Round(setup.PageSize.Height * TwipsPerPoint),
                Orient = setup.Orientation == PageOrientation.Landscape ? W.PageOrientationValues.Landscape : W.PageOrientationValues.Portrait,
            });
            properties.Append(new W.PageMargin
            {
                Top = (int)(setup.Margins.Top * TwipsPerPoint),
                Bottom = (int)(setup.Margins.Bottom * TwipsPerPoint),
                Left = (UInt32Value)(uint)(setup.Margins.Left * TwipsPerPoint),
                Right = (UInt32Value)(uint)(setup.Margins.Right * TwipsPerPoint),
                Header = 720U,
                Footer = 720U,
                Gutter = 0U,
            });
            return properties;
        }

        private IEnumerable<OpenXmlElement> Items(IEnumerable<object> items)
        {
            foreach (var item in items)
            {
                var paragraph = item as WParagraph;
                if (paragraph != null)
                {
                    yield return Paragraph(paragraph);
                    foreach (var rtf in paragraph.Items.OfType<WRtf>())
                    {
                        yield return RtfChunk(rtf);
                    }
                }
                var table = item as WTable;
                if (table != null)
                {
                    yield return Table(table);
                    // Word needs a paragraph after a table that ends a cell or a header.
                    if (!(part_ is MainDocumentPart))
                    {
                        yield return new W.Paragraph();
                    }
                }
            }
        }

        /// <summary>RTF content goes in as an imported part that Word converts when it opens the file.</summary>
        private W.AltChunk RtfChunk(WRtf rtf)
        {
            var mainPart = part_ as MainDocumentPart;
            var headerPart = part_ as HeaderPart;
            var chunk = mainPart != null ? mainPart.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.Rtf)
                : headerPart != null ? headerPart.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.Rtf)
                : ((FooterPart)part_).AddAlternativeFormatImportPart(AlternativeFormatImportPartType.Rtf);
            using (var stream = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(rtf.Rtf)))
            {
                chunk.FeedData(stream);
            }
            return new W.AltChunk { Id = part_.GetIdOfPart(chunk) };
        }

        private W.Paragraph Paragraph(WParagraph paragraph)
        {
            var paragraphProperties = new W.ParagraphProperties(new W.Justification
            {
                Val = paragraph.ParagraphFormat.HorizontalAlignment == HorizontalAlignment.Right ? W.JustificationValues.Right
                    : paragraph.ParagraphFormat.HorizontalAlignment == HorizontalAlignment.Center ? W.JustificationValues.Center
                    : W.JustificationValues.Left,
            });
            var style = paragraph.StyleName == null ? null : document_.Styles.FindByName(paragraph.StyleName) as WParagraphStyle;
            if (style != null)
            {
                paragraphProperties.PrependChild(new W.ParagraphStyleId { Val = style.StyleId });
            }
            var result = new W.Paragraph(paragraphProperties);

            foreach (var item in paragraph.Items)
            {
                if (item is WTextRange)
                {
                    result.Append(TextRun((WTextRange)item));
                }
                else if (item is WPicture)
                {
                    result.Append(PictureRun((WPicture)item));
                }
                else if (item is WField)
                {
                    // The page number field, shown as 1 until Word updates it.
                    result.Append(new W.SimpleField(new W.Run(new W.Text("1"))) { Instruction = " PAGE " });
                }
            }
            return result;
        }

        private static W.Run TextRun(WTextRange range)
        {
            var format = range.CharacterFormat;
            var properties = new W.RunProperties();
            if (format.Bold)
            {
                properties.Append(new W.Bold());
            }
            if (format.UnderlineStyle == UnderlineStyle.Single)
            {
                properties.Append(new W.Underline { Val = W.UnderlineValues.Single });
            }
            properties.Append(new W.FontSize { Val = ((int)Math.Round(format.FontSize * 2)).ToString() });

            var run = new W.Run(properties);
            // Line breaks in the text become line breaks in the run.
            string[] lines = range.Text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    run.Append(new W.Break());
                }
                if (lines[i].Length > 0)
                {
                    run.Append(new W.Text(lines[i]) { Space = SpaceProcessingModeValues.Preserve });
                }
            }
            return run;
        }

        private W.Run PictureRun(WPicture picture)
        {
            ImagePart imagePart;
            if (part_ is HeaderPart)
            {
                imagePart = ((HeaderPart)part_).AddImagePart(ImagePartType.Png);
            }
            else if (part_ is FooterPart)
            {
                imagePart = ((FooterPart)part_).AddImagePart(ImagePartType.Png);
            }
            else
            {
                imagePart = mainPart_.AddImagePart(ImagePartType.Png);
            }
            using (var stream = new MemoryStream(picture.ImageBytes))
            {
                imagePart.FeedData(stream);
            }

            uint id = ++drawingId_;
            string name = "Picture " + id;
            long cx = (long)(picture.Width * picture.WidthScale / 100f * EmuPerPoint);
            long cy = (long)(picture.Height * picture.HeightScale / 100f * EmuPerPoint);

            var graphic = new A.Graphic(new A.GraphicData(
                new PIC.Picture(
                    new PIC.NonVisualPictureProperties(
                        new PIC.NonVisualDrawingProperties { Id = id, Name = name },
                        new PIC.NonVisualPictureDrawingProperties()),
                    new PIC.BlipFill(
                        new A.Blip { Embed = part_.GetIdOfPart(imagePart) },
                        new A.Stretch(new A.FillRectangle())),
                    new PIC.ShapeProperties(
                        new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }),
                        new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))
            { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" });

            var inline = new DW.Inline(
                new DW.Extent { Cx = cx, Cy = cy },
                new DW.EffectExtent { LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L },
                new DW.DocProperties { Id = id, Name = name },
                new DW.NonVisualGraphicFrameDrawingProperties(new A.GraphicFrameLocks { NoChangeAspect = true }),
                graphic)
            { DistanceFromTop = 0U, DistanceFromBottom = 0U, DistanceFromLeft = 0U, DistanceFromRight = 0U };

            return new W.Run(new W.Drawing(inline));
        }

        private W.Table Table(WTable table)
        {
            var borders = table.TableFormat.Borders;
            var result = new W.Table(new W.TableProperties(
                new W.TableBorders(
                    Border<W.TopBorder>(borders.Top),
                    Border<W.LeftBorder>(borders.Left),
                    Border<W.BottomBorder>(borders.Bottom),
                    Border<W.RightBorder>(borders.Right),
                    Border<W.InsideHorizontalBorder>(borders.Horizontal),
                    Border<W.InsideVerticalBorder>(borders.Vertical)),
                new W.TableLayout { Type = W.TableLayoutValues.Fixed }));

            var firstRow = table.Rows.FirstOrDefault();
            var grid = new W.TableGrid();
            if (firstRow != null)
            {
                foreach (var cell in firstRow.Cells)
                {
                    grid.Append(new W.GridColumn { Width = ((int)(cell.Width * TwipsPerPoint)).ToString() });
                }
            }
            result.Append(grid);

            foreach (var row in table.Rows)
            {
                var tableRow = new W.TableRow();
                foreach (var cell in row.Cells)
                {
                    var cellProperties = new W.TableCellProperties(new W.TableCellWidth
                    {
                        Width = ((int)(cell.Width * TwipsPerPoint)).ToString(),
                        Type = W.TableWidthUnitValues.Dxa,
                    });
                    var cellBorders = cell.CellFormat.Borders;
                    if (cellBorders.All.Any(b => b.IsSet))
                    {
                        var tableCellBorders = new W.TableCellBorders();
                        if (cellBorders.Top.IsSet) tableCellBorders.Append(Border<W.TopBorder>(cellBorders.Top));
                        if (cellBorders.Left.IsSet) tableCellBorders.Append(Border<W.LeftBorder>(cellBorders.Left));
                        if (cellBorders.Bottom.IsSet) tableCellBorders.Append(Border<W.BottomBorder>(cellBorders.Bottom));
                        if (cellBorders.Right.IsSet) tableCellBorders.Append(Border<W.RightBorder>(cellBorders.Right));
                        cellProperties.Append(tableCellBorders);
                    }

                    var tableCell = new W.TableCell(cellProperties);
                    tableCell.Append(Items(cell.Items).ToList());
                    // A cell must end with a paragraph.
                    if (!(tableCell.LastChild is W.Paragraph))
                    {
                        tableCell.Append(new W.Paragraph());
                    }
                    tableRow.Append(tableCell);
                }
                result.Append(tableRow);
            }
            return result;
        }

        private static T Border<T>(Border border) where T : W.BorderType, new()
        {
            return new T
            {
                Val = border.BorderType == BorderStyle.Single ? W.BorderValues.Single : W.BorderValues.None,
                Size = border.BorderType == BorderStyle.Single ? 4U : 0U,
                Space = 0U,
                Color = "auto",
            };
        }
    }
}

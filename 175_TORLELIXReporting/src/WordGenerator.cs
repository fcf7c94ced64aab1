/*
 * Renders a list of report data into a Word document with the Syncfusion DocIO library. Generate
 * sets up the page, hands the data to CreateContent, then writes the file and opens it. The
 * overridden Insert methods each add one kind of item: formatted text, a scaled picture, a header
 * or footer table, or a body table. They all use the document, section and current paragraph that
 * Generate creates, so they only work after Generate has set these up.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using TORLELIX.CommonDialog;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Reporting;
using Word = Syncfusion.DocIO.DLS;
using TORLELIX.Utility;

namespace TORLELIX.Reporting
{
  /// <summary>
  /// Builds one Word document with one A4 section, saved over ReportFullName and opened afterwards.
  /// The Insert methods write into the current paragraph, which footer and table insertion replace;
  /// header insertion restores it.
  /// </summary>
  public class WordGenerator : ReportingGenerator
  {
    /// <summary>
    /// Copies the target path and maps the orientation: Portrait stays portrait, and every other
    /// value becomes landscape.
    /// </summary>
    public WordGenerator(ReportingOption option)
    {
      ReportFullName = option.ReportingFileFullName;
      WordOrientation = option.Orientation == DocumentOrientation.Portrait ? PageOrientation.Portrait : PageOrientation.Landscape;
    }

    public override string ReportFullName { get; set; }

    private PageOrientation WordOrientation { get; set; }

    /// <summary>
    /// Any exception inside the try, including those from content creation, saving or opening, is
    /// logged and shown in a message box rather than rethrown.
    /// </summary>
    public override void Generate(List<IReportingData> reportingDatas)
    {
      try
      {
        Logger.DebugFormat("Word generating start.");

        wordDocument_ = new WordDocument();
        wordSection_ = wordDocument_.AddSection() as WSection;
        wordParagraph_ = wordSection_.AddParagraph();
        // 72 points is one inch of margin on every side.
        wordSection_.PageSetup.Margins.All = 72f;
        wordSection_.PageSetup.PageSize = PageSize.A4;
        wordSection_.PageSetup.Orientation = WordOrientation;

        CreateContent(reportingDatas);

        Logger.DebugFormat("Word generating : Document SaveAs()[{0}].", ReportFullName);

        // The document is first saved under a unique name next to the target: the full path, then
        // the current tick count, then .docx. Only after that save succeeds is an existing report
        // deleted and replaced by a copy, so a failed save leaves the previous file in place.
        var tmpDocFn = Path.GetFullPath(ReportFullName) + DateTime.Now.Ticks + ".docx";
        wordDocument_.Save(tmpDocFn, FormatType.Word2013);

        if (File.Exists(ReportFullName))
        {
          File.Delete(ReportFullName);
        }
        File.Copy(tmpDocFn, ReportFullName);
        File.Delete(tmpDocFn);

        Logger.DebugFormat("Word generating end.");
        // Opens the report from its final path, because the temporary file has already been
        // deleted.
        Process.Start(ReportFullName);
      }
      catch (Exception ex)
      {
        Logger.ErrorFormat("'{0}' word can't be created.[error: {1}] ", ReportFullName, ex.Message);
        CommonMessageBox.Show("Word can't be created.");
      }
    }

    public override void InsertText(IReportingData reportingData)
    {
      // Data that is not TextData is ignored without error.
      TextData reportingText = reportingData as TextData;
      if (reportingText != null)
      {
        WTextRange textRange = wordParagraph_.AppendText(reportingText.ReportText) as WTextRange;
        // Font size and bold are always copied, but underline is only switched on (single style),
        // never switched off.
        textRange.CharacterFormat.FontSize = reportingText.CharFormat.FontSize;
        textRange.CharacterFormat.Bold = reportingText.CharFormat.Bold;
        if (reportingText.CharFormat.UnderLine)
        {
          textRange.CharacterFormat.UnderlineStyle = UnderlineStyle.Single;
        }
      }
    }

    public override void InsertImage(IReportingData reportingData)
    {
      ImageData reportingImage = reportingData as ImageData;

      // Unlike InsertText, a missing or wrongly typed item throws here, and because this check is
      // outside the try, the exception reaches the caller.
      if (reportingImage == null)
      {
        throw new GsrException(ToString(), "The image data is null");
      }

      var imageFullName = reportingImage.ImageFullName;

      try
      {
        // A missing image file is skipped without error, and nothing is appended.
        if (File.Exists(imageFullName))
        {
          // The using block releases the file handle that Image.FromFile keeps open, which has to
          // happen before the File.Delete below can remove the image.
          using (var image = Image.FromFile(imageFullName))
          {
            var pic = wordParagraph_.AppendPicture(image) as WPicture;
            float dpiX;
            float dpiY;
            TORLELIX.Utility.ImageUtils.GetSystemDpi(out dpiX, out dpiY);
            float widthRatio = dpiX / TORLELIX.Utility.ImageUtils.DefaultDpi;
            float heightRatio = dpiY / TORLELIX.Utility.ImageUtils.DefaultDpi;
            // Gives the percentage of the image size that fits the page, adjusted by the screen
            // DPI relative to DefaultDpi. With equal DPIs, a page width of 600 and an image width
            // of 1200 give 600*100/1200 = 50.
            float paperWidthInPoint = wordSection_.PageSetup.PageSize.Width * ORIGINAL_SCALE / image.Width * widthRatio;
            float paperHeightInPoint = wordSection_.PageSetup.PageSize.Height * ORIGINAL_SCALE / image.Height * heightRatio;
            // Scales only when the image overflows in some direction, and applies the smaller
            // percentage to both axes to keep the aspect ratio; e.g. width 50 and height 80 give
            // 50 for both. An image that already fits keeps its full size.
            if (paperWidthInPoint < ORIGINAL_SCALE || paperHeightInPoint < ORIGINAL_SCALE)
            {
              if (paperWidthInPoint < paperHeightInPoint)
              {
                pic.WidthScale = paperWidthInPoint;
                pic.HeightScale = paperWidthInPoint;
              }
              else
              {
                pic.WidthScale = paperHeightInPoint;
                pic.HeightScale = paperHeightInPoint;
              }
            }
          }

          // The source image is consumed: it is deleted once it has been placed in the document.
          File.Delete(imageFullName);
        }
      }
      catch (Exception ex)
      {
        // A failed insertion is only logged, and the document goes on without the picture.
        Logger.ErrorFormat("Can not insert image '{0}' to document.[error: {1}] ", imageFullName, ex.Message);
      }
    }

    public override void InsertHeader(IReportingData reportingData)
    {
      HeaderData reportingHeader = reportingData as HeaderData;

      if (reportingHeader == null)
      {
        throw new GsrException(ToString(), "The header data is null");
      }

      var bodyParagraph = wordParagraph_;
      foreach (WSection section in wordDocument_.Sections)
      {
        HeaderFooter header = section.HeadersFooters.Header;

        IWTable table = header.AddTable();
        // One row with two borderless cells: the creation date on the left, and on the right the
        // page label followed by a page-number field.
        table.ResetCells(1, 2);
        table.TableFormat.Borders.BorderType = BorderStyle.None;

        WTableRow row = table.Rows[0];
        // While the header is filled, the current paragraph is inside it; the body paragraph is
        // restored afterwards.
        wordParagraph_ = row.Cells[0].AddParagraph();
        wordParagraph_.AppendText(reportingHeader.CreatingDate.ToShortDateString());
        wordParagraph_.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;

        wordParagraph_ = row.Cells[1].AddParagraph();
        wordParagraph_.AppendText(reportingHeader.Page);
        wordParagraph_.AppendField(reportingHeader.Page, FieldType.FieldPage);
        wordParagraph_.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Right;
      }
      wordParagraph_ = bodyParagraph;
    }

    public override void InsertFooter(IReportingData reportingData)
    {
      FooterData reportingFooter = reportingData as FooterData;

      if (reportingFooter == null)
      {
        throw new GsrException(ToString(), "The footer data is null");
      }

      // Uses the same two-cell layout as the header, built in each section's footer.
      foreach (WSection section in wordDocument_.Sections)
      {
        HeaderFooter footer = section.HeadersFooters.Footer;

        IWTable table = footer.AddTable();
        table.ResetCells(1, 2);
        table.TableFormat.Borders.BorderType = BorderStyle.None;

        WTableRow row = table.Rows[0];
        wordParagraph_ = row.Cells[0].AddParagraph();
        wordParagraph_.AppendText(reportingFooter.CreatingDate.ToShortDateString());
        wordParagraph_.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;

        wordParagraph_ = row.Cells[1].AddParagraph();
        wordParagraph_.AppendText(reportingFooter.Page);
        wordParagraph_.AppendField(reportingFooter.Page, FieldType.FieldPage);
        wordParagraph_.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Right;
      }
    }

    public override void InsertTable(IReportingData reportingData)
    {
      TableData tableData = reportingData as TableData;

      // A null or non-table item is skipped rather than thrown, unlike in the image, header and
      // footer methods.
      if (tableData == null)
      {
        return;
      }

      int columnCount = tableData.ColumnCount;
      int rowCount = tableData.Rows.Count();
      IWTable wordTable = wordSection_.AddTable();
      // The Word table is sized up front from the row count and ColumnCount, so its cells can then
      // be addressed by index.
      wordTable.ResetCells(rowCount, columnCount);

      //Insert rows and columns
      for (int r = 0; r < rowCount; r++)
      {
        for (int c = 0; c < columnCount; c++)
        {
          TableCell tableCell = tableData[r, c];
          // Cells without data stay blank, and so do text cells with null text. Any other data
          // type throws NotSupportedException, which stops filling the table.
          if (tableCell.Data != null)
          {
            if (tableCell.Data is TextData)
            {
              TextData tableText = tableCell.Data as TextData;
              if (tableText.ReportText != null)
              {
                wordTable[r, c].AddParagraph().AppendText(tableText.ReportText);
              }
            }
            else
            {
              ReportingGenerator.Logger.Error("Don't support insert this type data into table.");
              throw new NotSupportedException();
            }
          }
        }
      }

      SetTableStyle(wordTable, tableData);
      // A new body paragraph after the table makes later text land below the table, not in the
      // paragraph that came before it.
      wordParagraph_ = wordSection_.AddParagraph();
    }

    private static void SetTableStyle(IWTable table, TableData tableData)
    {
      SetBordersStyle(table, tableData.BordersStyle);
    }

    private static void SetBordersStyle(IWTable table, BordersStyle style)
    {
      Borders borders = table.TableFormat.Borders;

      switch (style)
      {
        // Keeps the top, bottom and inner lines and removes only the side borders.
        case BordersStyle.LeftRightWithoutBorder:
          {
            borders.Left.BorderType = BorderStyle.None;
            borders.Right.BorderType = BorderStyle.None;

            break;
          }

        // Removes every table line, then gives each cell whose last paragraph has visible text a
        // single top border. Cells with a paragraph are set to width 140, and cells with no
        // paragraph to width 20.
        case BordersStyle.Signature:
          {
            borders.Left.BorderType = BorderStyle.None;
            borders.Right.BorderType = BorderStyle.None;
            borders.Top.BorderType = BorderStyle.None;
            borders.Bottom.BorderType = BorderStyle.None;
            borders.Vertical.BorderType = BorderStyle.None;
            borders.Horizontal.BorderType = BorderStyle.None;
            foreach (WTableRow row in table.Rows)
            {
              foreach (WTableCell cell in row.Cells)
              {
                if (cell.LastParagraph == null)
                {
                  cell.Width = 20;
                }
                else
                {
                  if (!string.IsNullOrWhiteSpace(cell.LastParagraph.Text))
                  {
                    cell.CellFormat.Borders.Top.BorderType = BorderStyle.Single;
                  }
                  cell.Width = 140;
                }
              }
            }
            break;
          }
      }
    }

    /// <summary>
    /// Full size as a percentage; it serves both as the scale of an unscaled picture and as the
    /// threshold for fitting.
    /// </summary>
    private const int ORIGINAL_SCALE = 100;
    private WordDocument wordDocument_;
    private WSection wordSection_;
    private IWParagraph wordParagraph_;
  }
}

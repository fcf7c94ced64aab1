/*
 * Builds a Word report with Syncfusion DocIO from a list of reporting data items, saves it to the
 * configured path and then starts that file. Generate creates the document and one A4 section with
 * a current paragraph, then passes the items to CreateContent. The Insert methods write into the
 * document, section and current-paragraph fields, so they work only after Generate has created the
 * document. InsertText writes to whatever paragraph is current at the time. InsertHeader and
 * InsertFooter move that paragraph into a header or footer cell, and InsertTable moves it to a
 * fresh body paragraph after its table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;

using NORSAREX.Base;
using NORSAREX.Device.Interfaces.Reporting;
using NORSAREX.Logger;

namespace NORSAREX.Utilities.Reporting
{
    public class WordGenerator : ReportingGenerator
    {
        /// <summary>
        /// Any orientation other than Portrait, whatever its value, becomes Landscape.
        /// </summary>
        public WordGenerator(ReportingOption option)
        {
            ReportFullName = option.ReportingFileFullName;
            WordOrientation = option.Orientation == DocumentOrientation.Portrait
                ? PageOrientation.Portrait
                : PageOrientation.Landscape;
        }

        /// <summary>
        /// These three fields are null until Generate runs, and are replaced on every Generate
        /// call.
        /// </summary>
        private WordDocument wordDocument_;
        private WSection wordSection_;
        /// <summary>
        /// InsertText appends here, so consecutive text items run on inside the same paragraph
        /// until another method reassigns this field.
        /// </summary>
        private IWParagraph wordParagraph_;

        public sealed override string ReportFullName { get; set; }
        private PageOrientation WordOrientation { get; set; }

        /// <summary>
        /// Returns false after logging any exception from building, saving, copying or starting the
        /// file, so a report that was saved but could not be opened still reports failure.
        /// </summary>
        public override bool Generate(List<IReportingData> reportingDatas)
        {
            try
            {
                LcLogger.DebugFormat(ToString(), "Word generating start.");
                wordDocument_ = new WordDocument();
                wordSection_ = wordDocument_.AddSection() as WSection;
                // If the new section is not a WSection, page setup and the first paragraph are
                // skipped.
                if(null != wordSection_)
                {
                    wordParagraph_ = wordSection_.AddParagraph();
                    // Get the section and set the page settings
                    wordSection_.PageSetup.Margins.All = 72;
                    // The margins of 72 points are one inch on every side.
                    wordSection_.PageSetup.PageSize = PageSize.A4;
                    wordSection_.PageSetup.Orientation = WordOrientation;
                }
                CreateContent(reportingDatas);
                LcLogger.DebugFormat("Word generating : Document SaveAs()[{0}].", ReportFullName);
                // The temporary name appends the tick count and ".docx" to the full target path,
                // so "rep.docx" becomes something like "rep.docx638000000000000000.docx" in the
                // same folder. An existing report is therefore replaced only after the new save
                // has succeeded.
                var stemp = Path.GetFullPath(ReportFullName) + DateTime.Now.Ticks + ".docx";
                wordDocument_.Save(stemp, FormatType.Word2010);
                // File.Copy without the overwrite flag throws if the target exists, so the old
                // report is deleted first.
                if(File.Exists(ReportFullName))
                {
                    File.Delete(ReportFullName);
                }
                File.Copy(stemp, ReportFullName);
                File.Delete(stemp);
                LcLogger.DebugFormat(ToString(),"Word generating end.");
                Process.Start(ReportFullName);
            }
            catch(Exception ex)
            {
                LcLogger.ErrorFormat("'{0}' word can't be created.[error: {1}] ", ReportFullName, ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Items that are not TextData are ignored, unlike the header and footer methods, which
        /// throw.
        /// </summary>
        public override void InsertText(IReportingData reportingData)
        {
            var textData = reportingData as TextData;
            if(null == textData)
            {
                return;
            }

            var word = wordParagraph_.AppendText(textData.ReportText) as WTextRange;
            if(null == word)
            {
                return;
            }
            word.CharacterFormat.FontSize = textData.CharFormat.FontSize;
            word.CharacterFormat.Bold = textData.CharFormat.Bold;
            // Underline is only switched on; a false flag leaves the style's default.
            if(textData.CharFormat.UnderLine)
            {
                word.CharacterFormat.UnderlineStyle = Syncfusion.DocIO.DLS.UnderlineStyle.Single;
            }
        }

        /// <summary>
        /// Throws LcException for any item that is not HeaderFooterData. For every section it adds
        /// another borderless one-row, two-cell table, so calling it twice stacks two tables.
        /// </summary>
        public override void InsertHeader(IReportingData reportingData)
        {
            var headerData = reportingData as HeaderFooterData;
            if(null == headerData)
            {
                throw new LcException(ToString(), "The header data is null");
            }
            foreach(WSection section in wordDocument_.Sections)
            {
                //Add a table in header
                var table = section.HeadersFooters.Header.AddTable();
                table.ResetCells(1, 2);
                table.TableFormat.Borders.BorderType = BorderStyle.None;
 
                //Update cell values
                var row = table.Rows[0];

                //Left aligned text in the first cell
                wordParagraph_ = row.Cells[0].AddParagraph();
                wordParagraph_.AppendText(headerData.CreatingDate.ToShortDateString());
                wordParagraph_.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;
 
                //Page text with page field in right aligned text
                wordParagraph_ = row.Cells[1].AddParagraph();
                wordParagraph_.AppendText(headerData.Page);
                // The PAGE field renders the current page number after the Page label text.
                wordParagraph_.AppendField(headerData.Page, FieldType.FieldPage);
                wordParagraph_.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Right;
            }
        }

        /// <summary>
        /// Mirrors InsertHeader, placing the date and page number table in each section's footer
        /// instead.
        /// </summary>
        public override void InsertFooter(IReportingData reportingData)
        {
            var footerData = reportingData as HeaderFooterData;
            if(null == footerData)
            {
                throw new LcException(ToString(), "The footer data is null");
            }
            foreach(WSection section in wordDocument_.Sections)
            {
                //Add a table in footer
                var table = section.HeadersFooters.Footer.AddTable();
                table.ResetCells(1, 2);
                table.TableFormat.Borders.BorderType = BorderStyle.None;

                //Update cell values
                var row = table.Rows[0];

                //Left aligned text in the first cell
                wordParagraph_ = row.Cells[0].AddParagraph();
                wordParagraph_.AppendText(footerData.CreatingDate.ToShortDateString());
                wordParagraph_.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;

                //Page text with page field in right aligned text
                wordParagraph_ = row.Cells[1].AddParagraph();
                wordParagraph_.AppendText(footerData.Page);
                wordParagraph_.AppendField(footerData.Page, FieldType.FieldPage);
                wordParagraph_.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Right;
            }
        }

        /// <summary>
        /// Builds a rows-by-ColumnCount grid in the body section and marks the first row as a
        /// header row. Null cells or cells without data are left empty.
        /// </summary>
        public override void InsertTable(IReportingData reportingData)
        {
            var tableData = reportingData as TableData;
            if(null == tableData)
            {
                return;
            }
            int columns = tableData.ColumnCount;
            int rows = tableData.Rows.Count();

            IWTable table = wordSection_.AddTable();
            table.ResetCells(rows, columns);
            // With zero rows FirstRow would have nothing to point to, so this line relies on at
            // least one row.
            table.FirstRow.IsHeader = true;

            for(int i = 0; i < rows; ++i)
            {
                for(int j = 0; j < columns; ++j)
                {
                    var cell = tableData[i, j];
                    if(null == cell || null == cell.Data)
                    {
                        continue;
                    }

                    var cellTextData = cell.Data as TextData;
                    if(null != cellTextData)
                    {
                        var textData = cellTextData;
                        if(null != textData.ReportText)
                        {
                            table[i, j].AddParagraph().AppendText(textData.ReportText);
                        }
                    }
                    else
                    {
                        // A non-text cell aborts the whole insert, leaving the partly filled table
                        // already added to the section.
                        LcLogger.Error(ToString(), "Don't support insert this type data into table.");
                        throw new NotSupportedException();
                    }
                }
            }

            SetTableStyle(table, tableData);
            // Starts a new body paragraph so text inserted afterwards appears below the table
            // rather than in the paragraph before it.
            wordParagraph_ = wordSection_.AddParagraph();
        }

        private static void SetTableStyle(IWTable table, TableData tableData)
        {
            SetBordersStyle(table, tableData.BordersStyle);
        }

        /// <summary>
        /// Styles other than None and All leave the library's default borders.
        /// </summary>
        private static void SetBordersStyle(IWTable table, BordersStyle style)
        {
            var borders = table.TableFormat.Borders;
            switch(style)
            {
                // Only the outer left and right borders are removed; top, bottom and inner lines
                // stay.
                case BordersStyle.None:
                {
                    borders.Left.BorderType = BorderStyle.None;
                    borders.Right.BorderType = BorderStyle.None;
                }
                    break;
                // Clears every table border, then draws a single top line only over cells whose
                // last paragraph has visible text. Those cells get a width of 140 points.
                case BordersStyle.All:
                {
                    borders.Left.BorderType = BorderStyle.None;
                    borders.Right.BorderType = BorderStyle.None;
                    borders.Top.BorderType = BorderStyle.None;
                    borders.Bottom.BorderType = BorderStyle.None;
                    borders.Vertical.BorderType = BorderStyle.None;
                    borders.Horizontal.BorderType = BorderStyle.None;
                    foreach(WTableRow row in table.Rows)
                    {
                        foreach(WTableCell cell in row.Cells)
                        {
                            // A cell with no paragraph is narrowed to 20 and gets no line.
                            if(null == cell.LastParagraph)
                            {
                                cell.Width = 20;
                                continue;
                            }
                            if(!string.IsNullOrWhiteSpace(cell.LastParagraph.Text))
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
}

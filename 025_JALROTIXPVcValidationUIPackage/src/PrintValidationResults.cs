/*
 * Prints or previews the visible columns of a DataGridView as a landscape table with a title, a
 * timestamp, a shaded header row and a centred "page of pages" footer. Print_DataGridView stores
 * the grid and title in static fields and attaches BeginPrint and PrintPage to one shared static
 * PrintDocument. BeginPrint resets all paging state, so the preview pass and a later real print
 * each start again at row 0. PrintPage then draws rows from m_RowPos onward until the page is
 * full, and it works out column positions on page 1. DrawFooter uses the row count from page 1 to
 * work out the total page count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace JALROTIX.PVcValidationUIPackage
{                      
    internal class PrintValidationResults
    {
        private static StringFormat m_StrFormat;
        /// <summary>
        /// These three lists are indexed by position among visible columns, not by grid column
        /// index, so that the header loop and the cell loop stay in step.
        /// </summary>
        private static ArrayList m_ColumnLefts = new ArrayList();
        private static ArrayList m_ColumnWidths = new ArrayList();
        private static ArrayList m_ColumnTypes = new ArrayList();
        /// <summary>
        /// m_RowPos persists across PrintPage calls, so each page resumes at the first row not yet
        /// drawn.
        /// </summary>
        private static int m_RowPos, m_RowsPerPage, m_PageNo, m_HeaderHeight, m_CellHeight;
        private static bool m_NewPage;
        /// <summary>
        /// A single static document is shared by every call, which is why handlers are detached
        /// after each use.
        /// </summary>
        private static PrintDocument printDoc = new PrintDocument();
        private static DataGridView dgv;
        private static String m_PrintTitle = "";
        public static void Print_DataGridView(DataGridView dgv1, string applicationName)
        {
            try
            {
                dgv = dgv1;
                m_PrintTitle = PVcValidationUIPkgStrRes.ValidationResults + " - " + applicationName;
                // Zeroed here so a stale count from an earlier print can't reach the footer before
                // BeginPrint runs.
                m_RowsPerPage = 0;
                //Create the print preview dialog
                PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();

                printPreviewDialog1.Document = printDoc;

                // Landscape gives the fixed 1005-unit total column width more room than portrait
                // would.
                printPreviewDialog1.Document.DefaultPageSettings.Landscape = true;
                printPreviewDialog1.Document.DefaultPageSettings.Color = true;
                printPreviewDialog1.StartPosition = FormStartPosition.CenterScreen;

                //When the document's printing begins, handle the document's BeginPrint event
                printDoc.BeginPrint += new PrintEventHandler(PrintDoc_BeginPrint);

                //When each page of the document prints, handle the document's PrintPage event
                printDoc.PrintPage += new PrintPageEventHandler(PrintDoc_PrintPage);

                // Show the preview
                if (printPreviewDialog1.ShowDialog() == DialogResult.OK)
                {
                    //Print the document
                    printDoc.Print();
                }
                // Without detaching, each later call would add another handler pair, and every
                // page would be drawn once per call made so far.
                printDoc.BeginPrint -= new PrintEventHandler(PrintDoc_BeginPrint);
                printDoc.PrintPage -= new PrintPageEventHandler(PrintDoc_PrintPage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs at the start of each print pass, including the one the preview dialog makes, and
        /// restores all paging state.
        /// </summary>
        private static void PrintDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            try
            {
                m_StrFormat = new StringFormat();
                m_StrFormat.Alignment = StringAlignment.Near;
                m_StrFormat.LineAlignment = StringAlignment.Center;
                // Text is left-aligned, centred vertically in its cell, and cut with an ellipsis
                // when it overflows the column width.
                m_StrFormat.Trimming = StringTrimming.EllipsisCharacter;


                m_ColumnLefts.Clear();
                m_ColumnWidths.Clear();
                m_ColumnTypes.Clear();
                m_CellHeight = 32;
                m_RowsPerPage = 0;
                // Widths are in hundredths of an inch and are given to visible columns in display
                // order.
                int[] defaultColumnWidths = { 25, 125, 800, 55 };


                m_ColumnWidths.AddRange(defaultColumnWidths);
               
                m_PageNo = 1;
                m_NewPage = true;
                m_RowPos = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The page is full once the next row's bottom would reach the bottom margin, at which
        /// point HasMorePages asks for another call.
        /// </summary>
        private static void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            int iTmp;
            //	Unit is typically 1/100 inch
            //	**MarginBounds** is the area defined by the page margins
            int y = e.MarginBounds.Top;
            int left = e.MarginBounds.Left;
            try
            {
                // Column positions are built once per pass. With a left margin of 100 the lefts
                // come out as 100, 125, 250 and 1050.
                if (m_PageNo == 1)
                {
                    int i = 0;
                    foreach (DataGridViewColumn gridCol in dgv.Columns)
                    {
                        if (gridCol.Visible)
                        {
                            iTmp = (int)m_ColumnWidths[i];
                            SizeF sizef = e.Graphics.MeasureString(gridCol.HeaderText, gridCol.InheritedStyle.Font, iTmp);
                            // This is overwritten by each visible column, so the last one's
                            // wrapped header height plus 11 sets the header row height.
                            m_HeaderHeight = (int)sizef.Height + 11;
                            m_ColumnLefts.Add(left);
                            m_ColumnTypes.Add(gridCol.GetType());
                            left += iTmp;

                            i++;
                        }
                    }
                }

                // A row that doesn't fit stays at m_RowPos and becomes the first row of the next
                // page.
                while (m_RowPos <= dgv.Rows.Count - 1)
                {
                    DataGridViewRow GridRow = dgv.Rows[m_RowPos];

                    // Example: with Top 100 and Height 650, a row starting at y 720 would end at
                    // 752, which passes 750, so a new page begins.
                    if (y + m_CellHeight >= e.MarginBounds.Height + e.MarginBounds.Top)
                    {
                        DrawFooter(e, m_RowsPerPage);
                        m_NewPage = true;
                        m_PageNo++;
                        e.HasMorePages = true;
                        return;
                    }
                    else
                    {

                        if (m_NewPage)
                        {
                            // Draw Header 

                            e.Graphics.DrawString(m_PrintTitle, new Font(dgv.Font, FontStyle.Bold), Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top - e.Graphics.MeasureString(m_PrintTitle, new Font(dgv.Font, FontStyle.Bold), e.MarginBounds.Width).Height - 13);

                            // The timestamp is right-aligned on the title's baseline: its left
                            // edge is Left plus the margin width minus the string's width.
                            String date = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToShortTimeString();
                            e.Graphics.DrawString(date, new Font(dgv.Font, FontStyle.Bold), Brushes.Black, e.MarginBounds.Left + (e.MarginBounds.Width - e.Graphics.MeasureString(date, new Font(dgv.Font, FontStyle.Bold), e.MarginBounds.Width).Width), e.MarginBounds.Top - e.Graphics.MeasureString(m_PrintTitle, new Font(new Font(dgv.Font, FontStyle.Bold), FontStyle.Bold), e.MarginBounds.Width).Height - 13);

                            // The header row starts exactly at the top margin, and the title and
                            // date sit 13 units above it.
                            y = e.MarginBounds.Top;
                            iTmp = 0;
                            foreach (DataGridViewColumn GridCol in dgv.Columns)
                            {
                                if (GridCol.Visible)
                                {
                                    e.Graphics.FillRectangle(new SolidBrush(Color.LightGray), new Rectangle((int)m_ColumnLefts[iTmp], y, (int)m_ColumnWidths[iTmp], m_HeaderHeight));

                                    e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)m_ColumnLefts[iTmp], y, (int)m_ColumnWidths[iTmp], m_HeaderHeight));

                                    e.Graphics.DrawString(GridCol.HeaderText, GridCol.InheritedStyle.Font, new SolidBrush(GridCol.InheritedStyle.ForeColor), new RectangleF((int)m_ColumnLefts[iTmp] + 1, y, (int)m_ColumnWidths[iTmp], m_HeaderHeight), m_StrFormat);
                                    iTmp++;
                                }
                            }
                            m_NewPage = false;
                            y += m_HeaderHeight;

                        }
                        // Draw Columns                 
                        iTmp = 0;
                        // Cells are drawn only for column types captured on page 1. Other column
                        // types get a border but no content.
                        foreach (DataGridViewCell Cel in GridRow.Cells)
                        {
                            if (Cel.OwningColumn.Visible)
                            {
                                if (((System.Type)m_ColumnTypes[iTmp]).Name == "DataGridViewTextBoxColumn")
                                {


                                    e.Graphics.DrawString(Cel.Value.ToString(), Cel.InheritedStyle.Font, new SolidBrush(Cel.InheritedStyle.ForeColor), new RectangleF((int)m_ColumnLefts[iTmp] + 1, y, (int)m_ColumnWidths[iTmp], m_CellHeight), m_StrFormat);
                                }
                                else if (((System.Type)m_ColumnTypes[iTmp]).Name == "DataGridViewImageColumn")
                                {
                                    Rectangle r1 = new Rectangle((int)m_ColumnLefts[iTmp], y, (int)m_ColumnWidths[iTmp], m_CellHeight);
                                    Size s = ((Image)Cel.FormattedValue).Size;
                                    // Images are drawn at their own size and centred in the cell.
                                    // A 16-pixel image in the 25-wide column is offset by
                                    // (25-16)/2 = 4 with integer division, and vertically by
                                    // (32-16)/2 = 8.
                                    e.Graphics.DrawImage((Image)Cel.FormattedValue, new Rectangle((int)m_ColumnLefts[iTmp] + ((r1.Width - s.Width) / 2), y + (r1.Height - s.Height) / 2, ((Image)Cel.FormattedValue).Width, ((Image)Cel.FormattedValue).Height));
                                }
                                e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)m_ColumnLefts[iTmp], y, (int)m_ColumnWidths[iTmp], m_CellHeight));
                                iTmp++;
                            }
                        }
                        y += m_CellHeight;
                        m_RowPos++;
                        // Only page 1 is counted, and its capacity stands in for every page when
                        // DrawFooter works out the total.
                        if (m_PageNo == 1)
                        {
                            m_RowsPerPage += 1;
                        }
                    }
                }
                // An empty grid draws nothing and gets no footer, which also keeps DrawFooter from
                // dividing by zero.
                if (m_RowsPerPage == 0)
                    return;
                DrawFooter(e, m_RowsPerPage);
                e.HasMorePages = false;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The footer is drawn 31 units below the bottom margin and centred across the margin
        /// width.
        /// </summary>
        private static void DrawFooter(PrintPageEventArgs e, int rowsPerPage)
        {
            double cnt = (double)dgv.Rows.Count;
            // Example: 45 rows with 18 fitting on page 1 gives Ceiling(2.5) = 3, so the second
            // page reads "2 of 3".
            String pageNo = m_PageNo.ToString() + " of " + Math.Ceiling((double)(cnt / rowsPerPage)).ToString(CultureInfo.CurrentCulture);
            e.Graphics.DrawString(pageNo, dgv.Font, Brushes.Black, e.MarginBounds.Left + (e.MarginBounds.Width - e.Graphics.MeasureString(pageNo, dgv.Font, e.MarginBounds.Width).Width) / 2, e.MarginBounds.Top + e.MarginBounds.Height + 31);
        }
    }
}

/*
 * Shows the circuit board wiring changes the wizard needs up to this page and prints them. When
 * the page becomes visible, it asks the owning wizard for the changes, sorts them and writes them
 * into a read-only rich text box under bold section numbers. When printing, the first page gets a
 * centered title and the required-changes label, and then the rich text box prints successive
 * character ranges. NextChar, PrevChar, the page counter and the header flag carry state between
 * PrintDocumentPage calls and are reset after the last page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace PFDCStartupWizard.PFDC_CircuitBoard_Page {
  public class PFDC_CircuitBoard_Page : PFDC_WizardPage {
    private bool m_bPrintedHeader;
    private int NextChar;
    private int PrevChar;
    private int VerifyNotPrintingTooManyPages;
    protected override void OnVisibleChanged(EventArgs e) {
      if (Visible) {
        Dictionary<CircuitBoardChanges, string> lst = (Wizard as PFDCStartupWizard).GetCircuitBoardWiringPriorToPage(this);
        Image image = My.Resources.Resources.control_board;
        Font largeFont = new Font("Arial", Math.Max(11, Font.Size + 2), FontStyle.Bold);
        exRichTextBox1.Clear();
        exRichTextBox1.AppendImage(image);
        exRichTextBox1.AppendText(Environment.NewLine);
        int section = -1;
        List<CircuitBoardChanges> keyList = new List<CircuitBoardChanges>(lst.Count);
        keyList.AddRange(lst.Keys);
        // Sorting keeps changes of the same section next to each other, so each section number is
        // written once.
        keyList.Sort();
        foreach (CircuitBoardChanges change in keyList) {
          // Integer division groups hash codes by hundreds: 305 and 312 both give section 3, so
          // the second is indented with a tab instead of getting a new heading.
          if (section != change.GetHashCode() / 100) {
            section = change.GetHashCode() / 100;
            exRichTextBox1.AppendTextAsRtf(" " + section.ToString() + " ", largeFont, Color.White, Color.Black);
            exRichTextBox1.AppendTextAsRtf(" - ", Font, ForeColor, Color.Transparent);
          } else {
            exRichTextBox1.AppendTextAsRtf("\t", Font, ForeColor, Color.Transparent);
          }
          exRichTextBox1.AppendTextAsRtf(lst[change], Font, ForeColor, Color.Transparent);
          exRichTextBox1.AppendText(Environment.NewLine);
        }
      }
      // This runs on hide as well as show, so the box always starts at the top.
      exRichTextBox1.SelectionLength = 0;
      exRichTextBox1.SelectionStart = 0;
      exRichTextBox1.ScrollToCaret();
      base.OnVisibleChanged(e);
    }

    public override void PrintDocumentPage(object sender, PrintPageEventArgs e) {
      if (!m_bPrintedHeader) {
        m_bPrintedHeader = true;
        StringFormat stringFormat1 = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoClip);
        stringFormat1.Trimming = StringTrimming.Word;
        StringFormat stringFormat2 = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
        stringFormat2.Trimming = StringTrimming.Word;
        RectangleF layoutRectangle = e.MarginBounds;
        int chars, lines;
        Font font = new Font(Font.Name, Font.Size + 5, FontStyle.Bold);
        // NoWrap measures the title as a single line, and chars reports how much of it fits in the
        // margin width.
        SizeF stringSize = e.Graphics.MeasureString(TreeItemText, font, layoutRectangle.Size, stringFormat2, out chars, out lines);
        if (chars <= 0) {
          e.HasMorePages = false;
          throw new Exception(My.Resources.PFDC_CircuitBoard_Page2.print_title_error.ToString());
        }
        // Moves X by half the free width, for example (600 - 200) / 2 = 200, which centers the
        // title.
        layoutRectangle.X += (layoutRectangle.Width - stringSize.Width) / 2;
        e.Graphics.DrawString(TreeItemText.Substring(0, chars), font, Brushes.Black, layoutRectangle, stringFormat2);
        layoutRectangle = e.MarginBounds;
        // The label's area starts 1.5 title heights below the top margin.
        layoutRectangle.Height -= stringSize.Height * 1.5f;
        layoutRectangle.Y += stringSize.Height * 1.5f;
        font = new Font(Font.Name, Font.Size + 2, FontStyle.Bold);
        stringSize = e.Graphics.MeasureString(RequiredChangesLabel.Text, font, layoutRectangle.Size, stringFormat1, out chars, out lines);
        // The label may wrap but must fit whole, or printing stops with an error.
        if (chars < RequiredChangesLabel.Text.Length) {
          e.HasMorePages = false;
          throw new Exception(My.Resources.PFDC_CircuitBoard_Page2.print_title_error.ToString());
        }
        e.Graphics.DrawString(RequiredChangesLabel.Text, font, Brushes.Black, layoutRectangle, stringFormat1);
        layoutRectangle.Y += stringSize.Height * 1.5f;
        // The rich text box starts its first-page content below the header by this offset from the
        // top margin.
        exRichTextBox1.PrintingPageReducedTopMargin = (int)(layoutRectangle.Y - e.MarginBounds.Y);
      }
      PrevChar = NextChar;
      // Print returns the index where the next page should start, and PrevChar keeps the old index
      // to detect a page that made no progress.
      NextChar = exRichTextBox1.Print(NextChar, exRichTextBox1.Text.Length, e);
      VerifyNotPrintingTooManyPages += 1;
      // The counter reaches 6 on the sixth call, so at most six pages are printed.
      if (VerifyNotPrintingTooManyPages <= 5 && NextChar < exRichTextBox1.Text.Length && NextChar != PrevChar) {
        e.HasMorePages = true;
      } else {
        // Resetting here makes the next print job start again at character 0 with the header.
        e.HasMorePages = false;
        NextChar = 0;
        VerifyNotPrintingTooManyPages = 0;
        m_bPrintedHeader = false;
      }
    }

    public PFDC_CircuitBoard_Page() {
      InitializeComponent();
    }
    //Required by the Windows Form Designer
    private System.ComponentModel.IContainer components;
    internal System.Windows.Forms.Label Label1;
    protected System.Windows.Forms.Label RequiredChangesLabel;
    private Khendys.Controls.ExRichTextBox exRichTextBox1;

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough()]protected override void Dispose(bool disposing) {
      if (disposing) {
        if ((components != null)) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_CircuitBoard_Page));
      this.Label1 = new System.Windows.Forms.Label();
      this.RequiredChangesLabel = new System.Windows.Forms.Label();
      this.exRichTextBox1 = new Khendys.Controls.ExRichTextBox();
      this.SuspendLayout();
      //
      //Label1
      //
      resources.ApplyResources(this.Label1, "Label1");
      this.Label1.Name = "Label1";
      //
      //RequiredChangesLabel
      //
      resources.ApplyResources(this.RequiredChangesLabel, "RequiredChangesLabel");
      this.RequiredChangesLabel.Name = "RequiredChangesLabel";
      //
      //exRichTextBox1
      //
      this.exRichTextBox1.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.exRichTextBox1, "exRichTextBox1");
      this.exRichTextBox1.HiglightColor = System.Drawing.SystemColors.Window;
      this.exRichTextBox1.Name = "exRichTextBox1";
      this.exRichTextBox1.ReadOnly = true;
      this.exRichTextBox1.TextColor = System.Drawing.SystemColors.WindowText;
      //
      //PFDC_CircuitBoard_Page
      //
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.exRichTextBox1);
      this.Controls.Add(this.RequiredChangesLabel);
      this.Controls.Add(this.Label1);
      this.Name = "PFDC_CircuitBoard_Page";
      this.ShowToolBar = true;
      this.ResumeLayout(false);
    }
  }
}

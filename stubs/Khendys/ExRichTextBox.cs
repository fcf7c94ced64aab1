// Stands in for Khendys.Controls.ExRichTextBox, an outside rich text box (no registry serves it):
// a RichTextBox that appends images and coloured text, and prints a range of its text onto a page.
// Only the members the PowerFlex DC wizard calls.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Khendys.Controls
{
    public class ExRichTextBox : RichTextBox
    {
        /// <summary>The colour of text appended without one.</summary>
        public Color TextColor { get; set; } = SystemColors.WindowText;

        /// <summary>The background of text appended without one.</summary>
        public Color HiglightColor { get; set; } = SystemColors.Window;

        /// <summary>How much less top margin the next printed page has (a heading took it).</summary>
        public int PrintingPageReducedTopMargin { get; set; }

        /// <summary>Appends an image at the end of the text (through the clipboard, as a paste).</summary>
        public void AppendImage(Image image)
        {
            if (image == null) return;
            Select(TextLength, 0);
            IDataObject saved = Clipboard.GetDataObject();
            try
            {
                Clipboard.SetImage(image);
                ReadOnly = false;
                Paste();
            }
            catch (Exception)
            {
                // Without a clipboard the image is left out; the text still follows.
            }
            finally
            {
                ReadOnly = true;
                if (saved != null) Clipboard.SetDataObject(saved);
            }
        }

        /// <summary>Appends text in the given font and colours (Transparent: the box's own).</summary>
        public void AppendTextAsRtf(string text, Font font, Color textColor, Color backColor)
        {
            int start = TextLength;
            AppendText(text);
            Select(start, text.Length);
            SelectionFont = font;
            SelectionColor = textColor == Color.Transparent ? TextColor : textColor;
            SelectionBackColor = backColor == Color.Transparent ? BackColor : backColor;
            Select(TextLength, 0);
        }

        /// <summary>Prints the text from charFrom as far as it fits the page's margins and returns
        /// the first character not printed.</summary>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            Rectangle area = e.MarginBounds;
            area.Y -= PrintingPageReducedTopMargin;
            area.Height += PrintingPageReducedTopMargin;
            string rest = Text.Substring(Math.Min(charFrom, Text.Length), Math.Max(0, Math.Min(charTo, Text.Length) - charFrom));
            int chars, lines;
            e.Graphics.MeasureString(rest, Font, area.Size, StringFormat.GenericTypographic, out chars, out lines);
            e.Graphics.DrawString(rest.Substring(0, chars), Font, new SolidBrush(ForeColor), area, StringFormat.GenericTypographic);
            PrintingPageReducedTopMargin = 0;
            return charFrom + chars;
        }
    }
}

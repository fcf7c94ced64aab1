using System;
using System.Windows.Forms;

namespace ZalveLia.Workbench.RtfText
{
    /// <summary>
    /// A rich text value as the property grid edits it: the text is kept as RTF or as plain text,
    /// and each change is handed to the owner through the setter given at construction.
    /// </summary>
    public class RtfText
    {
        private const string RtfHeader = @"{\rtf";
        private readonly Action<string> setter;
        private string text;

        public RtfText(string text, Action<string> setter)
        {
            this.text = text;
            this.setter = setter;
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                setter?.Invoke(value);
            }
        }

        /// <summary>
        /// The text as RTF: RTF text is returned as it is, plain text is converted.
        /// </summary>
        public string RtfTextString
        {
            get
            {
                return text != null && text.TrimStart().StartsWith(RtfHeader, StringComparison.Ordinal) ? text : ConvertToRtf(text);
            }
        }

        public static string ConvertToRtf(string plainText)
        {
            using (var box = new RichTextBox())
            {
                box.Text = plainText ?? string.Empty;
                return box.Rtf;
            }
        }

        public override string ToString()
        {
            return text;
        }
    }
}

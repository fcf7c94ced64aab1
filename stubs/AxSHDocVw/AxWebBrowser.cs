// Stand-in for the web browser ActiveX control's Windows Forms interop (AxSHDocVw.AxWebBrowser). The
// browser engine is not rebuilt: Navigate reads a local HTML file and shows its text, without the
// markup, in a read-only text box, one line per paragraph, table row or line break. Only the
// members that the firewall utility calls are here.
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxSHDocVw
{
    public class AxWebBrowser : UserControl, ISupportInitialize
    {
        private readonly TextBox text = new TextBox();

        public AxWebBrowser()
        {
            this.text.Multiline = true;
            this.text.ReadOnly = true;
            this.text.ScrollBars = ScrollBars.Both;
            this.text.WordWrap = false;
            this.text.Dock = DockStyle.Fill;
            this.Controls.Add(this.text);
        }

        /// <summary>
        /// Saved state of the ActiveX control; nothing of it is used here.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// As on the ActiveX host, right-to-left reading is a yes or no.
        /// </summary>
        public new bool RightToLeft { get; set; }

        /// <summary>
        /// The text shown of the last page.
        /// </summary>
        public string DocumentText { get { return this.text.Text; } }

        public void Navigate(string url, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
        {
            string path = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
            this.text.Text = TextOf(File.ReadAllText(path));
        }

        /// <summary>
        /// The text of an HTML page: scripts and styles dropped, white space folded, block ends as line ends, cells tab-separated, tags removed.
        /// </summary>
        public static string TextOf(string html)
        {
            string s = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\s+", " ");
            s = Regex.Replace(s, @"\s*<(br|/p|/tr|/h\d|/li|/div|/table|/ul)[^>]*>\s*", "\r\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @" *</t[dh]> *", "\t", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", string.Empty);
            s = Regex.Replace(s, @"[ \t]*(\r\n[ \t]*)+", "\r\n");
            return WebUtility.HtmlDecode(s).Trim();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

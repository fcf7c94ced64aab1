/*
 * Shows a text that may hold an anchor tag as a read-only rich text box with a clickable link.
 * When the control loads, a regex splits the Text value into plain runs and a Hyperlink, and the
 * result becomes the Content. A click either starts an absolute URI or opens a help topic.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.QuickStart
{
    public class HyperlinkLabel : ContentControl
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(HyperlinkLabel), 
            new FrameworkPropertyMetadata(string.Empty));

        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }

        public HyperlinkLabel()
        {
            // Content is built only on Loaded, so a Text change after that is not shown until the
            // next Loaded.
            this.Loaded += new RoutedEventHandler(HyperlinkTextBlock_Loaded);
        }

        private void HyperlinkTextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            FlowDocument document = new FlowDocument();
            Paragraph p = RenderText(this.Text);
            document.Blocks.Add(p);

            RichTextBox rtbx = new RichTextBox();
            rtbx.BorderThickness = this.BorderThickness;
            rtbx.FontSize = this.FontSize;
            rtbx.Focusable = false;
            rtbx.ContextMenu = null;
            rtbx.IsReadOnly = true;
            // Lets the Hyperlink respond to clicks even though the box is read-only.
            rtbx.IsDocumentEnabled = true;
            rtbx.Document = document;
            this.Content = rtbx;
        }

        private Paragraph RenderText(string text)
        {
            Paragraph p = new Paragraph();
            // Groups are 1 text before, 2 href, 3 link text, 4 text after; for "See <a
            // href=x>here</a> now" they are "See ", "x", "here" and " now".
            string regexPattern = "(.*)<a href=(.+)>(.+)</a>(.*)";
            MatchCollection matches = Regex.Matches(text, regexPattern);
            foreach (Match m in matches)
            {
                p.Inlines.Add(new Run(m.Groups[1].Value));

                Hyperlink hyperl = new Hyperlink(new Run(m.Groups[3].Value));
                hyperl.NavigateUri = new Uri(m.Groups[2].Value, UriKind.RelativeOrAbsolute);
                hyperl.RequestNavigate += new RequestNavigateEventHandler(hyperl_RequestNavigate);
                p.Inlines.Add(hyperl);

                p.Inlines.Add(new Run(m.Groups[4].Value));
            }
            // Text with no anchor tag, including an empty string, is shown unchanged.
            if (matches.Count == 0)
            {
                p.Inlines.Add(new Run(text));
            }
            return p;
        }

        void hyperl_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Strings that are not well-formed absolute URIs are passed on as help topic names.
            if (Uri.IsWellFormedUriString(e.Uri.OriginalString, UriKind.Absolute))
            {
                Process.Start(e.Uri.ToString());
            }
            else // We assume link as Help Topic
            {
                Utility.DisplayHelpFromRawTopic(e.Uri.OriginalString);
            }
            // Marks the request handled so no further navigation handling runs.
            e.Handled = true;
        }
    }
}

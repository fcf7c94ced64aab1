/*
 * Rebuilds a TextBlock's content so that every case-insensitive occurrence of HighlightedText sits
 * in its own Run with the configured background, weight and style. A change of HighlightedText
 * starts the rebuild: the current text is recovered by joining the block's Runs, the inlines are
 * cleared, and the text is split around a regex built from the escaped search string. Changing
 * only the color, weight or style properties does not rebuild.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace ZalveLia.Workbench.Wpf.Controls {
    public class HighlightTextBehavior : Behavior<TextBlock> {
        public static readonly DependencyProperty HighlightedTextProperty = DependencyProperty.Register(
            "HighlightedText", typeof(string), typeof(HighlightTextBehavior),
            new UIPropertyMetadata(string.Empty, new PropertyChangedCallback(HandlePropertyChanged)));

        public string HighlightedText {
            get { return (string)GetValue(HighlightedTextProperty); }
            set { SetValue(HighlightedTextProperty, value); }
        }

        private static void HandlePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            ((HighlightTextBehavior)sender).HandlePropertyChanged();
        }

        public static readonly DependencyProperty HighlightColorProperty =
            DependencyProperty.Register("HighlightColor", typeof(Brush), typeof(HighlightTextBehavior));

        public Brush HighlightColor {
            get { return (Brush)GetValue(HighlightColorProperty); }
            set { SetValue(HighlightColorProperty, value); }
        }

        public static readonly DependencyProperty HighlightFontWeightProperty =
            DependencyProperty.Register("HighlightFontWeight", typeof(FontWeight), typeof(HighlightTextBehavior));

        public FontWeight HighlightFontWeight {
            get { return (FontWeight)GetValue(HighlightFontWeightProperty); }
            set { SetValue(HighlightFontWeightProperty, value); }
        }

        public static readonly DependencyProperty HighlightFontStyleProperty =
            DependencyProperty.Register("HighlightFontStyle", typeof(FontStyle), typeof(HighlightTextBehavior));

        public FontStyle HighlightFontStyle {
            get { return (FontStyle)GetValue(HighlightFontStyleProperty); }
            set { SetValue(HighlightFontStyleProperty, value); }
        }

        /// <summary>
        /// The text must be read before Clear, because the Runs are its only source. Inlines that
        /// are not Runs, such as line breaks, are dropped.
        /// </summary>
        private void HandlePropertyChanged() {
            if (AssociatedObject != null) {
                var completeText = GetCompleteText();
                AssociatedObject.Inlines.Clear();
                HighlighTextBlock(completeText);
            }
        }

        private void HighlighTextBlock(string textBlock) {
            if (String.IsNullOrEmpty(HighlightedText)) {
                AssociatedObject.Inlines.Add(textBlock);
            } else {
                try {
                    // The capture group makes Split keep the matched pieces. For example, "Hello"
                    // searched for "l" splits into "He", "l", "", "l", "o".
                    var regex = new Regex("(" + GetSafeTagName(HighlightedText) + ")", RegexOptions.IgnoreCase);
                    var splittedTags = regex.Split(textBlock);

                    foreach (var tag in splittedTags) {
                        //we dont want to change font size, fontfamily etc...
                        if (regex.Match(tag).Success) {
                            var inlineRun = new Run {
                                Text = tag,
                                Background = HighlightColor,
                                FontWeight = HighlightFontWeight,
                                FontStyle = HighlightFontStyle
                            };
                            AssociatedObject.Inlines.Add(inlineRun);
                        } else {
                            // Adding a string creates a plain Run, so a later rebuild can still
                            // recover the full text from the Runs.
                            AssociatedObject.Inlines.Add(tag);
                        }
                    }
                } catch (ArgumentException) {
                    AssociatedObject.Inlines.Add(textBlock);
                }
            }
        }

        /// <summary>
        /// Uses the map to put a backslash before each metacharacter in the class, so the search
        /// text matches literally; e.g. "a.b" becomes "a\.b".
        /// </summary>
        private static string GetSafeTagName(string tag) {
            var specialCharactersRegex = new Regex(@"[\[\]\(\)\|\$\^\?.\\\*\+]");
            var map = new System.Collections.Generic.Dictionary<string, string> {
                {"+", @"\+"}, {"*", @"\*"}, {@"\", @"\\"}, {".", @"\."}, {"?", @"\?"},
                {"^", @"\^"}, {"$", @"\$"}, {"|", @"\|"}, {"(", @"\("}, {")", @"\)"}, {"[", @"\["}, {"]", @"\]"}
            };
            return specialCharactersRegex.Replace(tag, m => map[m.Value]);
        }

        private string GetCompleteText() {
            var completeText = AssociatedObject.Inlines
                .OfType<Run>()
                .Aggregate(new StringBuilder(), (sb, run) => sb.Append(run.Text), sb => sb.ToString());
            return completeText;
        }
    }
}

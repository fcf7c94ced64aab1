/*
 * Applies an inheritable TextTrimming value to TextBlocks and shows the full text as a tooltip
 * only while the text is cut off. The property callback sets the trimming and subscribes Loaded
 * and SizeChanged. Those events, like the callback itself, run RecalculateToolTip, which measures
 * the text's natural width and compares it with the width actually laid out.
 */
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    public class TextBoxExt
    {
        /// <summary>
        /// Inherits lets a value set on a container reach every descendant; elements that are not
        /// TextBlocks ignore it.
        /// </summary>
        public static readonly DependencyProperty AutoToolTipProperty = DependencyProperty.RegisterAttached(
            "AutoToolTip",
            typeof(TextTrimming),
            typeof(TextBoxExt),
            new FrameworkPropertyMetadata(
                TextTrimming.None,
                FrameworkPropertyMetadataOptions.Inherits,
                OnAutoToolTipPropertyChanged));

        public static TextTrimming GetAutoToolTip(DependencyObject obj)
        {
            return (TextTrimming)obj.GetValue(AutoToolTipProperty);
        }

        public static void SetAutoToolTip(DependencyObject obj, TextTrimming value)
        {
            obj.SetValue(AutoToolTipProperty, value);
        }

        private static void OnAutoToolTipPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // ToolTip should only be added to TextBlock
            var textBlock = d as TextBlock;
            if (ReferenceEquals(textBlock, null))
                return;

            var textTrimming = (TextTrimming)e.NewValue;

            // None only detaches the handlers; the trimming and tooltip already on the TextBlock
            // stay as they are.
            if (textTrimming == TextTrimming.None)
            {
                textBlock.Loaded -= TextBlock_Event;
                textBlock.SizeChanged -= TextBlock_Event;
            }
            else
            {
                textBlock.SetValue(TextBlock.TextTrimmingProperty, textTrimming);
                textBlock.Loaded += TextBlock_Event;
                textBlock.SizeChanged += TextBlock_Event;

                // Computes the tooltip at once for a TextBlock that is already laid out.
                RecalculateToolTip(textBlock);
            }
        }

        private static void TextBlock_Event(object sender, RoutedEventArgs e)
        {
            var textBlock = sender as TextBlock;
            if (ReferenceEquals(textBlock, null))
                return;

            RecalculateToolTip(textBlock);
        }

        private static void RecalculateToolTip(TextBlock textBlock)
        {
            // Calculate the real width of the textblock (unbounded unless wrapping is enabled)
            var space = new Size(double.PositiveInfinity, double.PositiveInfinity);
            // With wrapping on, the measure is bounded by the current width, so wrapped text is
            // measured at that width.
            if (textBlock.TextWrapping != TextWrapping.NoWrap)
                space = new Size(textBlock.ActualWidth, double.PositiveInfinity);

            textBlock.Measure(space);

            // Get the real width
            var actualWidth = textBlock.ActualWidth;
            // DesiredSize includes the margins: DesiredSize 140 with margins of 5 and 5 gives 130,
            // which exceeds an ActualWidth of 100, so the tooltip is set.
            var desiredWidth = textBlock.DesiredSize.Width
                - textBlock.Margin.Left
                - textBlock.Margin.Right;

            if (actualWidth < desiredWidth)
                ToolTipService.SetToolTip(textBlock, textBlock.Text);
            else
                ToolTipService.SetToolTip(textBlock, null);
        }
    }
}

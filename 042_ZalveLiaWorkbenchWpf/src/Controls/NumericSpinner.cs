using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace ZalveLia.Workbench.Wpf.Controls
{
    /// <summary>
    /// Whole-number entry with up and down buttons (096's block selector: the number of inputs;
    /// 366's device order). The value is the RangeBase's Value, bound by the callers; the text box
    /// writes it back, and the buttons step it by SmallChange within Minimum and Maximum.
    /// </summary>
    public class NumericSpinner : RangeBase
    {
        static NumericSpinner()
        {
            SmallChangeProperty.OverrideMetadata(typeof(NumericSpinner), new FrameworkPropertyMetadata(1.0));
            MaximumProperty.OverrideMetadata(typeof(NumericSpinner), new FrameworkPropertyMetadata(double.MaxValue));
        }

        public NumericSpinner()
        {
            var grid = new FrameworkElementFactory(typeof(Grid));
            var textColumn = new FrameworkElementFactory(typeof(ColumnDefinition));
            var buttonColumn = new FrameworkElementFactory(typeof(ColumnDefinition));
            buttonColumn.SetValue(ColumnDefinition.WidthProperty, GridLength.Auto);
            grid.AppendChild(textColumn);
            grid.AppendChild(buttonColumn);

            var text = new FrameworkElementFactory(typeof(TextBox));
            text.SetBinding(TextBox.TextProperty, new Binding("Value")
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
            grid.AppendChild(text);

            var buttons = new FrameworkElementFactory(typeof(UniformGrid));
            buttons.SetValue(UniformGrid.ColumnsProperty, 1);
            buttons.SetValue(Grid.ColumnProperty, 1);
            buttons.AppendChild(CreateButton("\u25B2", 1));
            buttons.AppendChild(CreateButton("\u25BC", -1));
            grid.AppendChild(buttons);

            Template = new ControlTemplate(typeof(NumericSpinner)) { VisualTree = grid };
        }

        private FrameworkElementFactory CreateButton(string glyph, int direction)
        {
            var button = new FrameworkElementFactory(typeof(RepeatButton));
            button.SetValue(ContentControl.ContentProperty, glyph);
            button.SetValue(Control.FontSizeProperty, 6.0);
            button.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => Step(direction)));
            return button;
        }

        /// <summary>
        /// Moves the value by SmallChange up (1) or down (-1); RangeBase keeps it within the range.
        /// </summary>
        public void Step(int direction)
        {
            Value += direction * SmallChange;
        }
    }
}

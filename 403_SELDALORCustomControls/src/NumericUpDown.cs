using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace SELDALOR.CustomControls
{
    /// <summary>
    /// The number entry box of the expansion module views (095 RTD resistance, 094, 249) and the
    /// terminal settings editors (030). The module views place it by name only, so it is a plain
    /// text box the number is typed into; the settings editors read and bind its Value, the number
    /// the box shows.
    /// </summary>
    public class NumericUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(decimal), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (box, e) => ((NumericUpDown)box).ShowValue()));

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private void ShowValue()
        {
            string text = Value.ToString(CultureInfo.CurrentCulture);
            if (Text != text)
            {
                Text = text;
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            decimal typed;
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out typed))
            {
                Value = typed;
            }
        }
    }
}

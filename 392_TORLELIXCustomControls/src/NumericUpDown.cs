using System.Windows.Controls;

namespace TORLELIX.CustomControls
{
    /// <summary>
    /// A number entry box of the safety editor's parameter panels (286) and the serial port page
    /// (323). The XAML places it by name only; the serial port page listens to the text of its
    /// entry box.
    /// </summary>
    public class NumericUpDown : ContentControl
    {
        public NumericUpDown()
        {
            EntryControl = new TextBox();
            Content = EntryControl;
        }

        /// <summary>
        /// The text box the number is typed into.
        /// </summary>
        public TextBox EntryControl { get; private set; }
    }

    /// <summary>
    /// The number entry box of the input filter settings (286).
    /// </summary>
    public class NumericUpDownWithTipInfo : NumericUpDown
    {
    }
}

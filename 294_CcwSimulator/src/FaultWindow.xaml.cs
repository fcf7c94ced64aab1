/*
 * Window that shows a fault code as uppercase hex in a label and its description in a text box,
 * and closes on OK.
 */
using System.Windows;

namespace Ccw.Simulator
{
    /// <summary>
    /// Interaction logic for FaultWindow.xaml
    /// </summary>
    public partial class FaultWindow
    {
        private int code;

        private string FaultDescription
        {
            set
            {
                // ReSharper disable once ConvertPropertyToExpressionBody
                this.faultDescTextBox.Text = value;
            }
        }

        private int FaultCode
        {
            set
            {
                // The code is shown in base 16 with a 0x prefix: 255 becomes 0xFF, and -1 becomes
                // 0xFFFFFFFF as its two's-complement form.
                this.code = value;

                    // ReSharper disable once ConvertPropertyToExpressionBody
                this.faultCodeLb.Content = "0x" + System.Convert.ToString(this.code, 16).ToUpper();
            }
        }

        public FaultWindow(int code, string des)
        {
            // This must run before the two setters, which write to controls it creates.
            this.InitializeComponent();

            this.FaultCode = code;
            this.FaultDescription = des;

        }

        private void OKButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

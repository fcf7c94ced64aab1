using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace SELDALOR.QuickStart
{
    /// <summary>
    /// Interaction logic for QuickStartControl.xaml.
    /// </summary>
    public partial class QuickStartControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickStartControl"/> class.
        /// </summary>
        public QuickStartControl()
        {
            InitializeComponent();
        }
    }
}

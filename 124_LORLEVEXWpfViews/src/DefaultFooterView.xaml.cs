using System.Windows.Controls;

namespace LORLEVEX.WpfViews
{
    /// <summary>
    /// The footer region of a device's main page; it holds nothing of its own.
    /// </summary>
    public partial class DefaultFooterView : UserControl
    {
        public DefaultFooterView()
        {
            InitializeComponent();
        }
    }
}

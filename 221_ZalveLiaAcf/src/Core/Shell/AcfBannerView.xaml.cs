using System.Windows.Controls;

namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// Interaction logic for AcfBannerView.xaml.
    /// </summary>
    public partial class AcfBannerView : UserControl
    {
        /// <summary>
        /// Initialize.
        /// </summary>
        public AcfBannerView()
        {
            InitializeComponent();
        }
    }
}

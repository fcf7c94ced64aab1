/*
 * Code-behind for a clickable link template whose data context is a navigation link.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZalveLia.Workbench.DeviceView.Navigation
{
    /// <summary>
    /// Interaction logic for DeviceViewLinkUC.xaml
    /// </summary>
    public partial class DeviceViewLinkUC : UserControl
    {
        public DeviceViewLinkUC()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the left button on the grid runs the bound link's GoToLink, so each link
            // type decides its own target.
            var navigationLink = (NavigationLink)DataContext;
            navigationLink.GoToLink();
        }
    }
}

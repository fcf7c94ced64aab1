/*
 * Code-behind for the section header template, which only loads its markup and has no logic of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalveLia.Workbench.DeviceView.Navigation
{
    /// <summary>
    /// Interaction logic for NavigationSectionHeaderUC.xaml
    /// </summary>
    public partial class NavigationSectionHeaderUC : UserControl
    {
        public NavigationSectionHeaderUC()
        {
            InitializeComponent();
        }
    }
}

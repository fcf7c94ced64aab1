/*
 * Fills a section item's content area when the control loads, taking the control from the item's
 * template source and binding it to the item's data context.
 */
using System.Windows;
using System.Windows.Controls;

using ZalveLia.Workbench.Aam.Core.Authoring;

namespace ZalveLia.Workbench.DeviceView.Navigation
{
    /// <summary>
    /// Interaction logic for NavigationSectionItemUC.xaml
    /// </summary>
    public partial class NavigationSectionItemUC : UserControl
    {
        public NavigationSectionItemUC()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var sectionItem = (WbSectionItem)DataContext;
            var control = ((IWbDataTemplateSource)sectionItem.Source).GetUserControl();
            // Content is cleared first; a null control leaves the area empty and is not given a
            // data context.
            contentControl.Content = null;
            contentControl.Content = control;
            if (control != null)
            {
                control.DataContext = sectionItem.DataContext;
            }
        }
    }
}

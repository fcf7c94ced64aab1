/*
 * Shows a section and refreshes its header whenever the section's selection changes. It subscribes
 * on Loaded and unsubscribes on Unloaded, so the section holds no handler after the control leaves
 * the tree.
 */
using System.Windows;
using System.Windows.Controls;

using ZalveLia.Workbench.Aam.Core.Authoring;

namespace ZalveLia.Workbench.DeviceView.Navigation
{
    /// <summary>
    /// Interaction logic for NavigationSectionUC.xaml
    /// </summary>
    public partial class NavigationSectionUC : UserControl
    {
        public NavigationSectionUC()
        {
            InitializeComponent();
            Loaded += UserControl_Loaded;
            Unloaded += NavigationSectionUC_Unloaded;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var section = (WbSection)DataContext;

            section.SelectionChanged += UpdateHeader;
        }

        void NavigationSectionUC_Unloaded(object sender, RoutedEventArgs e)
        {
            var section = (WbSection)DataContext;

            section.SelectionChanged -= UpdateHeader;
        }

        /// <summary>
        /// Asks the section's template source for a new header control, replaces the current header
        /// with it and binds it to the section's data context; a null header leaves the slot empty.
        /// </summary>
        public void UpdateHeader()
        {
            var section = (WbSection)DataContext;
            var header = ((IWbDataTemplateSource)section.Source).GetUserControl();
            headerControl.Content = null;
            headerControl.Content = header;
            if (header != null)
            {
                header.DataContext = section.DataContext;
            }
        }
    }
}

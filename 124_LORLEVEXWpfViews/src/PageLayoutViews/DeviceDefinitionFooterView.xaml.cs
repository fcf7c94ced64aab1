/*
 * A device-definition footer that binds a view model over the supplied footer buttons and
 * framework. The binding exists only while the control is loaded.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.WpfViews.PageLayoutViewModels;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    public partial class DeviceDefinitionFooterView : UserControl
    {
        UDCFramework m_framework;
        ICollection<object> m_footerButtons;

        public DeviceDefinitionFooterView(ICollection<object> footerButtons, UDCFramework framework)
        {
            InitializeComponent();
            m_framework = framework;
            Loaded += DefaultDeviceDefinitionFooterView_Loaded;
            DataContext = null;
            Unloaded += This_Unloaded;
            m_footerButtons = footerButtons;
        }

        /// <summary>
        /// Unlike the banner and connection page, the footer builds a fresh view model on every
        /// load.
        /// </summary>
        void DefaultDeviceDefinitionFooterView_Loaded(object sender, RoutedEventArgs e) => DataContext = new DeviceDefinitionFooterViewModel(m_footerButtons, m_framework);

        void This_Unloaded(object sender, RoutedEventArgs e) => DataContext = null;
    }
}

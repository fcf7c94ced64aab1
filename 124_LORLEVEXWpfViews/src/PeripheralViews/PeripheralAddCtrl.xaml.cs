/*
 * Shows a data item browser in a drop-down popup for choosing a peripheral to add. When the
 * DataContext is set, the view model's client manager sets up the browser. The browser is fully
 * initialized each time it becomes visible and has its event subscriptions cleaned up when hidden.
 * Choosing an item turns it into a peripheral through the client manager, stores it on the view
 * model and closes the popup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Text;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.PeripheralViewModels;
using TorvaZa.UI.Views;
using TorvaZa.UI.Models;
using TorvaZa.UI.WindowsControl.DIBClient;

namespace LORLEVEX.WpfViews.PeripheralViews
{
    /// <summary>
    /// Interaction logic for PeripheralAddCtrl.xaml
    /// </summary>
    public partial class PeripheralAddCtrl : UserControl
    {
        /// <summary>
        /// Set only from DataContext. A non-null context of another type makes the cast in the
        /// handler throw.
        /// </summary>
        private PeripheralAddViewModel m_viewModel;

        /// <summary>
        /// A static constructor runs once per type before the first instance, so the license is set
        /// before any control is created.
        /// </summary>
        static PeripheralAddCtrl()
        {
            TorvaZa.UI.XceedDeploymentLicense.SetLicense();
        }

        public PeripheralAddCtrl()
        {
            InitializeComponent();
            // Set after InitializeComponent, which creates the browser control.
            dib.BrowserType = "tag";
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(This_DataContextChanged);
        }

        private void Dib_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Initialization on every show pairs with the cleanup on every hide.
            if ((bool)e.NewValue)
            {
                dib.Initialize((DIBClientManager)m_viewModel.DibClientManager, new DataItemBrowserContext.CreateBuilder().Build(), string.Empty);
            }
            else
            {
                dib.CleanupEventSubscriptions();
            }
        }

        private void This_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            m_viewModel = (PeripheralAddViewModel)e.NewValue;
            if (m_viewModel.IsNotNull())
            {
                // Runs only for a non-null context; clearing the DataContext leaves the browser as
                // it was.
                m_viewModel.DibClientManager.InitializeDIBControlOnStartup(this.dib, new StringBuilder());
                m_viewModel.DibClientManager.InitialLaunchString = "hi__";
            }
        }

        private void DataItemBrowser_ItemSelected(object sender, RoutedEventArgs e)
        {
            m_viewModel.SelectedPeripheral = m_viewModel.DibClientManager.GetPeripheral(dib.SelectedItem);
            headerPopupControl.IsDropDownOpen = false;
        }
    }
}

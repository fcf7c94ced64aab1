/*
 * Same browser-in-popup behaviour as the add control, but here a replace button opens the popup,
 * and the chosen peripheral is stored on a PeripheralAddViewModel taken from the DataContext. The
 * browser is initialized by the view model's client manager when the context is set,
 * re-initialized on each show, and cleaned up on each hide.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.PeripheralViewModels;
using TorvaZa.UI.Models;
using TorvaZa.UI.Views;
using TorvaZa.UI.WindowsControl.DIBClient;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.PeripheralViews
{
    /// <summary>
    /// Interaction logic for PeripheralReplaceCtrl.xaml
    /// </summary>
    public partial class PeripheralReplaceCtrl : UserControl
    {
        /// <summary>
        /// Set only from DataContext. A non-null context of another type makes the cast throw.
        /// </summary>
        private PeripheralAddViewModel m_viewModel;

        /// <summary>
        /// Runs once per type, before any instance, so the license is in place first.
        /// </summary>
        static PeripheralReplaceCtrl()
        {
            TorvaZa.UI.XceedDeploymentLicense.SetLicense();
        }

        public PeripheralReplaceCtrl()
        {
            InitializeComponent();
            dib.BrowserType = "tag";
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(This_DataContextChanged);
        }

        private void Dib_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Initialization on every show pairs with the cleanup on every hide.
            if ((bool)e.NewValue)
            {
                this.dib.Initialize((DIBClientManager)m_viewModel.DibClientManager, new DataItemBrowserContext.CreateBuilder().Build(), string.Empty);
            }
            else
            {
                this.dib.CleanupEventSubscriptions();
            }
        }

        private void This_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            m_viewModel = (PeripheralAddViewModel)e.NewValue;
            if (m_viewModel.IsNotNull())
            {
                m_viewModel.DibClientManager.InitializeDIBControlOnStartup(this.dib, new StringBuilder());
                m_viewModel.DibClientManager.InitialLaunchString = "hi__";
            }
        }

        /// <summary>
        /// Selecting an item overwrites the view model's selection and closes the popup.
        /// </summary>
        private void DataItemBrowser_ItemSelected(object sender, RoutedEventArgs e)
        {
            m_viewModel.SelectedPeripheral = m_viewModel.DibClientManager.GetPeripheral(this.dib.SelectedItem);
            headerPopupControl.IsDropDownOpen = false;
        }

        /// <summary>
        /// Only opens the popup; the actual replacement is driven by the selection stored in
        /// DataItemBrowser_ItemSelected.
        /// </summary>
        private void ReplacePeripheral_Click(object sender, RoutedEventArgs e)
        {
            this.headerPopupControl.IsDropDownOpen = true;
        }
    }
}

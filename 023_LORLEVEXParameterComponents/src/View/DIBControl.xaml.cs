using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using LORLEVEX.Utilities;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using TorvaZa.UI.Models;
using TorvaZa.UI.WindowsControl.DIBClient;

namespace LORLEVEX.ParameterComponents.View
{
    /// <summary>
    /// Interaction logic for DIBControl.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "no memory leak.")]
    public partial class DIBControl : UserControl
    {
        private DpiParSelClientManager m_manager;
        private IParameterDIB m_viewModel;

        // Constructor
        public DIBControl()
        {
            InitializeComponent();

            DibView.BrowserType = "tag";
            this.DataContextChanged += DIBControl_DataContextChanged;
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(DIBControl_IsVisibleChanged);
        }

        void DIBControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This assumes DataContext has already been set to an IParameterDIB, because
            // m_viewModel is dereferenced here without a check.
            if (this.IsVisible && m_viewModel.DisplayOnInitialLoad)
            {
                headerPopupControl.IsDropDownOpen = true;
            }
        }

        private void DIBControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext.IsNotNull())
            {
                m_viewModel = this.DataContext as IParameterDIB;

                // The drop-down toggle is shown only when the parameter can be written.
                headerPopupControl.ShowToggleButton = m_viewModel.CanWrite;
            }
        }

        void DibManager_DrilledIn(object sender, System.EventArgs e)
        {
            DibContainer.Focus();
            // Focus is moved to the browser after data binding has run, so it lands on the newly
            // built content.
            this.Dispatcher.BeginInvoke(new System.Action(() => { DibView.Focus(); }), System.Windows.Threading.DispatcherPriority.DataBind);
        }

        /// <summary>
        /// start the process of setting the parameter to the item selected in DIB and closing the dropdown on exit of set process
        /// </summary>
        /// <param name="sender">DataItemBrowser that triggered this event</param>
        /// <param name="e">the event with which to relay any special information, but is not used in this context</param>
        private void DataItemBrowser_ItemSelected(object sender, RoutedEventArgs e)
        {
            // Right now we will close the expander in all conditions since that is the desired responsibility
            headerPopupControl.IsDropDownOpen = false;

            // then say the item has been selected (important for writing)
            m_viewModel.DIBItemSelected(sender as TorvaZa.UI.Views.DataItemBrowser);
        }

        private string GetDisabledText()
        {
            if (m_viewModel.ParameterItem != null)
            {
                // The disabled entry is labelled with the parameter's text for zero, or "0" when
                // there is no parameter.
                return m_viewModel.ParameterItem.GetTextForZero();
            }
            else
            {
                return "0";
            }
        }

        private void DibView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // clean up our hook to drilling in when this view is being destroyed
            if (!headerPopupControl.IsDropDownOpen)
            {
                // A closed drop-down means the view is going away, so its subscriptions are
                // released and nothing is rebuilt.
                DibView.CleanupEventSubscriptions();
                return;
            }

            if (m_manager.IsNotNull())
            {
                // The handler is removed first so that reopening never subscribes DrilledIn twice.
                m_manager.DrilledIn -= DibManager_DrilledIn;
            }

            // one time DIB initialization
            if (m_viewModel.IsNotNull())
            {
                m_manager = m_viewModel.Manager;
                m_manager.DrilledIn += DibManager_DrilledIn;

                m_manager.InitializeDIBControlOnStartup(DibView, new StringBuilder());

                // force a useless search query to happen so not required result takes place
                m_manager.InitialLaunchString = "hi__";

                m_manager.SelectBit = m_viewModel.DoesParItemUseBits;

                // LegalValues and DisabledText must be set before Initialize, because the root
                // tree is built from them.
                m_manager.LegalValues = m_viewModel.LegalValues;
                if (m_viewModel.HasDisabledOption)
                {
                    m_manager.DisabledText = GetDisabledText();
                }
                else
                {
                    m_manager.DisabledText = null;
                }

                DibView.Initialize(m_manager, new DataItemBrowserContext.CreateBuilder().Build(), string.Empty);
            }
        }
    }
}

/*
 * A dropdown popup that hosts a data item browser for one datatype member. When the browser
 * becomes visible, it wires the member's client manager, fills the manager's legal values from the
 * datalink context, initializes the browser and opens the popup. When the browser is hidden, it
 * removes the browser's event subscriptions. Selecting an item closes the popup and writes the
 * chosen parameter through the datalink context. On success it publishes a navigation update on
 * the modal event scope.
 */
using TorvaZa.UI.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.PageLayoutViews;
using LORLEVEX.ParameterComponents;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using TorvaZa.Client.Services.Query.AbstractItem;
using LORLEVEX.WpfViews;
using System.Windows.Threading;
using LORLEVEX.Model.StdDrive.Parameters;
using TorvaZa.UI.WindowsControl.DIBClient;
using LORLEVEX.PresentationModels;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    public partial class InputOutputPopupControl : UserControl
    {
        private Guid m_frameworkModalEventScope;

        public IDatatypeMember Member { get; set; }

        static InputOutputPopupControl()
        {
            // A static constructor runs once per type before the first instance is created, so the
            // UI library license is set before any of these controls exist. InputOutputView does
            // the same.
            TorvaZa.UI.XceedDeploymentLicense.SetLicense();
        }

        public InputOutputPopupControl(IDatatypeMember member, Guid frameworkModalEventScope)
        {
            this.Member = member;
            m_frameworkModalEventScope = frameworkModalEventScope;
            this.InitializeComponent();
            DibSetUp();
        }

        private void DibSetUp()
        {
            // The popup starts closed and opens when the browser becomes visible.
            headerPopupControl.IsDropDownOpen = false;
            Dib.BrowserType = "tag";
        }

        private void DibManager_DrilledIn(object sender, EventArgs e)
        {
            // Focus goes to the container now. Focus on the browser is queued at DataBind
            // priority, so it runs after pending dispatcher work of higher priority.
            DibContainer.Focus();
            var dir = Dispatcher.BeginInvoke(new Action(() =>
            {
                Dib?.Focus();
            }), DispatcherPriority.DataBind);
        }

        private void DIB_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                if (Member.ParClientManager.IsNotNull())
                {
                    Member.ParClientManager.DrilledIn += DibManager_DrilledIn;
                    Member.ParClientManager.InitializeDIBControlOnStartup(Dib, new StringBuilder());

                    Member.ParClientManager.InitialLaunchString = "hi__";

                    // Legal values and disabled text are placed on the manager before that same
                    // manager is passed to Dib.Initialize.
                    PopulateDIB();

                    // The cast requires ParClientManager to be a DIBClientManager.
                    Dib.Initialize((DIBClientManager)Member.ParClientManager, new DataItemBrowserContext.CreateBuilder().Build(), string.Empty);
                }

                // The popup opens even when the member has no client manager. In that case the
                // browser is not initialized.
                headerPopupControl.IsDropDownOpen = true;
            }

            else
            {
                Dib.CleanupEventSubscriptions();
            }
        }

        /// <summary>
        /// As an async void handler, any exception from the awaited write is not returned to a
        /// caller and surfaces on the dispatcher.
        /// </summary>
        private async void DataItemBrowser_ItemSelected(object sender, RoutedEventArgs e)
        {
            headerPopupControl.IsDropDownOpen = false;

            // If sender is not a DataItemBrowser, "as" yields null and the member access throws
            // NullReferenceException.
            var selectedItem = (sender as TorvaZa.UI.Views.DataItemBrowser).SelectedDataItemBase.GetParameterItem();

            var writeResult = await Member.DatalinkContext.WriteDatalinkToModel(selectedItem);

            // On a failed write, nothing is published, and the popup is already closed.
            if (!writeResult.IsSuccess())
            {
                return;
            }

            var eventArgs = new NavigationCollectionUpdateEventArgs(m_frameworkModalEventScope);
            eventArgs.IsDirtyCheck = 1;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(eventArgs);
        }

        private void PopulateDIB()
        {
            // Only the datalink context is checked here. The caller has already checked
            // ParClientManager for null.
            if (Member.DatalinkContext != null)
            {
                // Select is deferred: new DataItemBase objects are created each time the manager
                // enumerates LegalValues.
                Member.ParClientManager.LegalValues = Member.DatalinkContext.LegalValues.Select(a =>
                {
                    var item = new DataItemBase();
                    item.SetParameterItem(a);
                    return item;
                });

                Member.ParClientManager.DisabledText = Properties.Resources.DIBParameter_NotSet;
            }
        }
    }
}

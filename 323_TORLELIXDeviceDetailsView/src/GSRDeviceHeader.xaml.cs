/*
 * Code-behind for the device header, wiring its popups, toolbar and buttons to services fetched
 * from the shared services provider. Clicking a command in the dropdown list closes the popup and
 * runs the command. The verify button opens a modal verification window over the active device,
 * and the manual button opens the user manual for the active device's catalog id. Mouse-enter
 * handlers set the context-help keyword.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.View;
using TORLELIX.ServicesProvider;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.ContextHelper;
using TORLELIX.Vsx.Globalization;
using TORLELIX.Utility;
using TORLELIX.CommonDialog;
using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;
using System.Windows.Threading;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for GSRDeviceHeader.xaml
    /// </summary>
    public partial class GSRDeviceHeader : UserControl
    {
        #region Constructor
        /// <summary>
        /// Header
        /// </summary>
        public GSRDeviceHeader()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Propperties
        /// <summary>
        /// The manager is looked up on every access, so each use in manualBtn_Click asks the
        /// provider again.
        /// </summary>
        static IDeviceDataManager DataMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; }
        }
        #endregion

        #region Event
        private void Popup_Opened(object sender, EventArgs e)
        {
            // Sizes the popup to span both the panel and the dropdown beside it; for example,
            // widths 200 and 24 give a 224-wide popup.
            this.popup.Width = this.stkPanel.ActualWidth + this.dgDropdown.ActualWidth;
        }

        private void ListBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ListBox currentListBox = sender as ListBox;
            if (null != currentListBox)
            {
                AsyncCommand cmd = currentListBox.SelectedItem as AsyncCommand;
                if (null != cmd)
                {
                    // The popup is closed before the command runs, so it is already gone while the
                    // command works.
                    this.popup.IsOpen = false;
                    cmd.Execute(null);
                }
            }
        }

        private void ToolBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ToolBar t = sender as ToolBar;
            if (t != null)
            {
                // OverflowGrid is a named part of the toolbar's template. Collapsing it when no
                // items overflow hides the overflow area, and the check runs again on every
                // resize.
                FrameworkElement overflowGrid = t.Template.FindName("OverflowGrid", t) as FrameworkElement;
                if (overflowGrid != null)
                {
                    overflowGrid.Visibility = t.HasOverflowItems ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        private void verifyBtn_Click(object sender, RoutedEventArgs e)
        {
            VerificationWindow verificationWindow = new VerificationWindow();
            IDeviceDataManager logicEditor = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            // The view model is built from the configuration and metadata that are active at click
            // time; ShowDialog then blocks until the window closes.
            verificationWindow.DataContext = new VerificationViewModel(logicEditor.ActiveDeviceConfiguration, logicEditor.ActiveDeviceMetaData);
            verificationWindow.ShowDialog();

        }

        private void editLogicBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            // This only records the keyword for context help; nothing is displayed here.
            GSRContextHelper.SetHelpKeyword(HelpKeywords.SafetyLogicEditor);
        }

        private void verifyBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            GSRContextHelper.SetHelpKeyword(HelpKeywords.SafetyRelayVerificationWindow);
        }

        private void helpBtn_Click(object snder, RoutedEventArgs e)
        {
            GSRContextHelper.DisplayHelp(HelpKeywords.SafetyController);
        }

        private void manualBtn_Click(object sender, RoutedEventArgs e)
        {
            if (null != DataMgr && null != DataMgr.ActiveDeviceMetaData)
            {
                string catalogId = DataMgr.ActiveDeviceMetaData.CatalogId;
                UserManualHelper.OpenUserManual(catalogId);
            }
        }

        private void SecureBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            GSRContextHelper.SetHelpKeyword(HelpKeywords.PasswordProtection);
        }

        private void Popup_Opened_Password(object sender, EventArgs e)
        {
            // Resetting to 0 first makes the next assignment a real change, even when the list
            // height equals the current popup height.
            this.passwordPopup.Height = 0;
            this.passwordPopup.Height = this.passwordPopupList.Height;
        }
        
        private void passwordPopupList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection at once lets the same entry be picked again and raise
            // SelectionChanged. The nested change this raises sets -1 again, which is no change.
            this.passwordPopupList.SelectedIndex = -1;
        }
        #endregion
    }
}

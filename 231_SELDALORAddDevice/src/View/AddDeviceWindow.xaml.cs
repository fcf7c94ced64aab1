/*
 * Code-behind that binds the Add Device dialog to its view model, fills themed colors into the
 * window resources, and scrolls the main viewer when the view model or the device tree signal a
 * change. The subscription made in the constructor is undone in the closing handler, which also
 * tells the view model to release its own events, so the two must stay paired.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualStudio.PlatformUI;
using SELDALOR.AddDevice.ViewModel;
using System.Windows.Input;
using System.ComponentModel;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.AddDevice.View
{
    public partial class AddDeviceWindow
    {
        private readonly AddDeviceViewModel _addDeviceViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddDeviceWindow"/> class.
        /// </summary>
        /// <param name="settingsViewModel">The settings Model.</param>
        public AddDeviceWindow(AddDeviceViewModel settingsViewModel)
        {
            this.InitializeComponent();
            _addDeviceViewModel = settingsViewModel;
            
            //Event to listen to view model property changed event
            _addDeviceViewModel.PropertyChanged += OnViewModelPropertyChanged;
            this.DataContext = _addDeviceViewModel;
            
            // Colors are read from the current theme once here and stored under the keys the XAML
            // looks up; this code does not refresh them later.
            this.Resources["addDeviceBorderBrushKey"] = VSColorTheme.GetThemedColor(EnvironmentColors.DockTargetBorderColorKey);
            this.Resources["selectedTreeItemControlBrushKey"] = VSColorTheme.GetThemedColor(EnvironmentColors.PageContentExpanderSeparatorColorKey);
            this.Resources["selectedTreeItemTextColorKey"] = VSColorTheme.GetThemedColor(EnvironmentColors.ToolWindowFloatingFrameTextColorKey);
            this.Resources["selectedItemLeftBorderBrushKey"] = VSColorTheme.GetThemedColor(EnvironmentColors.DockTargetGlyphBorderColorKey);
            this.Resources["addDeviceHyperlinkTextBrushKey"] = VSColorTheme.GetThemedColor(EnvironmentColors.PanelHyperlinkColorKey);
            this.Resources["addDeviceHyperlinkTextHoverBrushKey"] = VSColorTheme.GetThemedColor(EnvironmentColors.PanelHyperlinkHoverColorKey);
            this.Resources["addDeviceUncommittedCartTextBrushKey"] = VSColorTheme.GetThemedColor(EnvironmentColors.BrandedUITextColorKey);
            this.Resources["additionalDescriptionBackgroundBrushKey"] = VSColorTheme.GetThemedColor(EnvironmentColors.ToolWindowContentGridColorKey);
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matches on the raw property name string, which must equal the name the view model
            // raises; nothing scrolls while the viewer is hidden.
            if (e.PropertyName.Equals("IsItemSelctedOrAdded") && MainScrollViewer.IsVisible)
            {
                // Scrolls past the detail panel and the cart. For example, heights of 300 and 120
                // give an offset of 420.
                MainScrollViewer.ScrollToVerticalOffset(DetailStackPanel.ActualHeight + CartItemContainer.ActualHeight);
            }
        }

        private void DeviceTreeView_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!(MainScrollViewer.IsVisible))
            {
                return;
            }

            // Uses the viewer's own visible height as the offset, moving about one screen down;
            // WPF clamps offsets beyond the end.
            MainScrollViewer.ScrollToVerticalOffset(MainScrollViewer.ActualHeight);

        }

        private void DeviceTreeView_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Reuses the add-to-cart command's own guard, so a double-click adds only when the
            // command would be enabled; null stands for no command parameter.
            if (_addDeviceViewModel != null && _addDeviceViewModel.CanExecuteAddToCart(null))
            {
                _addDeviceViewModel.AddDeviceToCart(null);
            }

            // Marked handled even when nothing was added, so the double-click stops routing here.
            e.Handled = true;
        }

        //Listen to client closing event and unininitalize the events that are initialized in view model constructor.
        private void OnAddDeviceWindowClosing(object sender, CancelEventArgs e)
        {
            if (_addDeviceViewModel != null)
            {
                _addDeviceViewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _addDeviceViewModel.UnInitializeEvents();
            }
        }

        /// <summary>
        /// Shows the AddDevice help page.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e"><see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                // Other keys are left unhandled and pass on normally.
                Utility.DisplayF1HelpTopic("AddDevice");
            }
        }
    }
}

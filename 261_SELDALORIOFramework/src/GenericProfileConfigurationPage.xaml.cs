/*
 * Code-behind for the WPF configuration page. It keeps the view model's configuration text and
 * radix in step with the text box and the radix combo box. On load it pushes the text box content
 * into the view model while IsLoadingPage is set, then copies the combo's selection into
 * CurrentRadix. Later radix changes are accepted only while the view model reports a valid
 * configuration; otherwise the combo is set back and, once the page has loaded, an error box is
 * shown. Focus handlers toggle the browse button's visibility. The container's online status event
 * is subscribed in the constructor and released in Dispose.
 */
using System;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel;
using GenericModuleConfigurationViewModel = SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel.GenericProfileConfigurationPageViewModel;
using System.Windows.Data;
using SELDALOR.IOFramework.Globalization;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Interaction logic for GenericProfileConfigurationPage.xaml
    /// </summary>
    internal partial class GenericProfileConfigurationPage : IDisposable
    {
        #region Constructors
        public GenericProfileConfigurationPage(WPFControlContainer wpfContainer)
        {
            InitializeComponent();
            _wpfContainer = wpfContainer;

            if (wpfContainer != null)
            {
                // Removing before adding keeps this instance subscribed at most once.
                _wpfContainer.OnlineStatusChanged -= OnlineStatusChanged;
                _wpfContainer.OnlineStatusChanged += OnlineStatusChanged;
            }
           
        }
        #endregion

        #region To react to device connection state
        private void OnlineStatusChanged(object sender, OnlineStateChangeEventArgs onlineStateChangeEventArgs)
        {
        }
        #endregion

        #region IDispose implementation

        public void Dispose()
        {
            // Unsubscribing drops the container event's reference to this page; a null container
            // was never subscribed.
            if (_wpfContainer != null)
            {
                _wpfContainer.OnlineStatusChanged -= OnlineStatusChanged;
            }
        }
        #endregion

        #region helper method

        private void Configuration_Changed(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            var viewModel = (GenericModuleConfigurationViewModel)DataContext;
            // The text is pushed only when it differs from the view model's current data, so
            // unchanged content triggers no source update.
            if (textBox != null && textBox.Text != viewModel.ModuleConfigurationData)
            {
                UpdateSource(textBox);
            }
        }

        private void UpdateSource(TextBox textBox)
        {
            // Without a binding on Text the expression is null and nothing is pushed.
            BindingExpression expr = textBox.GetBindingExpression(TextBox.TextProperty);
            if (expr != null)
            {
                expr.UpdateSource();
            }
        }

        private void RadixCmb_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set while this handler itself reassigns SelectedIndex, since that assignment raises
            // this event again.
            if (suspendRadixSelectionChanged)
            {
                return;
            }

            var viewModel = (GenericModuleConfigurationViewModel)DataContext;

            if (viewModel == null)
            {
                return;
            }

            // Example: CurrentRadix is 0 and the user picks index 2. If the configuration is
            // valid, CurrentRadix becomes 2; otherwise the combo is put back to 0.
            if (viewModel.IsConfigValid)
            {
                var cmbIndex = RadixCmb.SelectedIndex;
                // SelectedIndex is -1 when nothing is selected, which leaves CurrentRadix
                // unchanged.
                if (cmbIndex < 0)
                {
                    return;
                }

                viewModel.CurrentRadix = cmbIndex;
            }
            else
            {
                // Recover the radix value if the current content is invaild.
                suspendRadixSelectionChanged = true;
                RadixCmb.SelectedIndex = viewModel.CurrentRadix;
                suspendRadixSelectionChanged = false;

                // Don't need to show error message if it is recovering during page loading
                // because if the page is loading, the control data will be refreshed by
                // the view model.
                if (isPageLoaded)
                {
                    MessageBox.Show(Resource.ValidatorConfigureDataHasErrorMessage, Resource.ConnectedComponentsWorkbench,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var configurationTextBox = ConfigValue;
            var viewModel = (GenericModuleConfigurationViewModel)DataContext;

            // Set IsLoadingPage to true then all changes cause by this loading action is not considered
            // as possible error.
            viewModel.IsLoadingPage = true;

            // Force update view model property to array.
            configurationTextBox.Text = viewModel.ModuleConfigurationData;
            UpdateSource(configurationTextBox);

            // Fix the radix selection on page first loading. The RadixCmb_OnSelectionChanged function
            // will not be called when the comobox is initialized by binding.
            var currIndex = RadixCmb.SelectedIndex;
            if (currIndex >= 0)
            {
                viewModel.CurrentRadix = currIndex;
            }

            // From here on, an invalid radix change shows the error box; the flag is set before
            // IsLoadingPage is cleared.
            isPageLoaded = true;

            viewModel.IsLoadingPage = false;
        }
        
        private readonly WPFControlContainer _wpfContainer;
        /// <summary>
        /// True only while RadixCmb_OnSelectionChanged restores the previous index.
        /// </summary>
        private bool suspendRadixSelectionChanged;
        /// <summary>
        /// False until UserControl_Loaded finishes its first sync; it gates the error message.
        /// </summary>
        private bool isPageLoaded;
       

        #region methods for Path control UI display in check

        private void ConfigToolFullPath_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as GenericModuleConfigurationViewModel;
            // The browse button shows while the path text box or the button itself has focus;
            // losing focus on the text box hides it again.
            if (viewModel != null) viewModel.IsBrowserButtonVisible = true;
        }

        private void ConfigToolFullPath_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as GenericModuleConfigurationViewModel;
            if (viewModel != null) viewModel.IsBrowserButtonVisible = false;
        }

        private void ChoosePathButton_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as GenericModuleConfigurationViewModel;
            if (viewModel != null) viewModel.IsBrowserButtonVisible = true;
        }

        #endregion
        #endregion
    }
}

/*
 * Custom message box whose buttons store a MessageBoxResult and close the window, for the caller
 * to read afterwards.
 */
using System.Windows;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    /// <summary>
    /// Interaction logic for SimMessageBox.xaml
    /// </summary>
    public partial class SimMessageBox: Window
    {

        private readonly IMessageBoxViewModel messageBoxViewModel;

        /// <summary>
        /// Stays at its default, None, if the window is closed without one of the four result
        /// buttons.
        /// </summary>
        public MessageBoxResult MessageBoxResult { get; private set; }

        public SimMessageBox(IMessageBoxViewModel viewModel)
        {
            // The view model is set before InitializeComponent so the XAML bindings find it when
            // they load.
            this.DataContext = viewModel;
            this.messageBoxViewModel = viewModel;

            // SourceInitialized fires once the native window exists, which is when the icon can be
            // removed.
            this.SourceInitialized += (x, y) =>
            {
                this.HideWindowIcon();
            };

            this.InitializeComponent();

        }

        private void Yes_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.Yes;
            this.Close();
        }

        private void No_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.No;
            this.Close();
        }

        private void Ok_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.OK;
            this.Close();
        }

        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.Cancel;
            this.Close();
        }

        private void Help_OnClick(object sender, RoutedEventArgs e)
        {
            // Help leaves the window open and shows the document at the view model's HelpUri.
            var helpManager = new HelpManager();
            helpManager.ShowHelpDoc(messageBoxViewModel.HelpUri);
        }

    }
}

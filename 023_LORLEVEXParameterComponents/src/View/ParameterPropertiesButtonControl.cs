using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.ParameterComponents.View
{
    /// <summary>
    /// The class that implements the operation of the parameter's Properties button.
    /// This button is used by all the parameter CDD controls.
    /// When this button is pressed, open a dialog with the details of the selected parameter.
    /// </summary>
    public class ParameterPropertiesButtonControl : Button
    {
        public ParameterPropertiesButtonControl()
        {
            Click += new RoutedEventHandler(ButtonControl_Click);
        }

        /// <summary>
        /// Add the handling of the mouse left button up.  This allows either the left button or an enter or spacebar to initiate
        /// the property launch.
        /// </summary>
        /// <param name="e">not really used...</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            ViewModel.ParameterPropertiesLauncherViewModel ViewModel;
            // A DataContext that is not a ParameterPropertiesLauncherViewModel leaves this null,
            // and the call that follows throws.
            ViewModel = this.DataContext as ViewModel.ParameterPropertiesLauncherViewModel;
            ViewModel.ParameterPropertiesLaunchCommand.Execute(this);
        }

        /// <summary>
        /// Since the click event is an alternate way to launch the parameter properties the click event handler...
        /// </summary>
        /// <param name="sender">object that sent the event</param>
        /// <param name="e">information about the event</param>
        private void ButtonControl_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ParameterPropertiesLauncherViewModel ViewModel;
            ViewModel = this.DataContext as ViewModel.ParameterPropertiesLauncherViewModel;
            ViewModel.ParameterPropertiesLaunchCommand.Execute(this);
        }

    }//end of class ParameterPropertiesButtonControl
}//end namespace

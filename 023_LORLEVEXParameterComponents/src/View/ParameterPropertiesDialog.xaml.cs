using System.Windows.Controls;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Framework.Interfaces;
using System.ComponentModel;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace LORLEVEX.ParameterComponents.View
{
    public partial class ParameterPropertiesDialog : UserControl, IUDCModalDialog, IUDCHelp, INotifyPropertyChanged
    {
        /// <summary>
        /// Modal dialog host for parameter properties. It mirrors the view model's SubmitCommand
        /// and switches live updates on and off with its own load and unload.
        /// </summary>
        ParameterPropertiesDialogViewModel m_viewModel;
        public ParameterPropertiesDialog(ParameterPropertiesDialogViewModel viewModel)
        {
            m_viewModel = viewModel;
            this.DataContext = viewModel;

            this.DialogContent = this;
            this.DialogTitle = viewModel.Title;
            // Marks the dialog as immediate-commit for the dialog host.
            this.IsImmediateCommitDialog = true;
            this.SubmitCommand = viewModel.SubmitCommand;
            
            viewModel.PropertyChanged += ViewModel_PropertyChanged;

            InitializeComponent();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The view model can replace its SubmitCommand; the copy here is refreshed and
            // re-announced so the host picks up the new command.
            if (e.PropertyName == nameof(this.SubmitCommand))
            {
                this.SubmitCommand = m_viewModel.SubmitCommand;
                NotifyPropertyChanged(nameof(this.SubmitCommand));
            }
        }

        #region IUDCModalDialog
        public UserControl DialogContent { get; set; }
        public string DialogTitle { get; set; }
        public string HelpTopic
        {
            //This property is to keep VM project independent of Help. Here helpid is passed to VM, which pass this to Application where F1 help is clicked and then returns to UI to call Application to call Help class.
            get
            {
                // Diagnostic items and ordinary parameters use different help topics.
                if (m_viewModel.IsDiagnosticItems)
                {
                    return "DeviceDetails_DiagnosticItems_Properties";
                }
                else
                {
                    return "DeviceDetails_Parameters_Properties";
                }
            }
        }

        public bool IsImmediateCommitDialog { get; set; }

        public ICommand SubmitCommand { get; set; }
        #endregion

        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            //Enables the updates when the view is loaded.  
            m_viewModel.EnableUpdates();
        }

        private void This_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            //Disables updates when the vew is unloaded.  This help ensure that the parameter properties are no longer updated when the window is closed.
            m_viewModel.DisableUpdates();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void FilteredInputTextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            ParameterPropertiesDialogViewModel viewModel = this.DataContext as ParameterPropertiesDialogViewModel;
            if (viewModel != null)
            {
                // Marks the value as being edited while its box has focus, so the view model can
                // hold off live updates that would overwrite typing.
                viewModel.InternalValueIsEditing = true;
            }
        }

        private void FilteredInputTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            ParameterPropertiesDialogViewModel viewModel = this.DataContext as ParameterPropertiesDialogViewModel;
            if (viewModel != null)
            {
                viewModel.InternalValueIsEditing = false;
            }
        }
    }
}

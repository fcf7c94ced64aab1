/*
 * Hosts a modal dialog in a window and wraps the dialog's submit command, so that the window
 * closes only after the dialog's own submit has run and the view model reports no errors; the
 * window also closes whenever the dialog raises its closed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.Framework;
using LORLEVEX.Framework.UI;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DrvApi
{
    /// <summary>
    /// Interaction logic for ParameterPropertiesWindow.xaml
    /// </summary>
    public partial class ParameterPropertiesWindow : Window
    {
        ICommand m_submitCommand;
        ParameterPropertiesDialogViewModel m_parampropVM;

        public ParameterPropertiesWindow(UDCModalDialog dialog, ParameterPropertiesDialogViewModel viewModel)
        {
            InitializeComponent();
            this.UDCModalDialog.Content = dialog;
            this.Title = dialog.DialogTitle;
            m_parampropVM = viewModel;
            dialog.OnDialogClosed += this.Dialog_OnDialogClosed;
            // Saved before the next line replaces it, so SubmitData can still run the dialog's own
            // submit logic.
            m_submitCommand = dialog.SubmitCommand;
            dialog.SubmitCommand = new RelayCommand((obj) => SubmitData(obj));

        }

        private void SubmitData(object obj)
        {
            m_submitCommand.Execute(obj);
            // Checked after the original submit runs, so validation errors keep the window open
            // for correction.
            if(!m_parampropVM.HasErrors)
            {
                Close();
            }

        }

        private void Dialog_OnDialogClosed(object sender, EventArgs e)
        {
            Close();
        }
    }
}

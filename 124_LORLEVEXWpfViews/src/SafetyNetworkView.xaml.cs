/*
 * Modal dialog for editing a safety network number, bound directly to an EditSNNViewModel. The
 * number's text box and a clipboard-watching form are created when the control loads. Submitting
 * validates that text box, commits the view model and publishes a close-modal event for the
 * dialog's scope. If the control unloads without a successful submit, the view model is reverted,
 * so edits made before closing are discarded.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.PageLayouts;
using LORLEVEX.WpfViews.WpfUtilities;

namespace LORLEVEX.WpfViews
{
    /// <summary>
    /// Interaction logic for EditSNNView.xaml
    /// </summary>
    public partial class EditSNNView : UserControl, IUDCModalDialog, IUDCHelp, IClipboardMonitor
    {
        EditSNNViewModel m_viewModel;
        Guid m_frameworkModalEventScope;
        /// <summary>
        /// Set only by a successful submit, and it decides whether unloading reverts the view
        /// model.
        /// </summary>
        bool m_wasSubmitted;

        public EditSNNView(EditSNNViewModel viewModel, Guid frameworkModalEventScope)
        {
            InitializeComponent();

            m_viewModel = viewModel;
            m_frameworkModalEventScope = frameworkModalEventScope;

            m_wasSubmitted = false;

            #region Setup Modal
            // The control serves as its own dialog content, and it tells the framework that it is
            // not an immediate-commit dialog.
            DialogContent = this;
            DialogTitle = LORLEVEX.WpfViews.Properties.Resources.SNN_DialogTitle;
            SubmitCommand = new RelayCommand(SubmitData);
            IsImmediateCommitDialog = false;
            #endregion

            this.DataContext = m_viewModel;

            // Runs once at construction so the paste button has a state from the start.
            CheckClipboard();

            Loaded += EditSNNView_Loaded;
            Unloaded += EditSNNView_Unloaded;
        }

        void EditSNNView_Unloaded(object sender, RoutedEventArgs e)
        {
            // If user did not submit the modal then we must revert anything on the viewmodel that may have been set
            if (m_wasSubmitted == false)
            {
                m_viewModel.Revert();
            }
        }

        private void EditSNNView_Loaded(object sender, RoutedEventArgs e)
        {
            SafetyNetworkNumberView.Content = SafetyNetworkNumberValueTextBox.BuildSafetyNetworkNumberView(m_viewModel);
            // The clipboard form is given this control and hosted in ClipboardHost.
            ClipboardHost.Child = new LORLEVEX.WpfViews.WpfUtilities.ClipboardForm(this);
        }

        /// <summary>
        /// Enables or disables the pasteButton based on what's in the clipboard.
        /// </summary>
        public void CheckClipboard()
        {
            
            PasteButton.IsEnabled = m_viewModel.IsClipboardDataValid();
        }

        #region IUDCModalDialog Members

        public ICommand SubmitCommand { get; set; }

        public void SubmitData(object obj)
        {
            if(IsValid() == true)
            {
                // The flag is set before the close event is published. When closing unloads the
                // control, an unset flag would revert the data that was just committed.
                m_wasSubmitted = true;
                m_viewModel.SubmitData();

                SendCloseModalEvent();
            }
        }

        private bool IsValid()
        {
            // Relies on the Loaded handler having placed a SafetyNetworkNumberValueTextBox in
            // SafetyNetworkNumberView.
            SafetyNetworkNumberValueTextBox safetyNetworkNumberValue = SafetyNetworkNumberView.Content as SafetyNetworkNumberValueTextBox;

            // On errors, the user sees an error message box, focus moves to the text box and the
            // dialog stays open.
            if (safetyNetworkNumberValue.HasValidationErrors())
            {
                ShowErrorMessageBox();
                safetyNetworkNumberValue.SetFocus();

                return false;
            }

            return true;
        }

        private void SendCloseModalEvent()
        {
            // Published through the shared event aggregator and tagged with the scope given to the
            // constructor.
            UdcFullBlockingEventArgs e = new UdcFullBlockingEventArgs(m_frameworkModalEventScope);
            e.CloseModal = true;
            EventAggregatorSingleton.Instance.EventAggregator.Publish<UdcFullBlockingEventArgs>(e);
        }

        private void ShowErrorMessageBox()
        {
            BasicMessageHelper.ShowMessageBox(new ImageStringMessage(LORLEVEX.WpfViews.Properties.Resources.Validation_Header_SNN,
                                                                     LORLEVEX.WpfViews.Properties.Resources.Validation_Message_SNN,
                                                                     MessageInputButtonData.GetOk()) { Image = SystemIcons.Error.ToBitmap() });
        }
        public UserControl DialogContent { get; set; }
        public string DialogTitle { get; set; }
        #endregion

        #region IUDCHelp Members

        public string HelpTopic
        {
            get { return "DeviceDefinition_Identity_SNN"; }
        }

        #endregion

        #region IUDCModalSubmit Members


        public bool IsImmediateCommitDialog { get; set; }

        #endregion
    }
}

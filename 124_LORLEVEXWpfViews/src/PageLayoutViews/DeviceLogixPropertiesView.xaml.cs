/*
 * Hosts a modal dialog for editing a DeviceLogix Author, Description and Revision. The constructor
 * fills the dialog members, including this control as the content, a title and a submit command,
 * and builds its own properties view model as the DataContext. When the host runs the submit
 * command, the edited values go back to the parent DeviceLogix view model passed in.
 */
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using LORLEVEX.WpfViews.Properties;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// Interaction logic for DeviceLogixPropertiesView.xaml
    /// </summary>
    public partial class DeviceLogixPropertiesView : UserControl, IUDCModalDialog, IUDCHelp
    {
        private IDeviceLogixPropertiesViewModel m_viewModel;
        private IDeviceLogixViewModel m_deviceLogixViewModel;
        private Guid m_frameworkModalEventScope;

        public UserControl DialogContent { get; set; }
        public string DialogTitle { get; set; }
        public bool IsImmediateCommitDialog { get; set; }
        public ICommand SubmitCommand { get; set; }

        public string HelpTopic
        {
            get { return "DeviceDetails_DeviceLogix_ChangeProperties"; }
        }

        /// <summary>
        /// The parent view model and the modal event scope are stored before the properties view
        /// model is built, because that constructor reads both fields.
        /// </summary>
        public DeviceLogixPropertiesView(IDeviceLogixViewModel deviceLogixViewModel, Guid frameworkModalEventScope)
        {
            InitializeComponent();

            m_frameworkModalEventScope = frameworkModalEventScope;
            m_deviceLogixViewModel = deviceLogixViewModel;
            DialogContent = this;
            DialogTitle = Properties.Resources.DeviceLogix_ChProperties;
            SubmitCommand = new RelayCommand(SubmitData);
            // The dialog is marked for immediate commit, so its host is expected to commit right
            // away when SubmitCommand runs.
            IsImmediateCommitDialog = true;
            m_viewModel = new DeviceLogixPropertiesViewModel(m_deviceLogixViewModel, m_frameworkModalEventScope);
            DataContext = m_viewModel;
        }

        /// <summary>
        /// The command argument is ignored: the three current values are read from the properties
        /// view model and passed in one call to the parent's SubmitChangedProperties.
        /// </summary>
        private void SubmitData(object obj)
        {
            m_deviceLogixViewModel.SubmitChangedProperties(
                                            m_viewModel.Author,
                                            m_viewModel.Description,
                                            m_viewModel.Revision);
        }
    }
}

using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.PageLayoutViewModels;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// The DeviceLogix page's tool that opens the DeviceLogix editor through the launch workflow;
    /// it is disabled while the editor is open.
    /// </summary>
    public class LaunchDlxToolModel : NotifyPropertyChanged, ISingleTool
    {
        private readonly IDeviceLogixViewModel m_viewModel;
        private readonly IDeviceLogixOperation m_operation;
        private readonly UDCFramework m_framework;

        public LaunchDlxToolModel(IDeviceLogixViewModel viewModel, IDeviceLogixOperation operation, UDCFramework framework)
        {
            m_viewModel = viewModel;
            m_operation = operation;
            m_framework = framework;
            Name = "DeviceLogix Editor";
            IsEnabled = operation != null && !viewModel.IsDlxEditorOpen;
            Command = new RelayCommand(Launch);
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        public ICommand Command { get; set; }

        public ImageSource Image { get; set; }

        public string Name { get; set; }

        public bool IsEnabled { get; set; }

        public string CustomToolTip { get; set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IDeviceLogixViewModel.IsDlxEditorOpen))
            {
                IsEnabled = m_operation != null && !m_viewModel.IsDlxEditorOpen;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        private async void Launch(object obj)
        {
            m_operation.SetPresentationFramework(m_framework);
            m_operation.CurrentOperation = m_operation.LaunchWorkflow;
            Result result = await m_operation.StartWorkflow().AsResult(true);
            if (result.IsError())
            {
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(result));
            }
        }
    }
}

using System;

using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.Model;
using LORLEVEX.ParameterComponents.View;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Model.StdDrive.Parameters;

namespace LORLEVEX.ParameterComponents.ViewModel
{
    /// <summary>
    /// ViewModel for Help and Launching the Parameter Properties Dialog 
    /// </summary>
    public class ParameterPropertiesLauncherViewModel
    {
        #region Fields

        /// <summary>
        /// Parameter cell type
        /// </summary>
        private ParameterCellType m_parameterCellType;

        /// <summary>
        /// IStdDrive Parameter Item
        /// </summary>
        private IStdDriveParameterItem m_parameter;

        /// <summary>
        /// IParameters model
        /// </summary>
        private IParameters m_parameters;

        #endregion

        #region Private Methods

        /// <summary>
        /// Determines whether this IParameters is a diagnostic items (rather than communications drivers)
        /// </summary>
        /// <returns>True if diagnostic items, otherwise false</returns>
        private bool SetIsDiagnostics()
        {
            // Diagnostic item lists are told apart from communications parameter lists by their
            // concrete type.
            if (m_parameters is DeviceObjects.DiagnosticItems.DsiDiagnosticItems || m_parameters is DeviceObjects.DiagnosticItems.DpiDiagnosticItems)
            {
                return true;
            }

            return false;
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterPropertiesLauncherViewModel"/> class.
        /// </summary>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="parameters">The parameters.</param>
        public ParameterPropertiesLauncherViewModel(ParameterCellType parameterType, IStdDriveParameterItem parameter, IParameters parameters)
        {
            m_parameterCellType = parameterType;
            m_parameter = parameter;
            m_parameters = parameters;
            m_help = new HelpImageViewModel(m_parameter);
            
            m_frameworkModalScope = parameters.FrameworkModalScope;

            // The result is not used here; LaunchDialog calls this again and uses that result.
            SetIsDiagnostics();

            ParameterPropertiesLaunchCommand = new RelayCommand(LaunchDialog);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the command to launch the properties dialog
        /// </summary>
        public System.Windows.Input.ICommand ParameterPropertiesLaunchCommand { get; private set; }

        private Guid m_frameworkModalScope;

        #endregion
        #region Private Methods

        /// <summary>
        /// Launches the dialog.
        /// </summary>
        /// <param name="obj">To satisfy delegate</param>
        private void LaunchDialog(object obj)
        {
            IParameterProperties model = null;

            // A parameter that is neither DPI nor DSI leaves the model null, and the dialog view
            // model constructor then dereferences it.
            if (m_parameter is IDpiBasicParameterItem)
            {
                model = new DpiParameterProperties((IDpiBasicParameterItem)m_parameter, m_parameterCellType);
            }

            // This check comes second, so an item that implements both interfaces gets the DSI
            // model.
            if (m_parameter is IDsiParameterItem)
            {
                model = new DsiParameterProperties((IDsiParameterItem)m_parameter, m_parameterCellType);
            }

            //setup event aggregator
            UdcFullBlockingEventArgs eventAgrs = new UdcFullBlockingEventArgs(m_frameworkModalScope);

            ParameterPropertiesDialogViewModel viewModel = new ParameterPropertiesDialogViewModel(model, m_help, m_frameworkModalScope);
            viewModel.IsDiagnosticItems = SetIsDiagnostics();

            // Both view models share one properties model, so set-to-default in the details pane
            // shows through in the main pane by way of PropertyChanged.
            ParameterPropertiesMoreDetailsViewModel morevm = new ParameterPropertiesMoreDetailsViewModel(model);
            Framework.UI.UDCModalDialog modal = new Framework.UI.UDCModalDialog(
                new ParameterPropertiesDialog(viewModel), new ParameterPropertiesMoreDetailsView(morevm), m_frameworkModalScope);
            eventAgrs.BlockingContent = modal;
            // Fixed dialog width in the units used by the blocking host.
            eventAgrs.Width = 550;
            eventAgrs.Mode = (int)LORLEVEX.Framework.API.Contracts.PartialBlockingMode.Full;

            //publish the event
            EventAggregatorSingleton.Instance.EventAggregator.Publish<UdcFullBlockingEventArgs>(eventAgrs);
        }
        #endregion

        #region m_helpsource
        private HelpImageViewModel m_help;
        #endregion
    }
}

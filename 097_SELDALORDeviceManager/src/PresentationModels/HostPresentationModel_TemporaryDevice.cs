namespace SELDALOR.DeviceManager.PresentationModels
{
    using LORLEVEX.DefaultPresentationBuilders;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.Utilities.WPF;
    using System.Windows.Input;

    /// <summary>
    /// Exposes the add-to-project and close-connection commands for a temporary device. Both
    /// forward to the ILoadNode it was given.
    /// </summary>
    public class HostPresentationModel_TemporaryDevice : ITemporaryDeviceModel, IRepositoryItem
    {
        /// <summary>
        /// Gets the add to project command.
        /// </summary>
        /// <value>
        /// The add to project command.
        /// </value>
        public ICommand AddToProject { get; }

        /// <summary>
        /// Gets the close connection command.
        /// </summary>
        /// <value>
        /// The close connection command.
        /// </value>
        public ICommand CloseConnection { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HostPresentationModel_TemporaryDevice"/> class.
        /// </summary>
        /// <param name="nodeOperations">The network node operations.</param>
        public HostPresentationModel_TemporaryDevice(ILoadNode nodeOperations)
        {
            // The lambdas capture nodeOperations, and the command parameter is ignored.
            AddToProject = new RelayCommand(p => nodeOperations.AddDeviceToProject());
            CloseConnection = new RelayCommand(p => nodeOperations.RemoveConnection());
        }
    }
}

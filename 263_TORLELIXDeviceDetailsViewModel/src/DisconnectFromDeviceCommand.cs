namespace TORLELIX.DeviceDetailsViewModel
{
    using TORLELIX.ModelInterface;
    using TORLELIX.ServicesProvider;
    using TORLELIX.Vsx.Globalization;
    using System.ComponentModel;

    /// <summary>
    /// DisconnectFromDeviceCommand Class.
    /// </summary>
    public class DisconnectFromDeviceCommand : AsyncCommand
    {

        /// <summary>
        /// Initializes a new instance of the DisconnectFromDeviceCommand class.
        /// </summary>
        public DisconnectFromDeviceCommand(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Provide an interface for the base class.
        /// </summary>
        protected override void OnExecute(DoWorkEventArgs e)
        {
            // If no data manager is registered, going offline is skipped. The result still reports
            // success.
            IDeviceDataManager dataMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            if (dataMgr != null)
            {
                dataMgr.ActiveDeviceConfiguration.OnlineSession.GoOffline();

            }
            // Success is always reported here, and the message is null rather than empty.
            e.Result = new AsyncCommand.Result(true, null);
        }

        public override string DisplayText
        {
            get { return ControllerStatusRes.DisconnectFromDeviceCommandCaption; }
        }
    }
}

/*
 * Assigns a new verification ID to the active device configuration and verifies it through the
 * online session on the background worker. It reports the success flag together with the ID as
 * text.
 */
namespace TORLELIX.DeviceDetailsViewModel
{
    using TORLELIX.ModelInterface;
    using TORLELIX.ServicesProvider;
    using TORLELIX.Vsx.Globalization;
    using System.ComponentModel;

    /// <summary>
    /// GenerateVerifyIdCommand class
    /// </summary>
    public class GenerateVerifyIdCommand : AsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the GenerateVerifyIdCommand class.
        /// </summary>
        public GenerateVerifyIdCommand(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Provide an interface for the base class.
        /// </summary>
        protected override void OnExecute(DoWorkEventArgs e)
        {
            bool result = false;
            IDeviceDataManager dataMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            dataMgr.ActiveDeviceConfiguration.SetVerificationID();
            result = dataMgr.ActiveDeviceConfiguration.OnlineSession.Verify();
            // The ID is read back after Verify and returned even when verification fails. As a
            // ushort it becomes a decimal string between 0 and 65535, carried to
            // RunWorkerCompleted handlers in Result.Message.
            ushort verificationId = dataMgr.ActiveDeviceConfiguration.GetVerificaitonID();
            e.Result = new AsyncCommand.Result(result, verificationId.ToString());
        }

        public override string DisplayText
        {
            get { return ControllerStatusRes.GenerateVerifyIdCommandCaption; }
        }
    }
}

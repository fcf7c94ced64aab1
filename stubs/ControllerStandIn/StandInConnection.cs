// Stand-in for a driver connection (RSLinx) to a device: Open accepts only the paths of the
// controllers listed in ControllerStandIn.xml and of the terminals listed in Terminals.xml, and each
// CIP request is answered by that device.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace ControllerStandIn
{
    public class StandInConnection : CommConnection, ICipConnectedMessaging
    {
        private IStandInDevice controller_;
        private string path_ = "";

        public override string ConnectionPath
        {
            get { return path_; }
        }

        public override string ConnectionPathDisplay
        {
            get { return path_; }
        }

        public override string Name
        {
            get { return "Controller stand-in"; }
        }

        public override uint MaximumOutstandingMessages { get; set; }

        public override IEnumerable<Guid> SupportedConnectionTypes
        {
            get { return new Guid[0]; }
        }

        public uint CipConnectionTimeoutDefaultValue
        {
            get { return 20000; }
        }

        public uint CipConnectionRpiDefaultValue
        {
            get { return 7500; }
        }

        public uint CipConnectionMaxPacketSize
        {
            get { return 502; }
        }

        public uint ConnectionId { get; private set; }

        public bool IsCipConnected { get; private set; }

        public override Result Open(string path)
        {
            StandInController controller;
            Terminal terminal;
            IStandInDevice device = null;
            if (path != null && StandInController.Controllers.TryGetValue(path, out controller))
                device = controller;
            else if (path != null && Terminal.Terminals.TryGetValue(path, out terminal))
                device = terminal;
            if (device == null)
                return new Result("No controller at path " + path, "Unable to open the path", "No controller answers at " + path + ".");

            controller_ = device;
            path_ = path;
            OnCommStatusChange(StatusConnection.Established);
            return Result.GetSuccessResult();
        }

        public Task<Result> ConnectAsync(byte[] ioi, uint packetSize, uint rpi, uint connectionTimeout, uint userToken, Action<Response<ConnectionStatus>> connectionStatusDelegate)
        {
            if (controller_ == null)
                return Task.FromResult(new Result("The path is not open"));

            IsCipConnected = true;
            ConnectionId = userToken;
            connectionStatusDelegate(new Response<ConnectionStatus>(userToken, ConnectionStatus.Established, DateTime.Now));
            return Task.FromResult(Result.GetSuccessResult());
        }

        public Task DisconnectAsync()
        {
            IsCipConnected = false;
            return Task.FromResult(0);
        }

        /// <summary>
        /// Answers at once on the caller's thread, so no message is ever outstanding.
        /// </summary>
        public override void SendMessage(OnlineMessage message, object userToken, Action<OnlineResponseMessage> callback)
        {
            OnlineResponseMessage response = new OnlineResponseMessage();
            response.UserToken = userToken;
            response.OriginalMessage = message;
            response.SendTimeStamp = DateTime.Now;

            CipMessage cip = message as CipMessage;
            int index = 0;
            uint classNumber;
            uint? instance, attribute;
            if (controller_ == null)
            {
                response.Result = new Result("The path is not open");
            }
            else if (cip == null || !cip.TryParseIoiToCia(true, ref index, out classNumber, out instance, out attribute))
            {
                response.Result = new CipResult(StandInController.PathSegmentError, null, cip);
            }
            else
            {
                byte[] reply;
                byte status = controller_.Answer(cip.ServiceNumber, classNumber, instance, attribute, cip.ServiceData ?? new byte[0], out reply);
                response.Data = reply;
                ushort? additional = controller_ is Terminal ? ((Terminal)controller_).AdditionalStatus : ((StandInController)controller_).AdditionalStatus;
                response.Result = status == 0 ? Result.GetSuccessResult() : new CipResult(status, additional == null ? null : BitConverter.GetBytes(additional.Value), cip);
            }
            response.ReceiveTimeStamp = DateTime.Now;
            callback(response);
        }

        public override Task<StatusConnection> TestConnection()
        {
            return Task.FromResult(Status);
        }

        public override void Cancel(IEnumerable<OnlineMessage> messages)
        {
        }

        public override void CancelAllMessages()
        {
        }

        protected override void Dispose(bool disposing)
        {
            IsCipConnected = false;
            controller_ = null;
            base.Dispose(disposing);
        }
    }
}

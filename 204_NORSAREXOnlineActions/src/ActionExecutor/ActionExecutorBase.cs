#define TRACE_PACKETS

namespace NORSAREX.OnlineActions.ActionExecutor
{
    #region Namespaces

    using NORSAREX.Base;
    using NORSAREX.Device.Interfaces.Comm;
    using NORSAREX.Logger;
    using NORSAREX.Pipes;
    using SELDALOR.PipeBase;
    using System;
    using System.Diagnostics;
    using System.Text;


    #endregion


    /// <summary>
    /// Executes the specific online action.
    /// </summary>
    public abstract class ActionExecutorBase : IActionExecutor
    {

        #region Members


        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the online action that needed to be executed.
        /// </summary>
        private IOnlineAction OnlineAction { get; set; }

        /// <summary>
        /// Gets or sets the transfer number which is used to define the chunk's order to upload.
        /// </summary>
        protected byte TransferNumber { get; set; }


        /// <summary>
        /// Gets or sets the transfer packet type which describes what type of packet is being transferred.
        /// </summary>
        protected byte TransferPacketType { get; set; }


        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionExecutorBase"/> class.
        /// </summary>
        /// <param name="action">The online action.</param>
        protected ActionExecutorBase(IOnlineAction action)
        {
            // A command that never sets the packet type is treated as a single packet, because 4
            // makes IsLastPacket true and the transfer loop ends after one send.
            OnlineAction = action;
            TransferNumber = 0;
            TransferPacketType = 4;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the action by internal logic.
        /// </summary>
        /// <returns>
        /// Operation result.
        /// </returns>
        protected int ExecuteActionInternal()
        {
            // Holds the status of the last command sent. A non-zero value means the error was
            // already logged in TransferAllPackets.
            int result = 0;
            foreach (ICIPServiceCommand cmd in OnlineAction.ServiceCommands)
            {
                TransferAllPackets(cmd, ref result);
                // The subclass decides whether a failed command stops the remaining commands or
                // lets them run.
                if (IsActionAbort(cmd, result))
                {
                    LcLogger.DebugFormat(ToString(), "Action was aborted for {0}", cmd);
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Transfers all packets until the last one received.
        /// </summary>
        /// <param name="serviceCmd">The command object.</param>
        private void TransferAllPackets(ICIPServiceCommand serviceCmd, ref int result)
        {
            // Sends the same command repeatedly until the response marks the last packet. After an
            // error it returns at once without a callback.
            bool loopRead = true;
            while (loopRead)
            {
                // Built again for each packet so that subclasses can embed the current
                // TransferNumber in the request.
                byte[] dataToSend = PreProcessPacket(serviceCmd);
                byte[] responseData;
                result = SendCIPServiceCode(serviceCmd, dataToSend, out responseData);
                LcLogger.DebugFormat(ToString(), "Sent {0}, Result: 0x{1:X4}", serviceCmd, result);

                LogDebugInfo("the dataToSend buffer", dataToSend);
                LogDebugInfo("the responseData buffer", responseData);

                // On a failed status the response is neither post-processed nor passed to the
                // callback.
                if (result != 0)
                {
                    ProcessErrorCode(result);
                    return;
                }
                // PostprocessPacket may update TransferPacketType, which IsLastPacket reads on the
                // next line, so this call must come first.
                responseData = PostprocessPacket(serviceCmd, responseData);

                LcLogger.DebugFormat(ToString(), "After PostprocessPacket: {0} transfer number={1} ", serviceCmd, TransferNumber);


                if (IsLastPacket)
                {
                    loopRead = false;
                    LcLogger.DebugFormat(ToString(), "Calling back {0}.", serviceCmd);

                    // The callback runs only once per command, on the last packet, and gets the
                    // post-processed data rather than the raw response.
                    ResponseCallback callback = serviceCmd.ResponseCallback;
                    if (callback != null)
                    {
                        callback(serviceCmd, responseData);
                    }
                }
                else
                {
                    // TransferNumber is a byte, so in the default unchecked context it wraps from
                    // 255 to 0.
                    TransferNumber++;
                }
            }
        }

        /// <summary>
        /// Calls to this method are compiled only where TRACE_PACKETS is defined, which this file
        /// does at its top.
        /// </summary>
        [Conditional("TRACE_PACKETS")]
        private void LogDebugInfo(string loggedDataProp, byte[] dataBuffer)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Dump as below");
            sb.AppendLine(string.Format("================\tDump {0} Begin\t================", loggedDataProp));
            if (null == dataBuffer)
            {
                sb.AppendLine(string.Empty);
            }
            else
            {
                sb.AppendLine(ConvertUtil.ConvertBytesToHexString(dataBuffer));
            }
            sb.AppendLine(string.Format("================\tDump {0} End\t================", loggedDataProp));

            LcLogger.Debug(this.ToString(), sb.ToString());
        }

        /// <summary>
        /// Determines whether the action is abort.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="result">The result.</param>
        /// <returns>
        ///   <c>true</c> if result is not zero or the command is two specifical command.
        /// </returns>
        protected abstract bool IsActionAbort(ICIPServiceCommand cmd, int result);

        /// <summary>
        /// Gets a value indicating whether the packet is the last one.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the packet is the last one; otherwise, <c>false</c>.
        /// </value>
        protected bool IsLastPacket
        {
            get
            {
                // Packet types 4 and 2 end a transfer; any other type keeps the loop requesting
                // packets.
                return TransferPacketType == 4 ||
                       TransferPacketType == 2;
            }
        }

        /// <summary>
        /// Processes the error code by displaying the error code.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        private void ProcessErrorCode(int errorCode)
        {
            // Maps the known pipe status codes 18 and 145 to readable messages; every other code
            // is logged with its number.
            switch (errorCode)
            {
                case 18:
                    LcLogger.Error(ToString(), "RSLinx timeout: I/O operation did not complete in time");
                    break;
                case 145:
                    LcLogger.Error(ToString(), "RSLinx connection lost.");
                    break;
                default:
                    LcLogger.ErrorFormat(ToString(), "Unknown error code during CIP transfer. Error Code: {0}", errorCode);
                    break;
            }
        }

        /// <summary>
        /// Sends the CIP service request.
        /// </summary>
        /// <param name="cmd">The CMD.</param>
        /// <param name="dataToSend">The data to send.</param>
        /// <param name="responseData">The response data.</param>
        /// <returns></returns>
        private int SendCIPServiceCode(ICIPServiceCommand cmd, byte[] dataToSend, out byte[] responseData)
        {
            if (cmd == null)
            {
                throw new ArgumentNullException("cmd");
            }

            byte serviceCode = cmd.ServiceCode;
            ushort classCode = cmd.ClassCode;
            ushort instanceId = cmd.InstanceId;
            ushort attributeId = cmd.AttributeId;

            // A new transaction and pipe client are created for every packet sent.
            PipeTransaction msg = new CIPMessageTransaction(classCode, instanceId, attributeId, serviceCode, dataToSend);

            PipeClient client = new PipeClient(OnlineAction.DeviceId);
            bool isSendSucceed = client.SendMessage(ref msg);

            // SendMessage takes the transaction by ref and may replace it, so the returned object
            // is cast back before its data is read.
            CIPMessageTransaction cipMsgTransaction = msg as CIPMessageTransaction;
            if (cipMsgTransaction == null)
            {
                throw new LcException(ToString(), "Should not be here!");
            }

            // The response is copied even when sending failed, so the caller always receives a
            // non-null array here.
            responseData = cipMsgTransaction.Data.ToArray();
            if (!isSendSucceed)
            {
                LcLogger.ErrorFormat(this.ToString(), "Error sending CIPMessage GeneralStatus: 0x{0:X2}, Result: 0x{1:X8}, serviceCode={2},classCode={3}, instance={4}, attribute={5}",
                            msg.GeneralStatus, msg.GetHResult(),
                            serviceCode.ToString(), classCode.ToString(), instanceId.ToString(), attributeId.ToString());
            }

            // The general status becomes the result, except that an error object with code 0x0B is
            // treated as success (0).
            int result = (int)msg.GeneralStatus;
            if (msg.GeneralStatus != 0 && msg.ErrorObject != null && msg.ErrorObject.ErrorCode == 0x0B)
            {
                result = 0;
            }

            return result;
        }
        #endregion

        #region IActionExecutor Members

        /// <summary>
        /// Pre process packet for some specialized data.
        /// </summary>
        /// <param name="cmd">Current service command.</param>
        protected virtual byte[] PreProcessPacket(ICIPServiceCommand cmd)
        {
            return cmd.DataToSend;
        }


        /// <summary>
        /// Post process packet for some specialized data.
        /// </summary>
        /// <param name="cmd">Current service command.</param>
        /// <param name="buffer">Data for post process.</param>
        /// <returns></returns>
        protected virtual byte[] PostprocessPacket(ICIPServiceCommand cmd, byte[] buffer)
        {
            return buffer;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <returns>
        /// Operation result.
        /// </returns>
        public abstract int ExecuteAction();

        #endregion
    }
}

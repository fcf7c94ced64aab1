namespace NORSAREX.OnlineActions
{
    #region Namespaces

    using System.Collections.Generic;
    using NORSAREX.Device.Interfaces;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Interfaces.Comm;

    #endregion

    /// <summary>
    /// The action to upload a CIP file.
    /// </summary>
    /// <seealso cref="NORSAREX.OnlineActions.OnlineActionBase" />
    public class CIPFileUploadAction: OnlineActionBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CIPFileUploadAction" /> class.
        /// </summary>
        /// <param name="configObject">The configuration object.</param>
        /// <param name="deviceId">The device identifier.</param>
        public CIPFileUploadAction(IConfigObject configObject, int deviceId)
            : base(configObject, deviceId)
        {
        }

        #endregion

        #region OnlineActionBase Members

        /// <summary>
        /// Gets the service commands that is going to be executed.
        /// </summary>
        /// <value>
        /// All service commands to execute.
        /// </value>
        public override IEnumerable<ICIPServiceCommand> ServiceCommands
        {
            get
            {
                // An object that is not an ICIPFile yields an empty list, so Execute sends nothing
                // and returns 0.
                List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();
                ICIPFile cipFile = this.ConfigObject as ICIPFile;
                if (cipFile != null)
                {
                    // The initiate request sends the maximum transfer size; attribute
                    // ushort.MaxValue is used for both commands here.
                    CIPServiceCommand cmd = new CIPServiceCommand("InitialUpload",
                        (byte)ServiceCode.InitiateUpload,
                        cipFile.ClassCode, cipFile.InstanceId, ushort.MaxValue,
                        new byte[] { CIPStandardConst.MaxTransferSizeOfCCW },
                        null);
                    cmds.Add(cmd);

                    // The single byte 0 is a placeholder: the file executor replaces it with the
                    // current TransferNumber for each packet.
                    cmd = new CIPServiceCommand("UploadTransfer",
                        (byte)ServiceCode.UploadTransfer,
                        cipFile.ClassCode, cipFile.InstanceId, ushort.MaxValue,
                        new byte[] { 0 },
                        new ResponseCallback(ProcessResponseData));
                    cmds.Add(cmd);
                }

                return cmds;
            }
        }

        /// <summary>
        /// Processes the response data.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="recvData">The received data.</param>
        /// <exception cref="NORSAREX.Base.LcException">The received data is null for ProcessResponseData</exception>
        protected override void ProcessResponseData(ICIPServiceCommand cmd, byte[] recvData)
        {
            base.ProcessResponseData(cmd, recvData);

            // base has already thrown for null data, so this check cannot be reached with null.
            if (recvData == null)
            {
                throw new NORSAREX.Base.LcException(this.ToString(), "The received data is null for ProcessResponseData");
            }

            // Only the upload transfer result, the reassembled file, is handed to the config
            // object.
            if ((byte)ServiceCode.UploadTransfer == cmd.ServiceCode)
            {
                this.ConfigObject.FromPacket(recvData);
            }
        }
        #endregion
    }
}

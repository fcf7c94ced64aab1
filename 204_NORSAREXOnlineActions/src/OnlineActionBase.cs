namespace NORSAREX.OnlineActions
{
    #region Namespaces

    using System;
    using System.Diagnostics;
    using System.Text;
    using NORSAREX.Device.Interfaces;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Interfaces.Comm;
    using System.Collections.Generic;
    using NORSAREX.Logger;
    using OnlineActions.ActionExecutor;
    using NORSAREX.Base;

    #endregion

    /// <summary>
    /// Common OnlineAction
    /// </summary>
    public abstract class OnlineActionBase : IOnlineAction
    {
        #region Delegate
        /// <summary>
        /// Produces the commands for one service code; stored per code in
        /// ServiceFunctionsDictionary.
        /// </summary>
        protected delegate IEnumerable<ICIPServiceCommand> ServiceFunctions();
        #endregion

        #region Members
        private Dictionary<int, ServiceFunctions> serviceFunctions_ = new Dictionary<int, ServiceFunctions>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the device identifier.
        /// </summary>
        /// <value>
        /// The device identifier.
        /// </value>
        public int DeviceId { get; private set; }


        /// <summary>
        /// Gets the config object.
        /// </summary>
        /// <value>
        /// The config object.
        /// </value>
        public IConfigObject ConfigObject { get; private set; }

        /// <summary>
        /// Gets the service commands that is going to be executed.
        /// </summary>
        /// <value>
        /// All service commands to execute.
        /// </value>
        public abstract IEnumerable<ICIPServiceCommand> ServiceCommands { get; }

        /// <summary>
        /// To record and contain method delegate for each service code.
        /// </summary>
        protected Dictionary<int, ServiceFunctions> ServiceFunctionsDictionary
        {
            get
            {
                return serviceFunctions_;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineActionBase"/> class.
        /// </summary>
        /// <param name="configObject">The config object.</param>
        /// <param name="deviceId">The device identifier.</param>
        protected OnlineActionBase(IConfigObject configObject, int deviceId)
        {
            ConfigObject = configObject;
            DeviceId = deviceId;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Processes the response data.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="recvData">The received data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// cmd
        /// or
        /// recvData
        /// </exception>
        protected virtual void ProcessResponseData(ICIPServiceCommand cmd, byte[] recvData)
        {
            // Both arguments are required; overrides call this first, so they get the same checks.
            if (cmd == null)
            {
                throw new ArgumentNullException("cmd");
            }
            if (recvData == null)
            {
                throw new ArgumentNullException("recvData");
            }

            LogDebugInfo(cmd, recvData);
        }

        [Conditional("TRACE_PACKETS")]
        private void LogDebugInfo(ICIPServiceCommand cmd, byte[] recvData)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Dump as below");
            sb.AppendLine(string.Format("================\tDump the response data (ClassCode={0}, InstanceId={1}, AttrubuteId={2})\t================",
                    cmd.ClassCode, cmd.InstanceId, cmd.AttributeId));
            sb.AppendLine(ConvertUtil.ConvertBytesToHexString(recvData));
            sb.AppendLine("================\tDump the response data end\t================");

            LcLogger.Debug(ToString(), sb.ToString());
        }
        #endregion

        #region IOnlineAction Members
        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="LcException">Failed to create the CIP connector.</exception>
        public int Execute()
        {
            // The executor type depends on the config object type, not on the action type.
            IActionExecutor executor = ActionExecutorFactory.Create(this);
            if (null == executor)
            {
                throw new LcException(ToString(), "Failed to create the CIP connector.");
            }

            return executor.ExecuteAction();
        }

        #endregion
    }
}

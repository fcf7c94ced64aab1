/*
 * Executes an online action whose packet payloads come from an authenticator rather than from the
 * commands. Each outgoing payload is replaced by the authenticator's next request, and each
 * response is handed back to it. The action stops early when the authenticator reports an abort. A
 * process-wide semaphore admits one such execution at a time, so authentication and
 * password-setting exchanges from different wrapper instances never interleave.
 */
using System.Reflection;
using System.Threading;
using TORLELIX.CIPProtocols;
using TORLELIX.CIPProtocols.OnlineAction;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.Authentication
{
    /// <summary>
    /// CIPAuthConnWrapper.
    /// </summary>
    public class CIPAuthConnWrapper : CIPConnectionWrapper
    {
        private const int InitialCount = 1;
        private const int MaxCount = 1;
        private static GSRLogger logger_;
        private IAuthenticator authenticator_;
        /// <summary>
        /// Static with a single slot, so it is shared by every wrapper instance and admits one
        /// ExecuteAction at a time; an unnamed Semaphore is local to this process.
        /// </summary>
        private static Semaphore sync_ = new Semaphore(InitialCount, MaxCount);

        #region Properties

        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CIPAuthConnWrapper" /> class.
        /// </summary>
        /// <param name="authenticator">The authenticator.</param>
        /// <param name="action">The action.</param>
        public CIPAuthConnWrapper(IAuthenticator authenticator, IOnlineAction action)
            : base(action)
        {
            authenticator_ = authenticator;
        }

        #endregion Constructor

        #region Methods

        #region Public

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <returns>Execution status.</returns>
        public override int ExecuteAction()
        {
            int result = 0;

            // Blocks without a timeout until the slot is free. The release in finally frees the
            // slot even when the base execution throws; without it, every later exchange would
            // wait forever.
            sync_.WaitOne();
            try
            {
                result = base.ExecuteAction();
            }
            finally
            {
                sync_.Release();
            }

            return result;
        }

        #endregion Public

        #region Protected

        /// <summary>
        /// Preprocess the packet.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>Payload data.</returns>
        protected override byte[] PreprocessPacket(ICIPServiceCommand cmd)
        {
            // With an authenticator, its request replaces whatever the command would supply and
            // cmd is ignored, so only the authenticator's own state selects the step of the
            // exchange.
            if (authenticator_ != null)
            {
                return authenticator_.GetRequestData();
            }

            return base.PreprocessPacket(cmd);
        }

        /// <summary>
        /// Postprocess the packet.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="buf">Payload data.</param>
        /// <returns>Processing status.</returns>
        protected override byte[] PostprocessPacket(ICIPServiceCommand cmd, byte[] buf)
        {
            if (authenticator_ != null)
            {
                // The authenticator consumes the response to advance its state, and null is
                // returned in place of the base result.
                authenticator_.SetResponseData(buf);

                return null;
            }

            return base.PostprocessPacket(cmd, buf);
        }

        /// <summary>
        /// Determines whether [is action abort] by [the specified result].
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="result">The result.</param>
        /// <returns>
        ///   <c>true</c> if [is action abort] [the specified result]; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsActionAbort(ICIPServiceCommand cmd, int result)
        {
            // An authenticator abort stops the action even when the device returned 0; otherwise
            // any non-zero result aborts.
            if (authenticator_ != null && authenticator_.IsAuthenticatingAbort)
            {
                return true;
            }

            return result != 0;
        }

        #endregion Protected

        #endregion Methods
    }
}

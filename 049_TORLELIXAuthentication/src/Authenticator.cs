/*
 * Base implementation of IAuthenticator that holds what concrete authenticators share: the
 * session, the device data manager, the password to use and the raw error code reported by the
 * device. Its default members report not authenticated, not protected and no abort. Its
 * SetPassword and VerifyPassword only log and clear the error code, so subclasses override them
 * and call the base first. ErrorMessage always passes the stored code through ProcessErrorMessage.
 * The base version of that method returns an empty string, so readable text appears only when a
 * subclass maps the codes.
 */
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.Authentication
{
    /// <summary>
    /// Authenticator.
    /// </summary>
    public abstract class Authenticator : IAuthenticator
    {
        /// <summary>
        /// Shared by every instance and created on first use through Logger.
        /// </summary>
        private static GSRLogger logger_;
        private IConfigObject authenticationObj_;
        protected readonly IDeviceDataManager dataMgr_;
        protected readonly IOnlineSession session_;
        /// <summary>
        /// Password a subclass stores for building its protocol messages; empty until set.
        /// </summary>
        protected string password_ = string.Empty;
        /// <summary>
        /// Raw error code as received from the device, not display text; ErrorMessage converts it
        /// on each read.
        /// </summary>
        protected string errorMessage_ = string.Empty;

        #region Properties

        #region Private

        /// <summary>
        /// Creates the logger for the declaring type, Authenticator, on first access and returns
        /// the cached instance afterwards.
        /// </summary>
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

        #endregion Private

        #region Protected

        /// <summary>
        /// Gets the authentication object.
        /// </summary>
        /// <value>The authentication object.</value>
        protected IConfigObject AuthenticationObj
        {
            get
            {
                // Created from the data manager on first access and then cached. While dataMgr_ is
                // null, or creation yields null, the getter returns null and retries on the next
                // access.
                if (authenticationObj_ == null && dataMgr_ != null)
                {
                    authenticationObj_ = dataMgr_.CreateCIPObjByKey(CIPDefConsts.CIP_AuthenticationObj);
                }

                return authenticationObj_;
            }
        }

        #endregion Protected

        #region Public

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public string ErrorMessage { get { return ProcessErrorMessage(errorMessage_); } }

        /// <summary>
        /// Gets the authentication status.
        /// </summary>
        /// <value>
        /// The authentication status.
        /// </value>
        public virtual bool IsAuthenticated { get { return false; } }

        /// <summary>
        /// Gets the protection status of device.
        /// </summary>
        /// <value>
        /// The protection status of device.
        /// </value>
        public virtual bool IsDeviceProtected { get { return false; } }

        /// <summary>
        /// Gets the authenticating abort status.
        /// </summary>
        /// <value>
        /// The authenticating abort status.
        /// </value>
        public virtual bool IsAuthenticatingAbort { get { return false; } }

        #endregion Public

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Authenticator" /> class.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="dataMgr">The data manager.</param>
        protected Authenticator(IOnlineSession session, IDeviceDataManager dataMgr)
        {
            // Either argument may be null; a null dataMgr_ leaves AuthenticationObj null for the
            // lifetime of the instance.
            session_ = session;
            dataMgr_ = dataMgr;
        }

        #endregion Constructor

        #region Methods

        #region Public

        /// <summary>
        /// Updates the device password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>
        /// Execution status.
        /// </returns>
        public virtual bool SetPassword(string password)
        {
            Logger.Info("Set Password is executed.");
            // Clearing the code here means any code present after the call was set during this
            // attempt.
            errorMessage_ = string.Empty;

            // The base always reports success; overrides compute the real result after calling it.
            return true;
        }

        /// <summary>
        /// Verifies the device password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>
        /// Execution status.
        /// </returns>
        public virtual bool VerifyPassword(string password)
        {
            Logger.Info("Verify Password is executed.");
            errorMessage_ = string.Empty;

            return true;
        }

        /// <summary>
        /// Gets the request data.
        /// </summary>
        public abstract byte[] GetRequestData();

        /// <summary>
        /// Sets the response data.
        /// </summary>
        /// <param name="data">The data.</param>
        public abstract void SetResponseData(byte[] data);

        /// <summary>
        /// Determines whether the specified error is avaliable.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <returns>
        ///   <c>true</c> if this instance is error avaliable; otherwise, <c>false</c>.
        /// </returns>
        public abstract bool IsErrorAvaliable(string error);

        #endregion Public

        #region Protected

        /// <summary>
        /// Processes the error message.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>Processed message.</returns>
        protected virtual string ProcessErrorMessage(string errorMessage)
        {
            // Every code maps to an empty string here, so ErrorMessage stays empty unless a
            // subclass overrides this.
            return string.Empty;
        }

        #endregion Protected

        #endregion Methods
    }
}

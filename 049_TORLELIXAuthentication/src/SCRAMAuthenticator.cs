/*
 * Authenticates to the device with a SCRAM exchange, then uses the resulting salted password to
 * change the device password through an AES-encrypted message. VerifyPassword resets state and
 * runs AuthenMsgAction. During that action, GetRequestData and SetResponseData step through client
 * first, server first, client final and server final, and a stored ServerFirst marks which step is
 * current. GenerateClientProof computes both the proof and the server signature IsAuthenticated
 * expects. SetPassword relies on the salted password and nonces left by an earlier VerifyPassword,
 * and sets a flag that redirects both calls to the encrypted request and reply.
 */
using System;
using System.Reflection;
using System.Text;
using TORLELIX.CIPProtocols.OnlineAction;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.Authentication
{
    /// <summary>
    /// SCRAMAuthenticator.
    /// </summary>
    public class SCRAMAuthenticator : Authenticator
    {
        /// <summary>
        /// Error codes as they appear after the e= prefix; ProcessErrorMessage maps them, and
        /// IsAuthenticatingAbort checks for this one.
        /// </summary>
        public const string UserQuotaExceeded = "user-quota-exceeded";

        public const string InvalidProof = "invalid-proof";

        public const string CommunicationFailed = "communication-failed";

        /// <summary>
        /// Random bytes per nonce; Hi also uses it as the PBKDF2 output length.
        /// </summary>
        private const int NonceBytesLength = 20;

        /// <summary>
        /// Hi throws when the server salt is shorter than this many bytes.
        /// </summary>
        private const int MinSaltLength = 8;

        /// <summary>
        /// Each server attribute starts with a letter and '=' (r=, s=, i=, v=); parsing skips these
        /// two characters without checking the letter.
        /// </summary>
        private const int PrefixLength = 2;

        /// <summary>
        /// PBKDF2 iteration count for the password-setting key, independent of the count the server
        /// sends.
        /// </summary>
        private const int SetPasswordIteration = 5291;

        /// <summary>
        /// Length in bytes of the AES-256 password-setting key.
        /// </summary>
        private const int KeyBytesLength = 32;

        private const string ClientKey = "Client Key";

        private const string ServerKey = "Server Key";

        /// <summary>
        /// User name placed in n=; GenerateClientProof also uses it directly when rebuilding the
        /// bare first message.
        /// </summary>
        private const string ClientName = "ccw";

        /// <summary>
        /// The full first message carries the n,, header; only the bare form without the header
        /// enters the AuthMessage.
        /// </summary>
        private const string ClientFirstFormat = "n,,n={0},r={1}";

        private const string ClientFirstBareFormat = "n={0},r={1}";

        private const string ChannelName = "biws";

        private const string ClientFinalFormat = "c={0},r={1},p={2}";

        /// <summary>
        /// Client final message without the proof; it forms the last part of the AuthMessage.
        /// </summary>
        private const string ClientFinalWithoutProofFormat = "c={0},r={1}";

        /// <summary>
        /// Appended to the Base64 password both for the PBKDF2 input and inside the
        /// password-setting message.
        /// </summary>
        private const string StaticSalt = "STATIC_SALT_PLACEHOLDER";

        private const string SetPasswordMessageFormat = "p={0}";

        /// <summary>
        /// The plain password message is padded with NUL characters to this length before
        /// encryption; a longer message is left as it is.
        /// </summary>
        private const int SetPasswordMessageLength = 80;

        /// <summary>
        /// Length of the IV that prefixes the password-setting reply.
        /// </summary>
        private const int IVDataLength = 16;

        private const string ErrorPrefix = "e=";

        private static GSRLogger logger_;

        /// <summary>
        /// Replaced each time ClientFirst is read; GetServerNonce strips this many characters from
        /// clientServerNonce_.
        /// </summary>
        private string clientNonce_ = string.Empty;

        private byte[] serverSalt_;

        private int serverIteration_;

        private string serverNonce_ = string.Empty;

        private string clientFirstMessageBare_ = string.Empty;

        /// <summary>
        /// Combined nonce from the server's r= attribute, echoed back in the client final message.
        /// </summary>
        private string clientServerNonce_ = string.Empty;

        /// <summary>
        /// Base64 server signature the client expects, set by GenerateClientProof and compared with
        /// serverSignature_ by IsAuthenticated.
        /// </summary>
        private string computedSignature_ = string.Empty;

        private string serverSignature_ = string.Empty;

        /// <summary>
        /// While true, GetRequestData and SetResponseData use the password-setting buffers instead
        /// of the SCRAM steps.
        /// </summary>
        private bool isPasswordSettingInProgress_;

        /// <summary>
        /// Derived when the request is built and reused to decrypt the reply, so both must happen
        /// within one SetPassword call.
        /// </summary>
        private byte[] passwordSettingKey_;

        /// <summary>
        /// Set by GenerateClientProof and not cleared by Init; GeneratePasswordSettingKey derives
        /// the AES key from it.
        /// </summary>
        private byte[] saltedPassword_;

        /// <summary>
        /// Non-null once a server first response has arrived; this is what switches GetRequestData
        /// from ClientFirst to ClientFinal.
        /// </summary>
        private byte[] serverFirst_;

        private byte[] serverFinal_;

        /// <summary>
        /// All string and byte conversions use ASCII, where characters outside ASCII become '?'.
        /// </summary>
        private readonly Encoding authenEncoding_ = Encoding.ASCII;

        #region Properties

        /// <summary>
        /// Gets the client first data.
        /// </summary>
        /// <value>
        /// The client first data.
        /// </value>
        public byte[] ClientFirst
        {
            get
            {
                string user = Normalize(ClientName);
                // Reading this property has side effects: it draws a fresh nonce and rebuilds
                // clientFirstMessageBare_. It must therefore be read once per exchange, before
                // ClientFinal. With nonce N the message is n,,n=ccw,r=N.
                clientNonce_ = GenerateNonce();
                var clientFirstMessage = string.Format(ClientFirstFormat, user, clientNonce_);
                clientFirstMessageBare_ = string.Format(ClientFirstBareFormat, user, clientNonce_);
                Logger.DebugFormat("Client First: {0}", clientFirstMessage);

                return authenEncoding_.GetBytes(clientFirstMessage);
            }
        }

        /// <summary>
        /// Gets the client final data.
        /// </summary>
        /// <value>
        /// The client final data.
        /// </value>
        public byte[] ClientFinal
        {
            get
            {
                var channelBinding = Normalize(ChannelName);
                // Also fills computedSignature_ and saltedPassword_. When no salt was parsed, the
                // proof is empty, the message ends with p= and nothing after it, and
                // IsAuthenticated stays false.
                var proof = GenerateClientProof(password_, serverSalt_, serverIteration_);

                var clientFinalMessage = string.Format(ClientFinalFormat,
                    channelBinding,
                    clientServerNonce_,
                    proof);

                Logger.DebugFormat("Client Final: {0}", clientFinalMessage);

                return authenEncoding_.GetBytes(clientFinalMessage);
            }
        }

        /// <summary>
        /// Gets the server first data.
        /// </summary>
        /// <value>
        /// The server first data.
        /// </value>
        public byte[] ServerFirst
        {
            get
            {
                return serverFirst_;
            }

            set
            {
                // The raw bytes are stored before parsing, so ServerFirst becomes non-null even
                // for an error reply or one that fails to parse.
                serverFirst_ = value;
                ParseServerFirst(value);
            }
        }

        /// <summary>
        /// Gets the server final data.
        /// </summary>
        /// <value>
        /// The server final data.
        /// </value>
        public byte[] ServerFinal
        {
            get
            {
                return serverFinal_;
            }

            set
            {
                serverFinal_ = value;
                ParseServerFinal(value);
            }
        }

        /// <summary>
        /// Gets the authentication status.
        /// </summary>
        /// <value>
        /// The authentication status.
        /// </value>
        public override bool IsAuthenticated
        {
            get
            {
                // Empty when no server final arrived or it carried an error.
                if (string.IsNullOrWhiteSpace(serverSignature_))
                {
                    return false;
                }

                // Ordinal comparison of Base64 strings; Init clears both at the start of each
                // VerifyPassword, so they belong to the same exchange.
                return computedSignature_.EqualsOrdinal(serverSignature_);
            }
        }

        /// <summary>
        /// Gets the authenticating abort status.
        /// </summary>
        /// <value>
        /// The authenticating abort status.
        /// </value>
        public override bool IsAuthenticatingAbort
        {
            get
            {
                // Only user-quota-exceeded aborts; for other codes the wrapper's abort decision
                // rests on the result code alone.
                return errorMessage_.EqualsOrdinal(UserQuotaExceeded);
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SCRAMAuthenticator" /> class.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="dataMgr">The data manager.</param>
        public SCRAMAuthenticator(IOnlineSession session, IDeviceDataManager dataMgr)
            : base(session, dataMgr)
        {
            // Starts from the same cleared state that each VerifyPassword re-establishes.
            Init();
        }

        #endregion Constructor

        #region Methods

        #region Private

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

        /// <summary>
        /// Initializes.
        /// </summary>
        private void Init()
        {
            // Clears every field the SCRAM steps depend on, so the next GetRequestData yields
            // ClientFirst; saltedPassword_ and the password-setting buffers keep their values.
            serverFirst_ = null;
            serverFinal_ = null;
            clientNonce_ = string.Empty;
            clientFirstMessageBare_ = string.Empty;
            clientServerNonce_ = string.Empty;
            serverSalt_ = null;
            serverIteration_ = 0;
            computedSignature_ = string.Empty;
            serverSignature_ = string.Empty;
            isPasswordSettingInProgress_ = false;
            passwordSettingKey_ = null;
            errorMessage_ = string.Empty;
        }

        /// <summary>
        /// Encrypts the password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="salt">The salt.</param>
        /// <returns>Encrypted password.</returns>
        private string EncryptPassword(string password, string salt)
        {
            var result = string.Empty;

            // Example: password abc becomes YWJj followed by the salt; a null or empty password
            // yields the salt alone.
            if (!string.IsNullOrEmpty(password))
            {
                var passwordBuffer = authenEncoding_.GetBytes(password);
                result = Convert.ToBase64String(passwordBuffer);
            }

            return result + salt;
        }

        /// <summary>
        /// Generates the nonce.
        /// </summary>
        /// <returns>Nonce.</returns>
        private string GenerateNonce()
        {
            // 20 random bytes encode to a 28-character Base64 string, which may contain '+', '/'
            // and '='.
            return Convert.ToBase64String(Cryptographic.GetRNGBytes(NonceBytesLength));
        }

        /// <summary>
        /// Gets the server nonce.
        /// </summary>
        /// <returns>Server nonce.</returns>
        private string GetServerNonce()
        {
            string serverNonce = string.Empty;

            if (!string.IsNullOrWhiteSpace(clientServerNonce_) && !string.IsNullOrWhiteSpace(clientNonce_))
            {
                // Removes as many leading characters as clientNonce_ has without comparing them.
                // Example: abc and abcXYZ give XYZ. If clientServerNonce_ is shorter, Remove
                // throws, and SetPassword catches that. A blank value in either field gives an
                // empty result.
                serverNonce = clientServerNonce_.Remove(0, clientNonce_.Length);
            }

            return serverNonce;
        }

        /// <summary>
        /// Generates the salted password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="salt">The salt.</param>
        /// <param name="iterationCount">The iteration count.</param>
        /// <returns>Salted password.</returns>
        private byte[] GenerateSaltedPassword(string password, byte[] salt, int iterationCount)
        {
            Normalize(password);
            // The PBKDF2 input is the Base64 password followed by StaticSalt, the same form the
            // password-setting message carries.
            var normalizedPassword = EncryptPassword(password, StaticSalt);
            var saltedPassword = Hi(normalizedPassword, salt, iterationCount);

            return saltedPassword;
        }

        /// <summary>
        /// Generates the client proof.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="salt">The salt.</param>
        /// <param name="iterationCount">The iteration count.</param>
        /// <returns>Client proof.</returns>
        private string GenerateClientProof(string password, byte[] salt, int iterationCount)
        {
            // Without a parsed salt no keys are derived, computedSignature_ keeps its value and
            // the proof is empty.
            if (salt == null)
            {
                return string.Empty;
            }

            Logger.Debug("Generate client proof.");
            var saltedPassword = GenerateSaltedPassword(password, salt, iterationCount);
            // Kept so SetPassword can derive the password-setting key from it.
            saltedPassword_ = saltedPassword;

            var clientKey = HMAC(ClientKey, saltedPassword);
            var storedKey = H(clientKey);

            // Rebuilt here rather than read from clientFirstMessageBare_; the two match because
            // Normalize returns its input unchanged.
            var cFinalWithoutProof1 = string.Format(ClientFirstBareFormat, ClientName, clientNonce_);
            var serverFirstMessage = authenEncoding_.GetString(serverFirst_);

            var channelBinding = Normalize(ChannelName);
            var cFinalWithoutProof2 = string.Format(ClientFinalWithoutProofFormat, channelBinding, clientServerNonce_);
            // The AuthMessage is client-first-bare, server-first and client-final-without-proof
            // joined by commas. Both signatures are computed over it, so it must match what the
            // server builds byte for byte.
            var authMessage = string.Format("{0},{1},{2}", cFinalWithoutProof1, serverFirstMessage, cFinalWithoutProof2);

            var clientSignature = HMAC(authMessage, storedKey);
            // The proof is the client key XORed with the client signature, as SCRAM defines it.
            var clientProof = Cryptographic.DoXOR(clientKey, clientSignature);

            var serverKey = HMAC(ServerKey, saltedPassword);
            var serverSignature = HMAC(authMessage, serverKey);
            // Stored rather than returned; IsAuthenticated compares it with the v= value from the
            // server final.
            computedSignature_ = Convert.ToBase64String(serverSignature);

            return Convert.ToBase64String(clientProof);
        }

        /// <summary>
        /// Parses the server first data.
        /// </summary>
        /// <param name="data">The data.</param>
        private void ParseServerFirst(byte[] data)
        {
            if (data == null)
            {
                return;
            }

            try
            {
                string serverFirstMessage = authenEncoding_.GetString(data);
                if (serverFirstMessage.Contains(ErrorPrefix))
                {
                    // Any occurrence of e= in the text counts as an error, and everything after
                    // the first two characters is kept. Example: e=user-quota-exceeded stores
                    // user-quota-exceeded, which aborts the action.
                    errorMessage_ = serverFirstMessage.Substring(ErrorPrefix.Length);

                    return;
                }

                string[] messageSubParts = serverFirstMessage.Split(',');
                // The expected shape is r=...,s=...,i=.... Any other part count is ignored without
                // logging and leaves serverSalt_ null, so ClientFinal sends an empty proof.
                if (messageSubParts.Length != 3)
                {
                    return;
                }

                // Parts are read by position, not by prefix: r=abcXYZ gives abcXYZ.
                clientServerNonce_ = messageSubParts[0].Substring(PrefixLength);

                string serverSalt = messageSubParts[1].Substring(PrefixLength);
                this.serverSalt_ = Convert.FromBase64String(serverSalt);

                // i=4096 gives 4096; a non-numeric value throws after the nonce and salt have
                // already been set.
                this.serverIteration_ = Convert.ToInt32(messageSubParts[2].Substring(PrefixLength));
            }
            catch (Exception ex)
            {
                // Exceptions from Substring, Base64 decoding or number parsing are logged and
                // swallowed, so the exchange continues with whichever fields were set before the
                // failure.
                Logger.ErrorFormat("Parsing server first exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Parses the server final data.
        /// </summary>
        /// <param name="data">The data.</param>
        private void ParseServerFinal(byte[] data)
        {
            if (data == null)
            {
                return;
            }

            try
            {
                string serverFinalMessage = authenEncoding_.GetString(data);
                if (serverFinalMessage.Contains(ErrorPrefix))
                {
                    // Example: e=invalid-proof stores invalid-proof, while v=SIG stores SIG in
                    // serverSignature_.
                    errorMessage_ = serverFinalMessage.Substring(ErrorPrefix.Length);
                }
                else
                {
                    this.serverSignature_ = serverFinalMessage.Substring(PrefixLength);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Parsing server first exception: {0}", ex.Message);
            }
        }

        #region Password Setting

        /// <summary>
        /// Generates the password setting request.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="serverNonce">The server nonce.</param>
        /// <returns>Password setting request.</returns>
        private byte[] GeneratePasswordSettingRequest(string password, string serverNonce)
        {
            Logger.Debug("Generate Password Setting Request.");
            var setPasswordMessage = GeneratePasswordSettingMsg(password);

            // Needs saltedPassword_ from an earlier GenerateClientProof; if it is null,
            // Convert.ToBase64String throws and SetPassword catches the exception.
            passwordSettingKey_ = GeneratePasswordSettingKey(saltedPassword_, serverNonce);

            byte[] iv = null;
            // The cipher call generates the IV and returns it through iv.
            var encryptedData = Cryptographic.AES256Encrypt(passwordSettingKey_, out iv, setPasswordMessage);

            // The request is the IV followed by the ciphertext, the same layout
            // ParsePasswordSettingResponse expects of the reply.
            var passwordSettingReq = new byte[iv.Length + encryptedData.Length];
            Buffer.BlockCopy(iv, 0, passwordSettingReq, 0, iv.Length);
            Buffer.BlockCopy(encryptedData, 0, passwordSettingReq, iv.Length, encryptedData.Length);

            return passwordSettingReq;
        }

        /// <summary>
        /// Generates the password setting MSG.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>Plain data.</returns>
        private byte[] GeneratePasswordSettingMsg(string password)
        {
            var encPassword = EncryptPassword(password, StaticSalt);
            var message = string.Format(SetPasswordMessageFormat, encPassword);
            // Example: a 30-character message gets 50 NULs to reach 80; the reply's trailing NULs
            // are stripped the same way when it is parsed.
            message = message.PadRight(SetPasswordMessageLength, '\0');

            return authenEncoding_.GetBytes(message);
        }

        /// <summary>
        /// Generates the password setting key.
        /// </summary>
        /// <param name="saltedPassword">The salted password.</param>
        /// <param name="serverNonce">The server nonce.</param>
        /// <returns>Password setting key.</returns>
        private byte[] GeneratePasswordSettingKey(byte[] saltedPassword, string serverNonce)
        {
            var salt = authenEncoding_.GetBytes(serverNonce);
            var data = Convert.ToBase64String(saltedPassword);

            // The server nonce bytes act as the PBKDF2 salt and the Base64 salted password as its
            // input, producing a 32-byte key after 5291 iterations.
            return Cryptographic.GetPBKDF2Bytes(data, salt, SetPasswordIteration, KeyBytesLength);
        }

        /// <summary>
        /// Parses the password setting response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>Processing status.</returns>
        private bool ParsePasswordSettingResponse(byte[] response)
        {
            if (response == null || response.Length < IVDataLength)
            {
                // A reply shorter than the IV is rejected without setting errorMessage_.
                return false;
            }

            var iv = new byte[IVDataLength];
            Buffer.BlockCopy(response, 0, iv, 0, IVDataLength);

            // Example: a 48-byte reply splits into a 16-byte IV and 32 bytes of ciphertext;
            // exactly 16 bytes leaves the ciphertext empty.
            var dataLength = response.Length - IVDataLength;
            var encryptedData = new byte[dataLength];
            Buffer.BlockCopy(response, IVDataLength, encryptedData, 0, dataLength);

            // Decrypts with the key derived for the request, which GeneratePasswordSettingRequest
            // set earlier in this SetPassword call.
            var decryptedData = Cryptographic.AES256Decrypt(passwordSettingKey_, iv, encryptedData);
            var result = authenEncoding_.GetString(decryptedData);

            var setPasswordResult = result.TrimEnd('\0');

            // Padding NULs have been removed at this point; any decrypted reply without e= counts
            // as success.
            if (setPasswordResult.Contains(ErrorPrefix))
            {
                errorMessage_ = setPasswordResult.Substring(ErrorPrefix.Length);
            }
            else
            {
                return true;
            }

            return false;
        }

        #endregion Password Setting

        #region Error Message

        /// <summary>
        /// Processes the error message.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>Processed message.</returns>
        protected override string ProcessErrorMessage(string errorMessage)
        {
            string processedMessage = string.Empty;
            if (string.IsNullOrWhiteSpace(errorMessage))
            {
                return processedMessage;
            }

            // user-quota-exceeded and communication-failed return localized text. invalid-proof
            // and any unknown code fall through to the log line and yield an empty string.
            switch (errorMessage)
            {
                case UserQuotaExceeded:
                    {
                        processedMessage = CommsRes.UserQuotaExceeded;
                    }

                    return processedMessage;

                case InvalidProof:
                    break;

                case CommunicationFailed:
                    {
                        processedMessage = CommsRes.CommunicationFailedText;
                    }

                    return processedMessage;
            }

            Logger.ErrorFormat("Authentication Error Message: {0}", processedMessage);

            return processedMessage;
        }

        #endregion Error Message

        #region SCRAM-SHA1

        /// <summary>
        /// Returns its input unchanged, so every call site gets the same string back.
        /// </summary>
        private string Normalize(string value)
        {
            return value;
        }

        private byte[] Hi(string password, byte[] salt, int iterationCount)
        {
            // A salt of fewer than 8 bytes throws. The exception leaves GetRequestData through the
            // ClientFinal getter, and VerifyPassword catches it if it reaches that far.
            if (salt.Length < MinSaltLength)
            {
                string errLog = string.Format("Length of salt is {0} smaller than 8 bytes.", salt.Length);
                Logger.Error(errLog);
                throw new Exception(errLog);
            }

            // Produces NonceBytesLength (20) bytes of PBKDF2 output.
            return Cryptographic.GetPBKDF2Bytes(password, salt, iterationCount, NonceBytesLength);
        }

        private byte[] HMAC(string key, byte[] data)
        {
            // The string is ASCII-encoded and passed first to GetHMACHash, the byte array second.
            return Cryptographic.GetHMACHash(authenEncoding_.GetBytes(key), data);
        }

        private byte[] H(byte[] data)
        {
            // Used to turn the client key into the stored key.
            return Cryptographic.GetSha1Hash(data);
        }

        #endregion SCRAM-SHA1

        #endregion Private

        #region Public

        /// <summary>
        /// Updates the device password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>
        /// Execution status.
        /// </returns>
        public override bool SetPassword(string password)
        {
            // The base call logs and clears errorMessage_. The password is used only inside the
            // encrypted message and is not stored in password_.
            base.SetPassword(password);

            int actionResult = 0;
            try
            {
                isPasswordSettingInProgress_ = true;

                // Built before the action runs so GetRequestData can return it immediately. It
                // needs saltedPassword_, clientNonce_ and clientServerNonce_ from an earlier
                // VerifyPassword on this instance.
                passwordSettingRequest_ = GeneratePasswordSettingRequest(password, GetServerNonce());
                var settingPasswordAction = new PasswordSettingAction(this, session_, AuthenticationObj);

                actionResult = settingPasswordAction.Execute();
                if (actionResult == 0)
                {
                    // Success needs both a zero action result and a decrypted reply without e=.
                    return ParsePasswordSettingResponse(passwordSettingResponse_);
                }
            }
            catch (Exception ex)
            {
                var errMsg = string.Format("Set password exception:{0}.", ex.Message);
                Logger.Error(errMsg);
            }
            finally
            {
                // Cleared in finally so a later VerifyPassword returns to the SCRAM steps even
                // after an exception.
                isPasswordSettingInProgress_ = false;
            }

            Logger.Debug("Execute setting password failed.");
            return false;
        }

        /// <summary>
        /// Verifies the device password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>
        /// Execution status.
        /// </returns>
        public override bool VerifyPassword(string password)
        {
            base.VerifyPassword(password);

            int actionResult = 0;
            // Reset before storing the password so the exchange starts from ClientFirst with no
            // leftover server data.
            Init();

            try
            {
                password_ = password;
                IOnlineAction authenMsgAction = new AuthenMsgAction(this, session_, AuthenticationObj);

                actionResult = authenMsgAction.Execute();
                if (actionResult != 0)
                {
                    // Any non-zero result overwrites a code the server may have sent, so
                    // ErrorMessage then shows the communication-failure text.
                    errorMessage_ = CommunicationFailed;
                    Logger.Error("Execute authenticating failed.");
                }
            }
            catch (Exception ex)
            {
                var errMsg = string.Format("Verify password exception:{0}.", ex.Message);
                Logger.Error(errMsg);
            }

            // The return value depends only on the signature comparison, not on actionResult;
            // after an exception it reflects whatever state was reached.
            return IsAuthenticated;
        }

        /// <summary>
        /// Gets the request data.
        /// </summary>
        public override byte[] GetRequestData()
        {
            // Choice order: password setting first, then ClientFinal once ServerFirst is stored,
            // otherwise ClientFirst. Trace: call 1 sends ClientFirst, the reply is stored as
            // ServerFirst, call 2 sends ClientFinal, and its reply becomes ServerFinal.
            if (isPasswordSettingInProgress_)
            {
                return passwordSettingRequest_;
            }

            if (ServerFirst != null)
            {
                return ClientFinal;
            }

            return ClientFirst;
        }

        /// <summary>
        /// Sets the response data.
        /// </summary>
        /// <param name="data">The data.</param>
        public override void SetResponseData(byte[] data)
        {
            if (isPasswordSettingInProgress_)
            {
                // The reply is stored as is; ParsePasswordSettingResponse decrypts it after the
                // action returns.
                passwordSettingResponse_ = data;
                return;
            }

            // A null first reply leaves ServerFirst null, so the next request is ClientFirst again
            // with a new nonce.
            if (ServerFirst != null)
            {
                ServerFinal = data;
            }
            else
            {
                ServerFirst = data;
            }
        }

        /// <summary>
        /// Determines whether the specified error is avaliable.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <returns>
        ///   <c>true</c> if this instance is error avaliable; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsErrorAvaliable(string error)
        {
            // Compares against the raw code, such as invalid-proof, not the localized text
            // ErrorMessage returns.
            return errorMessage_.EqualsOrdinal(error);
        }

        #endregion Public

        /// <summary>
        /// Set by SetPassword before the action and returned by GetRequestData while the flag is
        /// set.
        /// </summary>
        public byte[] passwordSettingRequest_;

        /// <summary>
        /// Written by SetResponseData during password setting and read afterwards by SetPassword;
        /// Init does not clear it.
        /// </summary>
        public byte[] passwordSettingResponse_;

        #endregion Methods
    }
}

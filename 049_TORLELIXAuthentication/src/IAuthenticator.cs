namespace TORLELIX.Authentication
{
    /// <summary>
    /// IAuthenticator.
    /// </summary>
    public interface IAuthenticator
    {
        /// <summary>
        /// Gets the authentication status.
        /// </summary>
        /// <value>
        /// The authentication status.
        /// </value>
        bool IsAuthenticated { get; }

        /// <summary>
        /// Gets the protection status of device.
        /// </summary>
        /// <value>
        /// The protection status of device.
        /// </value>
        bool IsDeviceProtected { get; }

        /// <summary>
        /// Gets the authenticating abort status.
        /// </summary>
        /// <value>
        /// The authenticating abort status.
        /// </value>
        bool IsAuthenticatingAbort { get; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The error message.</value>
        string ErrorMessage { get; }

        /// <summary>
        /// Updates the device password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>Execution status.</returns>
        bool SetPassword(string password);

        /// <summary>
        /// Verifies the device password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>Execution status.</returns>
        bool VerifyPassword(string password);

        /// <summary>
        /// Gets the request data.
        /// </summary>
        byte[] GetRequestData();

        /// <summary>
        /// Sets the response data.
        /// </summary>
        /// <param name="data">The data.</param>
        void SetResponseData(byte[] data);

        /// <summary>
        /// Determines whether the specified error is avaliable.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <returns>
        ///   <c>true</c> if this instance is error avaliable; otherwise, <c>false</c>.
        /// </returns>
        bool IsErrorAvaliable(string error);
    }
}

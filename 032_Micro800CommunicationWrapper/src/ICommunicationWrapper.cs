using LORLEVEX.Comm;

namespace Micro800CommunicationWrapper
{
    /// <summary>
    /// Define base class for specific module wrapper, for instance DNETWrapper
    /// Here should be unidirectional open method used to get verson/device ID/address...
    /// </summary>
    public interface ICommunicationWrapper
    {
        /// <summary>
        /// Get all attribute value after open connection successfully
        /// </summary>
        /// <returns>Trus if get all attribute value successed, otherwise, false</returns>
        /// <remarks>Use BackgroundWorker to get attribute all asynchronously</remarks>
        bool GetAttributesValue();

        /// <summary>
        /// Set the current message type
        /// </summary>
        /// <param name="messageType">Connected/Unconnected message</param>
        void SetMessageType(CommunicationMetadata.CommunicationMessageType messageType);

        /// <summary>
        /// Open the connection with specific path
        /// </summary>
        /// <param name="path">The device path</param>
        /// <returns>True if connection open success, otherwise, false</returns>
        bool OpenConnection(string path);

        /// <summary>
        /// Close the valid communication connection
        /// </summary>
        void CloseConnection();
    }
}

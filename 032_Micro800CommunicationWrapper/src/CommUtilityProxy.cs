using System;
using LORLEVEX.Comm;
using SELDALOR.CommsUtility;
using LORLEVEX.Utilities.Message;

namespace Micro800CommunicationWrapper
{
    /// <summary>
    /// Proxy class to wrapper the communication layer CommUtilityProxy.Dll, to reduce coupling with that component
    /// </summary>
    public class CommUtilityProxy : ICommUtilityProxy
    {
        /// <summary>
        /// CommUtility component used to communication with remote module
        /// </summary>
        private CCWCommsUtility commUtility;

        /// <summary>
        /// Communication message type, Unconnected or Connected Message
        /// </summary>
        private CommunicationMetadata.CommunicationMessageType messageType;

        /// <summary>
        /// Gets the current communication connection.
        /// </summary>
        /// <value>The current communication connection.</value>
        public CommConnection CurrentCommConnection { get; private set; }

        /// <summary>
        /// ctor to initialize member variable <see cref="CCWCommsUtility"/>
        /// </summary>
        /// <param name="messageType">Communication Message type, Unconnected message or Connected message</param>
        public CommUtilityProxy(CommunicationMetadata.CommunicationMessageType messageType)
        {
            // Only unconnected messaging is implemented, so a proxy built with ConnectedMessage
            // throws on every open or close call rather than failing silently.
            this.messageType = messageType;            
            commUtility = new CCWCommsUtility();
        }

        /// <summary>
        /// Open an unconnected connection on the given path
        /// </summary>
        /// <param name="path">CCP for Ethernet, CIP path for Serial</param>
        /// <returns>True if the connection was opened, otherwise false</returns>
        public bool OpenConnection(string path)
        {
            // Guarded before opening so a connected-mode proxy never leaves a half-open
            // unconnected link behind.
            if (messageType == CommunicationMetadata.CommunicationMessageType.ConnectedMessage)
            {
                throw new Exception("Connected message is not supported in current case.");
            }

            // The opened connection is cached here; callers read it back through
            // CurrentCommConnection after a true return.
            CurrentCommConnection = commUtility.OpenUcmmconnection(path);

            // A null connection from the utility is the only failure signal, so it is turned into
            // false here instead of an exception.
            return CurrentCommConnection != null;
        }

        /// <summary>
        /// Implement the close connection method to close the path that previous opened
        /// </summary>
        public void CloseConnection()
        {
            if (this.messageType == CommunicationMetadata.CommunicationMessageType.ConnectedMessage)
            {
                throw new Exception("Connected message is not supported in current case.");
            }

            // Closes the single UCMM link held by the utility; no path is needed because only one
            // is opened per proxy.
            commUtility.CloseUcmmconnection();           
        }

        /// <summary>
        /// Get attribute value for input specific commonnection. 
        /// This method is primarily to wrapper the static method used to get single value.
        /// </summary>
        /// <param name="commConnection">CommConnection<see cref="CommConnection"/> is a specific path used to communicate with several moudule</param>
        /// <param name="classCode">The common specific scope in CIP protocol</param>
        /// <param name="instanceID">The input module's identify number</param>
        /// <param name="attributeID">The input attribute's ID value</param>
        /// <returns><see cref="OnlineResponseMessage" /></returns>
        public OnlineResponseMessage GetUcmmSingleAttribute(CommConnection commConnection, uint classCode, uint instanceID, uint attributeID)
        {
            // Thin pass-through so callers depend on the interface rather than the static
            // messaging class, which keeps the wrapper testable.
            return CommsUcmmIXLObjectMessaging.GetUcmmSingleAttribute(commConnection, classCode, instanceID, attributeID);
        }

        /// <summary>
        /// Get attribute value for input specific commonnection by All attribute.
        /// </summary>
        /// <param name="commConnection">CommConnection<see cref="CommConnection"/> is a specific path used to communicate with several moudule</param>
        /// <param name="serviceCode">Service code used in CIP message, used only for GetAttributeAll and setAttributeAll</param>
        /// <param name="classCode">The common specific scope in CIP protocol</param>
        /// <param name="instanceID">The input module's identify number</param>
        /// <param name="dataToSend">Used for the command and attribute list, the package format will different for putting or getting service</param>
        /// <returns>Online Message Response (<see cref="OnlineResponseMessage"/>)</returns>
        public OnlineResponseMessage GetUcmmAllAttribute(CommConnection commConnection, byte serviceCode, uint classCode, uint instanceID, byte[] dataToSend)
        {
            return CommsUcmmIXLObjectMessaging.GetUcmmAllAttribute(commConnection, serviceCode, classCode, instanceID, dataToSend);
        }


        /// <summary>
        /// Release the resource holded, here CCWCommsUtility
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed because there is no finalizer work; all cleanup is the
            // managed utility's Dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the resource
        /// </summary>
        /// <param name="disposing">True if dispose the managed resource</param>
        private void Dispose(bool disposing)
        {
            // Only managed cleanup exists, so nothing runs when disposing is false.
            if (disposing)
            {
                // Get rid of the managed resources
                commUtility.Dispose();
            }
        }
    }
}

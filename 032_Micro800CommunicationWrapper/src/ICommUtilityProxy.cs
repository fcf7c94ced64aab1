using System;
using LORLEVEX.Comm;
using LORLEVEX.Utilities.Message;

namespace Micro800CommunicationWrapper
{
    /// <summary>
    /// Define a proxy used to call CommUtilityProxy.Dll to wrapper the communication details
    /// </summary>
    public interface ICommUtilityProxy : IDisposable
    {
        /// <summary>
        /// Open the connection based on the input path
        /// </summary>
        /// <param name="path">CCP for Ethernet, CIP path for serial</param>
        /// <returns>True if success, otherwise false.</returns>
        bool OpenConnection(string path);

        /// <summary>
        /// Close the comm connection
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// Gets the current communication connection.
        /// </summary>
        /// <value>The current communication connection.</value>
        CommConnection CurrentCommConnection { get; }        

        /// <summary>
        /// Get UCMM Attribute value of specific attribute, 
        /// </summary>
        /// <param name="commConnection">Communication connection, we need to pass at least 1 to use CIP service</param>
        /// <param name="classCode">The common specific scope in CIP protocol</param>
        /// <param name="instanceID">The input module's identify number</param>
        /// <param name="attributeID">The input attribute's ID value</param>
        /// <returns>The corresponding attribute value</returns>
        OnlineResponseMessage GetUcmmSingleAttribute(CommConnection commConnection, uint classCode, uint instanceID, uint attributeID);
    }
}

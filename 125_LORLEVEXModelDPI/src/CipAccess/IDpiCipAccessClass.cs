using System;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.CipAccess
{
    /// <summary>
    /// provides the ability to Read/Write Cip Messages. The caller is responsible for remembering what the message is, and parsing what is returned.
    /// </summary>
    [ComVisible(true), Guid("3A46FC56-9E5A-4eb2-A915-A0930252CD3D")]
    [CLSCompliant(false)]
    public interface IDpiCipAccessClass
        : IDpiModuleData
    {
        /// <summary>
        /// Sends a CIP Message and returns the response, provides a lock during communications.
        /// </summary>
        /// <param name="fullMessage">the message to send</param>
        /// <returns>the response data</returns>
        Response<Byte[]> SendCipMessage(CipMessage fullMessage);
        /// <summary>
        /// Sends a CIP Message and passes the response to the callback, provides a lock during communications.
        /// </summary>
        /// <param name="fullMessage">the message to send</param>
        /// <param name="userToken">a caller object</param>
        /// <param name="callback">receives the response data</param>
        void SendCipMessage(CipMessage fullMessage, Object userToken, Action<Response<Byte[]>> callback);
    }
}

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.CipAccess
{
    /// <summary>
    /// This provides the ability to exchange data with a device with a CIP Message
    /// </summary>
    public interface IWriteCipMessageAdapter
    {
        /// <summary>
        /// Sends a full CIP message and returns the response data.
        /// </summary>
        Response<byte[]> WriteFullCipMessage(CipMessage data);
    }
}

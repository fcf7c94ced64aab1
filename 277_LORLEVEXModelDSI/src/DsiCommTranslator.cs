using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;

namespace LORLEVEX.Model.DSI
{
    /// <summary>
    /// Wraps the shared DPI reply readers for DSI drives and differs from them only in which base
    /// reply errors mark the connection as faulty.
    /// </summary>
    public static class DsiCommTranslator
    {
        /// <summary>
        /// Interprets the base DPI stuff for the response.
        /// </summary>
        /// <param name="response">The online response message</param>
        /// <param name="startIndex">Ref for the current index into the array of bytes that represents "response". This will be incremented by the number of bytes consumed.</param>
        /// <param name="connection">connection</param>
        /// <returns>Outcome of interpreting the fixed fields.</returns>
        public static Result InterpretBaseDpi(OnlineResponseMessage response, ref int startIndex, IConnection connection)
        {
            Result result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, connection);

            if (!result.IsSuccess())
            {
                // A failure that is not a DpiResult carries no error code to sort, so it is
                // returned without touching the connection.
                if ((result is DpiResult))
                {
                    DpiResult dpiResult = result as DpiResult;
                switch (dpiResult.ErrorCode)
                {
                        // The error codes listed here are left to the caller as ordinary failures
                        // and do not mark the connection.
                        case DpiError.InstanceNotSupported:
                        case DpiError.DataValueOutOfRange:
                        case DpiError.NotEnoughData:
                        case DpiError.ObjectStateConflict:
                        case DpiError.ResourceUnavailable:
                        case DpiError.RouterMessageError:
                        case DpiError.TooMuchData:
                        case DpiError.ServiceNotValid:
                        case DpiError.ServiceFailed:
                        case DpiError.TransportError:
                           break;
                        // Any other failure code, including one added to DpiError later, sets the
                        // translator error on the connection; add a code above to keep it out of
                        // that path.
                        default:
                            TranslatorConnection.SetTranslatorError(connection);
                            break;
                }
            }
            }
            // The result is returned unchanged in every case, so callers still see the failure
            // even when the connection was marked.
            return result;
        }

       /// <summary>
       /// Interprets a uint read from the response
       /// </summary>
       /// <param name="response">response</param>
       /// <param name="connection">connection</param>
       /// <returns>outcome of the read</returns>
        public static Response<uint> InterpretUInt32Read(OnlineResponseMessage response, IConnection connection)
        {
            // The number and text readers below pass straight through to DpiCommTranslator, so
            // they flag the connection by the DPI rules, not by the DSI list above.
            return DpiCommTranslator.InterpretUInt32Read(response, connection);
        }
        /// <summary>
        /// Interprets a ushort read from the response
        /// </summary>
        /// <param name="response">response</param>
        /// <param name="connection">connection</param>
        /// <returns>outcome of the read</returns>
        public static Response<ushort> InterpretUInt16Read(OnlineResponseMessage response, IConnection connection)
        {
            return DpiCommTranslator.InterpretUInt16Read(response, connection);
        }
        /// <summary>
        /// Interprets a byte read from the response
        /// </summary>
        /// <param name="response">response</param>
        /// <param name="connection">connection</param>
        /// <returns>outcome of the read</returns>
        public static Response<byte> InterpretByteRead(OnlineResponseMessage response, IConnection connection)
        {
            return DpiCommTranslator.InterpretByteRead(response, connection);
        }
        /// <summary>
        /// Interprets a string read from the response. The string is "length" characters long (unlike the other string parser that
        /// looks for a null terminator)
        /// </summary>
        /// <param name="response">response</param>
        /// <param name="connection">connection</param>
        /// <param name="length">the length of the string</param>
        /// <returns>outcome of the read</returns>
        public static Response<string> InterpretStringRead(OnlineResponseMessage response, IConnection connection, int length)
        {
            return DpiCommTranslator.InterpretStringRead(response, connection, length);
        }
        /// <summary>
        /// Interprets a string read from the response. The string is assumed to end with a null terminator (unlike the other string parser,
        /// where the length is known).
        /// </summary>
        /// <param name="response">response</param>
        /// <param name="connection">connection</param>
        /// <returns>the string read</returns>
        public static Response<string> InterpretStringNRead(OnlineResponseMessage response, IConnection connection)
        {
            return DpiCommTranslator.InterpretStringNRead(response, connection);
        }

    }
}

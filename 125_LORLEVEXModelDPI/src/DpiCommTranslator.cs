/*
 * Turns DPI online responses into results and typed values. InterpretBaseDpi runs the common
 * header parse from DpiParsing, moves the start index past it, and marks the connection with a
 * translator error when the DPI error code is not one of a set of tolerated codes. Each
 * Interpret*Read extension starts at byte 0 and stops with a bare Response if the header fails.
 * Otherwise it reads one value from response.Data at the advanced index, adds the original message
 * to the log and the result text, and wraps the value with the receive time stamp.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI
{
    public static class DpiCommTranslator
    {
        /// <summary>
        /// Shared first step for every reader here and for the item translators; callers must pass
        /// the same startIndex on to their payload parser.
        /// </summary>
        public static Result InterpretBaseDpi(this OnlineResponseMessage response, ref int startIndex, IConnection connection)
        {
            var result = DpiParsing.InterpretBaseDpi(response, ref startIndex);

            // Only a DpiResult carries an ErrorCode; any other Result is returned without touching
            // the connection.
            if (result is DpiResult localResult)
            {
                // Codes in this list, NoError included, leave the connection as it is; any other
                // code sets the translator error, yet the result is still returned unchanged to
                // the caller.
                if (localResult.ErrorCode != DpiError.NoError &&
                    localResult.ErrorCode != DpiError.DataValueOutOfRange &&
                    localResult.ErrorCode != DpiError.ServiceNotValid &&
                    localResult.ErrorCode != DpiError.ObjectStateConflict &&
                    localResult.ErrorCode != DpiError.TooMuchData &&
                    localResult.ErrorCode != DpiError.ServiceFailed &&
                    localResult.ErrorCode != DpiError.NotEnoughData &&
                    localResult.ErrorCode != DpiError.DataValueOutOfRange &&
                    localResult.ErrorCode != DpiError.AttributeNotSupported &&
                    localResult.ErrorCode != DpiError.ClassNotSupported &&
                    localResult.ErrorCode != DpiError.InstanceNotSupported)
                {
                    TranslatorConnection.SetTranslatorError(connection);
                }
            }

            return result;
        }

        #region Data Interpreters

        public static Response<ulong> InterpretUInt64Read(this OnlineResponseMessage response, IConnection connection)
        {
            // Reading always begins at the first byte of the response; InterpretBaseDpi advances
            // the index to where the value starts.
            var startIndex = 0;
            var result = InterpretBaseDpi(response, ref startIndex, connection);
            // On header failure the Response holds only the result, with no value or time stamp.
            if (!result.IsSuccess())
            {
                return new Response<ulong>(result);
            }

            ulong value;
            // The payload parse result replaces the header result, so the returned Response
            // reports whether the value itself could be read.
            result = DpiParsing.TryGetUInt64(response.Data, ref startIndex, out value);
            // The original message goes both to the log and, through the extension below, onto the
            // end of the result's message text.
            result.AppendOriginalMessageToLog(response.OriginalMessage);
            result.UpdateResultMessageWithOriginalMessage(response);
            // The value is whatever TryGetUInt64 left in its out parameter, so the result, not the
            // value, tells whether it is valid.
            return new Response<ulong>(null, result, value, response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Same steps as InterpretUInt64Read, reading a uint with TryGetUInt32.
        /// </summary>
        public static Response<uint> InterpretUInt32Read(this OnlineResponseMessage response, IConnection connection)
        {
            var startIndex = 0;
            var result = InterpretBaseDpi(response, ref startIndex, connection);
            if (!result.IsSuccess())
            {
                return new Response<uint>(result);
            }

            uint value;
            result = DpiParsing.TryGetUInt32(response.Data, ref startIndex, out value);
            result.AppendOriginalMessageToLog(response.OriginalMessage);
            result.UpdateResultMessageWithOriginalMessage(response);
            return new Response<uint>(null, result, value, response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Same steps, reading a ushort with TryGetUInt16.
        /// </summary>
        public static Response<ushort> InterpretUInt16Read(this OnlineResponseMessage response, IConnection connection)
        {
            var startIndex = 0;
            var result = InterpretBaseDpi(response, ref startIndex, connection);
            if (!result.IsSuccess())
            {
                return new Response<ushort>(result);
            }

            ushort value;
            result = DpiParsing.TryGetUInt16(response.Data, ref startIndex, out value);
            result.AppendOriginalMessageToLog(response.OriginalMessage);
            result.UpdateResultMessageWithOriginalMessage(response);
            return new Response<ushort>(null, result, value, response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Same steps, reading one byte with TryGetByte.
        /// </summary>
        public static Response<byte> InterpretByteRead(this OnlineResponseMessage response, IConnection connection)
        {
            var startIndex = 0;
            var result = InterpretBaseDpi(response, ref startIndex, connection);
            if (!result.IsSuccess())
            {
                return new Response<byte>(result);
            }

            byte value;
            result = DpiParsing.TryGetByte(response.Data, ref startIndex, out value);
            result.AppendOriginalMessageToLog(response.OriginalMessage);
            result.UpdateResultMessageWithOriginalMessage(response);
            return new Response<byte>(null, result, value, response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Same steps; length is handed to TryGetString as the string length expected after the
        /// header.
        /// </summary>
        public static Response<string> InterpretStringRead(this OnlineResponseMessage response, IConnection connection,
            int length)
        {
            var startIndex = 0;
            var result = InterpretBaseDpi(response, ref startIndex, connection);
            if (!result.IsSuccess())
            {
                return new Response<string>(result);
            }

            string value;
            result = DpiParsing.TryGetString(response.Data, length, ref startIndex, out value);
            result.AppendOriginalMessageToLog(response.OriginalMessage);
            result.UpdateResultMessageWithOriginalMessage(response);
            return new Response<string>(null, result, value, response.ReceiveTimeStamp);
        }

        public static Response<string> InterpretStringNRead(this OnlineResponseMessage response, IConnection connection)
        {
            var startIndex = 0;
            var result = InterpretBaseDpi(response, ref startIndex, connection);
            if (!result.IsSuccess())
            {
                return new Response<string>(result);
            }

            string value;
            // TryGetStringN takes no length from the caller, so the parser alone decides how many
            // bytes form the string.
            result = DpiParsing.TryGetStringN(response.Data, ref startIndex, out value);
            result.AppendOriginalMessageToLog(response.OriginalMessage);
            result.UpdateResultMessageWithOriginalMessage(response);
            return new Response<string>(null, result, value, response.ReceiveTimeStamp);
        }

        public static Result UpdateResultMessageWithOriginalMessage(this Result toUpdate, OnlineResponseMessage messageResponse)
        {
            // Returns the input unchanged when it is null, or when the response or its
            // OriginalMessage is null: with a null response the ?. yields null, and null != false
            // is true.
            if (toUpdate.IsNull() || messageResponse?.OriginalMessage.IsNull() != false)
            {
                return toUpdate;
            }

            // A newline goes in only between existing text and the original message, so an empty
            // message gets no leading blank line; "Timeout" becomes "Timeout", a newline, then the
            // message text.
            if (toUpdate.Message.HasContent())
            {
                toUpdate.Message += Environment.NewLine;
            }
            toUpdate.Message += messageResponse.OriginalMessage.ToString();

            // The same instance is returned, so the readers above can ignore the return value.
            return toUpdate;
        }

        #endregion
    }
}

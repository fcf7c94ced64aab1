using System;
using System.Globalization;
using System.Text;

namespace LORLEVEX.Utilities.Message.CIP
{
    public static class CipParsing
    {
        /// <summary>
        /// Verify the minimum size of a message.
        /// </summary>
        /// <param name="data">The byte[] of the data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="minimumSize">The minimum accepted size of the message.</param>
        /// <returns>The result of the test.</returns>
        public static Result VerifyMinSize(byte[] data, int startIndex, int minimumSize)
        {
            // The check is relative to startIndex, so a reply of 10 bytes read from index 4 with
            // minimumSize 8 fails because 10 < 12. Bytes before startIndex never count toward the
            // minimum.
            if (data.Length < startIndex + minimumSize)
            {
                // Status 0x13 is the failure for too little data; the array is reported short
                // rather than indexed past its end.
                return new CipResult((byte)0x13);
            }
            else
            {
                return Result.GetSuccessResult();
            }
        }

        /// <summary>
        /// Verify the minimum and maximum size of a message.
        /// </summary>
        /// <param name="data">The byte[] of the data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="minimumSize">The minimum accepted size of the message.</param>
        /// <param name="maximumSize">The maximum accepted size of the message.</param>
        /// <returns>The result of the test.</returns>
        public static Result VerifyMinMaxSize(byte[] data, int startIndex, int minimumSize, int maximumSize)
        {
            // Both bounds are measured from startIndex. With startIndex 2, min 4 and max 6, an
            // array of 6 to 8 bytes passes.
            if (data.Length < startIndex + minimumSize)
            {
                return new CipResult((byte)0x13);
            }
            else if (data.Length > startIndex + maximumSize)
            {
                // Status 0x15 marks a reply longer than the accepted maximum; the minimum is
                // tested first, so a short array never reaches this branch.
                return new CipResult((byte)0x15);
            }
            else
            {
                return Result.GetSuccessResult();
            }
        }

        /// <summary>
        /// Interprets the base CIP.
        /// </summary>
        /// <typeparam name="TData">The type of the data.</typeparam>
        /// <param name="response">The response.</param>
        /// <param name="userToken">The user token.</param>
        /// <param name="expectedDataSize">Expected size of the data.</param>
        /// <param name="startIndex">The start index.</param>
        public static Response<TData> InterpretBaseCip<TData>(
            Response<byte[]> response, object userToken, int expectedDataSize, ref int startIndex)
        {
            // The byte-level result and timestamp are carried over with default data, so callers
            // get a typed response even when nothing can be parsed.
            var cipResponse = new Response<TData>(userToken, response.Result, default(TData), response.ReceiveTimeStamp);
            // A failed transport result is returned unchanged, and no size check runs on data that
            // may be missing.
            if (cipResponse.Result.IsSuccess() == false)
            {
                return cipResponse;
            }

            // A negative expectedDataSize skips the size check, which suits replies of variable
            // length.
            if (expectedDataSize >= 0)
            {
                // A success result here is replaced by the size verdict; startIndex is not
                // advanced.
                cipResponse.Result = VerifyMinSize(response.Data, startIndex, expectedDataSize);
            }
            return cipResponse;
        }

        /// <summary>
        /// Convert to StringN formatted byte array
        /// </summary>
        public static byte[] GetBytesForStringN(string value)
        {
            return DpiParsing.GetBytesForStringN(value);
        }

        /// <summary>
        /// Convert from StringN format to string
        /// </summary>
        public static Result TryGetStringN(byte[] data, ref int startIndex, out string stringData)
        {
            return DpiParsing.TryGetStringN(data, ref startIndex, out stringData);
        }

        /// <summary>
        /// Convert from ShortString format to string
        /// </summary>
        public static Result TryGetShortString(byte[] data, ref int startIndex, out string stringData)
        {
            return DpiParsing.TryGetShortString(data, ref startIndex, out stringData);
        }

        /// <summary>
        /// Builds the ShortString byte form of value, the counterpart of TryGetShortString.
        /// </summary>
        public static byte[] GetBytesForShortString(string value)
        {
            return DpiParsing.GetBytesForShortString(value);
        }

        /// <summary>
        /// Performs a simple call to decode a string of a set length from the message and then move the startIndex to the next location.
        /// </summary>
        /// <param name="data">Array that contains the message</param>
        /// <param name="startIndex">Position in the array that the string starts in.</param>
        /// <param name="length">The length if the string.</param>
        /// <param name="strValue">The string from the array.</param>
        public static Result TryGetString(byte[] data, ref int startIndex, int length, out string strValue)
        {
            // On a short array strValue is null and startIndex is left unchanged, so the caller
            // can stop parsing at the same position.
            if (data.Length < startIndex + length)
            {
                strValue = null;
                return new Result(
                    String.Format(CultureInfo.InvariantCulture, "not enough data in array. Min accepted:{0}  Actual:{1}",
                        startIndex + length, data.Length),
                    String.Empty,
                    Properties.Resources.ResponseTooSmall_Message);
            }

            // Exactly length bytes are decoded, including any padding or zero bytes, with no
            // trimming.
            strValue = OtherEncoding.WestEurope.GetString(data, startIndex, length);
            // The index moves past the whole field so the next read starts right after the string.
            startIndex += length;
            return Result.GetSuccessResult();
        }
    }
}

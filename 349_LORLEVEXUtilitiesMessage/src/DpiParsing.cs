using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Utilities.Message
{
    /// <summary>
    /// This class holds useful methods for encoding and decoding messages that adhear to the DeviceNet Physical Interface 
    /// conventions for DeviceNet messages.  For the most part, this class does NOT know what the meaning of the data that 
    /// it contains or about any kind of message header information.
    /// </summary>
    public static class DpiParsing
    {
        /// <summary>
        /// This method parses a response array that is produced from a DPI device to get at the useful part of 
        /// the response.
        /// </summary>
        /// <param name="response">the array containing DpiResponse data</param>
        /// <param name="startIndex">
        /// the location that to start looking for the DPI response data
        /// NOTE: this is the location in the array where the DFI response code for the message is
        /// </param>
        /// <returns>returns a Response with the a Result or a Response containing the offset for any data that was in the response</returns>
        public static Result InterpretBaseDpi(Response<byte[]> response, ref int startIndex)
        {
            // A null response is a caller error and throws, while a failed transport result is
            // passed back unchanged as a normal failure.
            if (response == null)
            { throw new ArgumentNullException("response"); }

            if (!response.Result.IsSuccess())
            { return response.Result; }

            // Three bytes of DPI header must follow startIndex; for example with startIndex 2 the
            // array needs at least 5 bytes.
            if (response.Data.Length < startIndex + 3)
            {
                // The short-message failure is reported as a DPI result so callers see it the same
                // way as a device error code.
                Result result = new DpiResult((byte)DpiError.ShorterThanExpected);
                // The raw bytes are only added to the result when warnings are being logged, so
                // they cost nothing otherwise.
                if (Logger.Instance.IsWarnEnabled)
                {
                    result.AppendLog("DPI Response message is shorter than expected");
                    // Only the first 256 bytes are formatted, which keeps a large response from
                    // flooding the log.
                    result.AppendLog(response.Data.ToByteString(256));
                }
                return result;
            }

            // startIndex is moved past the header only on success; on any failure it is left where
            // the caller put it.
            startIndex += 3;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method ensures that the data in the array being examined has a minimum 
        /// size before the buffer needs to be parsed to read other values.
        /// </summary>
        /// <param name="data">the references to the array to be checked</param>
        /// <param name="startIndex">the index of first element to be checked</param>
        /// <param name="minimumSize">the minimum number of bytes that needs to exist in the array for parsing to occur</param>
        /// <returns>a response that has the indexed value or a default value (if there was an error)</returns>
        public static Result VerifyMinSize(this byte[] data, int startIndex, int minimumSize)
        {
            // The check is inclusive, so an array that ends exactly at startIndex + minimumSize
            // passes; a minimumSize of zero always passes when startIndex is within the array
            // length.
            if (data.Length < startIndex + minimumSize)
            { return new Result("verify min size failed.  data didn't have enough bytes: " + minimumSize.ToDecString(), string.Empty, Properties.Resources.ResponseTooSmall_Message); }

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method ensures that the data in the array being examined has between the given minimum and maximum 
        /// number of bytes (in case the message is known to be a specific size but that parsing functions will 
        /// read past the edge of the array without complaining.
        /// </summary>
        /// <param name="data">the references to the array to be checked</param>
        /// <param name="startIndex">the index of first element to be checked</param>
        /// <param name="minimumSize">the minimum number of bytes that needs to exist in the array for parsing to occur</param>
        /// <param name="maximumSize">the maximum number of bytes that may exist in the array for parsing to occur</param>
        /// <returns>a response that has the indexed value or a default value (if there was an error)</returns>
        public static Result VerifyMinMaxSize(this byte[] data, int startIndex, int minimumSize, int maximumSize)
        {
            if (data.Length < startIndex + minimumSize)
            { return new Result("verify min size failed.  data didn't have enough bytes: " + minimumSize.ToDecString(), string.Empty, Properties.Resources.ResponseTooSmall_Message); }
            // Anything past startIndex + maximumSize fails, so trailing bytes are rejected rather
            // than ignored.
            if (data.Length > startIndex + maximumSize)
            { return new Result("verify min size failed.  data has too many bytes: " + maximumSize.ToDecString(), string.Empty, Properties.Resources.ResponseTooBig_Message); }
                
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method parses a response array that is produced from a DPI device to get at the useful part of 
        /// the response.
        /// </summary>
        /// <param name="response">the array containing DPI response data</param>
        /// <param name="expectedDataSize">
        /// a number that is the expected number of bytes in the response - set it to -1 
        /// if you don't want the size checked
        /// </param>
        /// <param name="startIndex">
        /// the location that to start looking for the DPI response data
        /// NOTE: this is the location in the array where the DPI response code for the 
        /// message is
        /// </param>
        /// <returns>returns a Response with the a Result or a Response containing the offset for any data that was in the response</returns>
        public static Response<TData> InterpretBaseDpi<TData>(Response<byte[]> response, object userToken, int expectedDataSize, ref int startIndex)
        {
            if (response == null)
            { throw new ArgumentNullException("response"); }

            // The caller's token and receive time stamp are always carried into the result, even
            // when it is a failure.
            Response<TData> result = new Response<TData>(userToken, response.Result, default(TData), response.ReceiveTimeStamp);
            if (!result.Result.IsSuccess())
            { return result; }

            // This moves startIndex past the three-byte header, so the size check below measures
            // only the data after it.
            result.Result = InterpretBaseDpi(response, ref startIndex);
            if (!result.Result.IsSuccess())
            { return result; }

            // A negative expectedDataSize skips the size check entirely; zero still passes because
            // the header has already been verified.
            if (expectedDataSize >= 0)
            { result.Result = VerifyMinSize(response.Data, startIndex, expectedDataSize); }

            return result;
        }
        #region Encoding And Decoding Methods
        /// <summary>
        /// This method gets the data from a raw buffer and converts it into a string.<br/>
        /// The string encoding is down through the setting of to whatever is set in <see cref="EncodingExtensions.StringEncoding"/>.  <br/>
        /// The default string encoding is <see cref="OtherEncoding.WestEurope"/>.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into an int</param>
        /// <param name="length">the number of bytes long the string is</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="stringData">the reference to the string where the data should be stored</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetString(this byte[] byteData, int length, ref int startIndex, out string stringData)
        {
            if (byteData == null)
            { throw new ArgumentNullException("byteData"); }

            // The out value is set before any check so that it holds an empty string on every
            // failure path.
            stringData = string.Empty;
            Result result = VerifyMinSize(byteData, startIndex, length);
            if (!result.IsSuccess()) { return result; }
            // This always decodes as West Europe regardless of any other encoding setting; length
            // counts bytes, which is one byte per character here.
            stringData = OtherEncoding.WestEurope.GetString(byteData, startIndex, length);
            // startIndex only advances after a successful read, so a failure leaves it unchanged
            // for the caller.
            startIndex += length;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method gets the data from a raw buffer and converts it into a byte.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into an uint</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="parsedData">the byte where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetByte(this byte[] byteData, ref int startIndex, out byte parsedData)
        {
            Guard.ArgumentNotNull(byteData, "byteData");

            parsedData = 0;
            Result result = VerifyMinSize(byteData, startIndex, 1);
            if (!result.IsSuccess()) { return result; }
            parsedData = byteData[startIndex];
            startIndex += 1;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method gets the data from a raw buffer and converts it into a ushort.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into a ushort</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="parsedData">the ushort where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetUInt16(this byte[] byteData, ref int startIndex, out ushort parsedData)
        {
            Guard.ArgumentNotNull(byteData, "byteData");

            parsedData = 0;
            Result result = VerifyMinSize(byteData, startIndex, 2);
            if (!result.IsSuccess()) { return result; }
            // BitConverter uses the machine's byte order, so these readers assume the wire format
            // matches it, which on little-endian hosts means the low byte comes first.
            parsedData = BitConverter.ToUInt16(byteData, startIndex);
            startIndex += 2;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method gets the data from a raw buffer and converts it into a uint.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into a uint</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="parsedData">the ushort where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetUInt32(this byte[] byteData, ref int startIndex, out uint parsedData)
        {
            Guard.ArgumentNotNull(byteData, "byteData");

            parsedData = 0;
            Result result = VerifyMinSize(byteData, startIndex, 4);
            if (!result.IsSuccess()) { return result; }
            parsedData = BitConverter.ToUInt32(byteData, startIndex);
            startIndex += 4;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method gets the data from a raw buffer and converts it into a ulong.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into a ulong</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="parsedData">the ushort where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetUInt64(this byte[] byteData, ref int startIndex, out ulong parsedData)
        {
            Guard.ArgumentNotNull(byteData, "byteData");

            parsedData = 0;
            Result result = VerifyMinSize(byteData, startIndex, 8);
            if (!result.IsSuccess()) { return result; }
            parsedData = BitConverter.ToUInt64(byteData, startIndex);
            startIndex += 8;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method gets the data from a raw buffer and converts it into a sbyte.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into an sbyte</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="parsedData">the sbyte where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetSByte(this byte[] byteData, ref int startIndex, out sbyte parsedData)
        {
            Guard.ArgumentNotNull(byteData, "byteData");

            parsedData = 0;
            Result result = VerifyMinSize(byteData, startIndex, 1);
            if (!result.IsSuccess()) { return result; }
            // This cast reinterprets the bits, so 0xFF becomes -1 instead of being range-checked.
            parsedData = (sbyte)byteData[startIndex];
            startIndex += 1;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method gets the data from a raw buffer and converts it into a short.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into a short</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="parsedData">the short where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetInt16(this byte[] byteData, ref int startIndex, out short parsedData)
        {
            Guard.ArgumentNotNull(byteData, "byteData");

            parsedData = 0;
            Result result = VerifyMinSize(byteData, startIndex, 2);
            if (!result.IsSuccess()) { return result; }
            parsedData = BitConverter.ToInt16(byteData, startIndex);
            startIndex += 2;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method gets the data from a raw buffer and converts it into an int.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into an int</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="parsedData">the int where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetInt32(this byte[] byteData, ref int startIndex, out int parsedData)
        {
            Guard.ArgumentNotNull(byteData, "byteData");

            parsedData = 0;
            Result result = VerifyMinSize(byteData, startIndex, 4);
            if (!result.IsSuccess()) { return result; }
            parsedData = BitConverter.ToInt32(byteData, startIndex);
            startIndex += 4;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method gets the data from a raw buffer and converts it into a long.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into a long</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="parsedData">the long where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetInt64(this byte[] byteData, ref int startIndex, out long parsedData)
        {
            Guard.ArgumentNotNull(byteData, "byteData");

            parsedData = 0;
            Result result = VerifyMinSize(byteData, startIndex, 8);
            if (!result.IsSuccess()) { return result; }
            parsedData = BitConverter.ToInt64(byteData, startIndex);
            startIndex += 8;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method gets the data from a raw buffer and converts it into a single precision float.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into a float</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="parsedData">the float where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetSingle(this byte[] byteData, ref int startIndex, out float parsedData)
        {
            Guard.ArgumentNotNull(byteData, "byteData");

            parsedData = 0;
            Result result = VerifyMinSize(byteData, startIndex, 4);
            if (!result.IsSuccess()) { return result; }
            parsedData = BitConverter.ToSingle(byteData, startIndex);
            startIndex += 4;
            return Result.GetSuccessResult();
        }

        
        /// <summary>
        /// This method gets the data from a raw buffer and converts it into a double precision float value.
        /// </summary>
        /// <param name="byteData">the byte array containing the data to parsed into a double</param>
        /// <param name="startIndex">the location in the buffer where we want to start getting the data</param>
        /// <param name="parsedData">the double where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetDouble(this byte[] byteData, ref int startIndex, out double parsedData)
        {
            Guard.ArgumentNotNull(byteData, "byteData");

            parsedData = 0;
            Result result = VerifyMinSize(byteData, startIndex, 8);
            if (!result.IsSuccess()) { return result; }
            parsedData = BitConverter.ToDouble(byteData, startIndex);
            startIndex += 8;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method converts a string into an byte array that can be put into a DPI network message body and sent to a destination node.
        /// </summary>
        /// <param name="value">the string to convert to a byte array</param>
        /// <returns>a byte array that can be put into a network message to a destination node</returns>        
        public static byte[] GetBytesForShortString(string value)
        {
            // The length prefix is a single byte, so at most 255 characters fit; a null value
            // throws NullReferenceException here, not ArgumentNullException.
            if (value.Length > byte.MaxValue)
            { throw new ArgumentOutOfRangeException("value string is too long to be encoded as a StringN"); }

            // This reserves space for the length byte and one byte per character; the extra
            // capacity is only a size hint.
            List<byte> list = new List<byte>(value.Length + 4);
            // The length is a character count, and it equals the byte count only because West
            // Europe encodes each character as one byte.
            list.Add((byte)value.Length);
            list.AddRange(OtherEncoding.WestEurope.GetBytes(value));
            return list.ToArray();
        }

        /// <summary>
        /// This method gets the data in buffer and interprets it as a string value that is 
        /// preceded by a one byte length.
        /// </summary>
        /// <param name="byteData">the byte array to parse for the string (<paramref name="stringData"/>)</param>
        /// <param name="startIndex">the index in the buffer where we want to start getting the data</param>
        /// <param name="stringData">the reference to the string where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetShortString(this byte[] byteData, ref int startIndex, out string stringData)
        {
            if (byteData == null)
            { throw new ArgumentNullException("byteData"); }

            stringData = string.Empty;
            if (byteData.Length < startIndex + 1)
            { return new Result("not enough data for 1 byte header of Short_String", string.Empty, Properties.Resources.ResponseTooSmall_Message); }

            // get the size
            byte size = byteData[startIndex];
            // startIndex is advanced before the length check, so if that check or the encoding
            // check fails the caller's index has already moved one byte.
            startIndex++;

            if (byteData.Length < startIndex + size)
            { return new Result("data is too short for length of string", string.Empty, Properties.Resources.ResponseTooSmall_Message); }

            // The bytes are validated before decoding so that an invalid byte produces a failure
            // result instead of replacement characters.
            if (!OtherEncoding.WestEurope.MeetsEncoding(byteData, startIndex, size))
            { return new Result("Cannot parse bytes to get StringN - invalid West Europe encoding", string.Empty, Properties.Resources.ResponseInvalid_Message); }
            stringData = OtherEncoding.WestEurope.GetString(byteData, startIndex, size);
            startIndex += size;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method converts a string into an byte array that can be put into a DPI network message body and sent to a destination node.
        /// </summary>
        /// <param name="value">the string to convert to a byte array</param>
        /// <returns>a byte array that can be put into a network message to a destination node</returns>
        public static byte[] GetBytesForStringN(string value)
        {
            // Passing zero asks for automatic selection: the narrowest of 1, 2 or 4 bytes per
            // character that can hold every character.
            return GetBytesForStringN(value, 0);    // uses smallest encoding possible
        }

        /// <summary>
        /// This method converts a string into an byte array that can be put into a DPI network message body and sent to a destination node.
        /// </summary>
        /// <param name="value">the string to convert to a byte array</param>
        /// <param name="bytesPerCharacter">the value to return as the bytes per character in the message</param>
        /// <returns>a byte array that can be put into a network message to a destination node</returns>        
        public static byte[] GetBytesForStringN(string value, ushort bytesPerCharacter)
        {
            if (value == null) 
            {throw new ArgumentNullException("value");}

            // The character count is written as a ushort, so longer strings cannot be represented.
            if (value.Length > ushort.MaxValue)
            { throw new ArgumentOutOfRangeException("value string is too long to be encoded as a StringN"); }

            List<byte> list = new List<byte>();
            if(bytesPerCharacter == 0)
            {
                // The encodings are tried from narrowest to widest; UTF-32 is the fallback that
                // can hold any character.
                if(OtherEncoding.WestEurope.MeetsEncoding(value))
                { bytesPerCharacter = 1; }
                else if(OtherEncoding.UCS2.MeetsEncoding(value))
                { bytesPerCharacter = 2; }
                else
                { bytesPerCharacter = 4; }
            }

            byte[] bytes;
            if(bytesPerCharacter == 1)
            { bytes = OtherEncoding.WestEurope.GetBytes(value); }
            else if(bytesPerCharacter == 2)
            { bytes = OtherEncoding.UCS2.GetBytes(value); }
            else if (bytesPerCharacter == 4)
            { bytes = Encoding.UTF32.GetBytes(value); }
            else
            {
                if(Logger.Instance.IsErrorEnabled)
                { Logger.Instance.Error("Cannot get bytes for StringN - illegal Bytes Per Character"); }
                // Only 0, 1, 2 and 4 are accepted; any other width is logged and then thrown.
                throw new ArgumentOutOfRangeException("bytesPerCharacter", "bytes per character must be either 1, 2, or 4.  Or, 0 for auto-choose"); 
            }

            // The header is the character width followed by the character count, each as two bytes
            // in host byte order.
            list.AddRange(BitConverter.GetBytes(bytesPerCharacter));
            // The count comes from the encoded byte length, so a surrogate pair in UCS-2 counts as
            // two characters; for example "AB" at 2 bytes per character gives 4 / 2 = 2.
            list.AddRange(BitConverter.GetBytes((ushort)(bytes.Length/bytesPerCharacter)));
            list.AddRange(bytes);
            return list.ToArray();
        }

        /// <summary>
        /// This method takes the specified number of characters in a string and converts 
        /// them into a byte array based on the format of the array given in the parameter.  
        /// For this method to work, the format for the encoded strings needs to 
        /// comply with DPI at least to the extent that it specifies a bytes per
        /// character in the first two bytes and number of characters in the byte array 
        /// in the next two bytes.
        /// </summary>
        /// <param name="value">the string value that is to be converted into a byte array</param>
        /// <param name="requiredFormat">an array whose first four bytes are the 
        /// <see cref="UshortExtensions.BytesPerChar"/> to use to encode the string and the 
        /// number of characters to use.  If the characters in <paramref name="value"/> cannot be 
        /// encoded using the required format, then a failure result will be returned.  If there is a greater 
        /// number of characters in the string then the specified number of characters, the string 
        /// will be truncated
        /// </param>
        /// <param name="byteData">the array to put the resulting bytes into</param>
        /// <returns>
        /// a success result or a result describing that the byte array could not be made from the 
        /// string and the given array of formatting parameters
        /// </returns>
        public static Result GetBytesForStringN(string value, byte[] requiredFormat, out byte[] byteData)
        {
            // byteData stays null on every failure return.
            byteData = null;

            if (requiredFormat.Length < 4)
            { return new Result("there are fewer than 4 bytes of header information in the provided format for a StringN", string.Empty, Properties.Resources.ResponseTooSmall_Message); }

            // The first two bytes of the format give the required width and the next two give the
            // exact character count.
            ushort requiredCharSize = BitConverter.ToUInt16(requiredFormat, 0);
            ushort charQuantity = BitConverter.ToUInt16(requiredFormat, 2);

            // The string is right-padded with spaces and then cut so it always has exactly
            // charQuantity characters; for example "AB" with a count of 4 becomes "AB  ".
            value = value.PadRight(charQuantity).Substring(0, charQuantity); // have to watch for padding errors...

            List<byte> byteList = new List<byte>();
            ushort charSize;
            int quantity;
            byte[] valueBytes;

            // make the byte array
            if (requiredCharSize == 1 && OtherEncoding.WestEurope.MeetsEncoding(value))
            {
                charSize = 1;
                valueBytes = OtherEncoding.WestEurope.GetBytes(value);
                quantity = valueBytes.Length;
            }
            else if (requiredCharSize == 2 && OtherEncoding.UCS2.MeetsEncoding(value))
            {
                charSize = 2;
                valueBytes = OtherEncoding.UCS2.GetBytes(value);
                quantity = valueBytes.Length / 2;
            }
            else if (requiredCharSize == 4)
            {
                charSize = 4;
                valueBytes = Encoding.UTF32.GetBytes(value);
                quantity = valueBytes.Length / 4;
            }
            else
            { return new Result("Required char size does not match the character set used in the provided string", Properties.Resources.BadCharacter_Header, Properties.Resources.BadCharacter_Header); }
                        

            // resize the array if necessary
            if (quantity > ushort.MaxValue)
            { return new Result("provided string is too long to be encoded", String.Empty, String.Format(CultureInfo.CurrentCulture, Properties.Resources.StringTooLong_Message, ushort.MaxValue)); }

            // The header written here uses the width and count actually encoded, which can differ
            // from requiredFormat when UCS-2 needs surrogate pairs.
            byteList.AddRange(BitConverter.GetBytes(charSize));
            byteList.AddRange(BitConverter.GetBytes((ushort)quantity));
            byteList.AddRange(valueBytes);

            byteData = byteList.ToArray();
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// This method gets the data in buffer and interprets it as a StringN value, which 
        /// is preceded by a two byte character size and a two byte character count.
        /// </summary>
        /// <param name="byteData">the byte array to parse for the string (<paramref name="stringData"/>)</param>
        /// <param name="startIndex">the index in the buffer where we want to start getting the data</param>
        /// <param name="stringData">the reference to the string where the extracted data will be placed</param>
        /// <returns>a response stating if the conversion was a success or a failure</returns>
        public static Result TryGetStringN(this byte[] byteData, ref int startIndex, out string stringData)
        {
            if (byteData == null)
            { throw new ArgumentNullException("byteData"); }

            stringData = string.Empty;
            // This needs at least four bytes from startIndex; it is written as <= startIndex + 3,
            // which is the same test as < startIndex + 4.
            if (byteData.Length <= startIndex + 3)
            { return new Result("need at least 4 bytes for StringN header information", string.Empty, Properties.Resources.ResponseTooSmall_Message); }

            // get the values from the header
            ushort charSize = BitConverter.ToUInt16(byteData, startIndex);
            ushort charQuantity = BitConverter.ToUInt16(byteData, startIndex + 2);
            // startIndex moves past the header before validation, so a failure after this point
            // leaves it advanced by four.
            startIndex += 4;


            // make sure that the encoding is allowable
            if (charSize != 1 && charSize != 2 && charSize != 4)
            { return new Result("char size in StringN is not a legal value: " + charSize.ToDecString(), string.Empty, Properties.Resources.ResponseInvalid_Message); }

            // The highest values here are 4 * 65535, so the product stays well inside int range.
            int length = charSize * charQuantity;


            // make sure the buffer is big enough for the string
            if (byteData.Length < startIndex + length)
            { return new Result("not enough data to accomidate expected number of bytes for StringN", string.Empty, Properties.Resources.ResponseTooSmall_Message); }

            // make the string
            if (charSize == 1)
            {
                if (!OtherEncoding.WestEurope.MeetsEncoding(byteData, startIndex, length))
                { return new Result("Cannot parse bytes to get StringN - invalid West Europe encoding", string.Empty, Properties.Resources.ResponseInvalid_Message); }
                stringData = OtherEncoding.WestEurope.GetString(byteData, startIndex, length);
            }
            else if (charSize == 2)
            {
                if (!OtherEncoding.UCS2.MeetsEncoding(byteData, startIndex, length))
                { return new Result("Cannot parse bytes to get StringN - invalid UCS2 encoding", string.Empty, Properties.Resources.ResponseInvalid_Message); }
                stringData = OtherEncoding.UCS2.GetString(byteData, startIndex, length);
            }
            else
            { stringData = Encoding.UTF32.GetString(byteData, startIndex, length); }

            // The index moves by the declared byte length, which may be larger than the number of
            // characters returned.
            startIndex += length;
            return Result.GetSuccessResult();
        }
            #endregion Encoding And Decoding Methods

        #region Path Related Methods
        /// <summary>
        /// This method gets the byte array that should be used to specify the segment 
        /// of a path.  The path segment type here is the general kind of segment and the 
        /// segment address is the value that uses to get to that node
        /// </summary>
        /// <param name="pathSegmentType">the type of segment in the path (<see cref="PathSegmentType"/>)</param>
        /// <param name="segmentAddress">the address or id of the node specified by the segment</param>
        /// <returns>the byte array that the segment turns into</returns>
        public static byte[] GetDpiPathSegment(PathSegmentType pathSegmentType, bool lastSegment, byte segmentAddress)
        {
            List<byte> bytes = new List<byte>();
            // Each segment is a code byte followed by the address. The last-segment form of each
            // code has bit 0x80 set; for example 0x01 becomes 0x81 and 0x21 becomes 0xA1.
            switch (pathSegmentType)
            {
                case PathSegmentType.Dpi:
                    if (lastSegment) { bytes.Add(0x81); bytes.Add(segmentAddress); }
                    else { bytes.Add(0x01); bytes.Add(segmentAddress); }
                    break;

                case PathSegmentType.Network:
                    if (lastSegment) { bytes.Add(0xC1); bytes.Add(segmentAddress); }
                    else { bytes.Add(0x41); bytes.Add(segmentAddress); }
                    break;

                case PathSegmentType.SI:
                    if (lastSegment) { bytes.Add(0xA1); bytes.Add(segmentAddress); }
                    else { bytes.Add(0x21); bytes.Add(segmentAddress); }
                    break;

                default:
                    throw new ArgumentOutOfRangeException("pathSegmentType", "pathSegmentType must be one of PathSegmentType.Dpi, PathSegmentType.Network or PathSegmentType.SI");
            }

            return bytes.ToArray();
        }

        /// <summary>
        /// This method takes a byte array that is a DPI path segment as input and returns 
        /// the interpretation of the segment as out parameters.
        /// </summary>
        /// <param name="pathSegment">the path segment value to break apart</param>
        /// <param name="pathSegmentType">the type of segment that this byte array is 
        /// (<see cref="PathSegmentType"/>)</param>
        /// <param name="lastSegment">a boolean value stating whether this is the last segment 
        /// or object hierarchy</param>
        /// <param name="segmentAddress">the address in the segment for getting to the destination 
        /// node or DPI object list</param>
        /// <returns>true if the path array was correct for parsing as a DPI path segment, 
        /// false if shorter than two bytes or not a known segment code</returns>
        public static bool TryParseDpiPathSegment(this byte[] pathSegment, out PathSegmentType pathSegmentType, out bool lastSegment, out byte segmentAddress)
        {
            // These defaults are what the out parameters hold whenever the method returns false.
            pathSegmentType = PathSegmentType.Dpi;
            lastSegment = true;
            segmentAddress = 0;
            if (pathSegment == null || pathSegment.Length < 2)
            { return false; }
            // The address is taken from the second byte whether or not the code is recognised, and
            // any bytes after the second are ignored.
            segmentAddress = pathSegment[1];

            switch (pathSegment[0])
            {
                case 0x81:
                    pathSegmentType = PathSegmentType.Dpi;
                    lastSegment = true;
                    break;

                case 0x01:
                    pathSegmentType = PathSegmentType.Dpi;
                    lastSegment = false;
                    break;

                case 0xC1:
                    pathSegmentType = PathSegmentType.Network;
                    lastSegment = true;
                    break;

                case 0x41:
                    pathSegmentType = PathSegmentType.Network;
                    lastSegment = false;
                    break;

                case 0xA1:
                    pathSegmentType = PathSegmentType.SI;
                    lastSegment = true;
                    break;

                case 0x21:
                    pathSegmentType = PathSegmentType.SI;
                    lastSegment = false;
                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// This method gets the general byte path for traversing the Router and 
        /// For using true or false on virtual port
        /// </summary>
        /// <param name="port">the value port number to send the message to</param>
        /// <returns>the complete byte path for the given message</returns>
        public static byte[] GetMessagePath(byte port, bool virtualPort)
        {
            // The virtual-port path is a non-last DPI segment for port 0 followed by a last SI
            // segment for the given port.
            if (virtualPort)
            { return new byte[] { 0x01, 0x00, 0xA1, port }; }
            return new byte[] { 0x81, port };
        }

        /// <summary>
        /// This method gets the general byte path for traversing the Router and getting to 
        /// node working at the given port.  A path for a device will typically start with this 
        /// byte array and have another byte array that specifies the path from the router 
        /// to the end device added to it.
        /// </summary>
        /// <param name="port">the value port number to send the message to</param>
        /// <returns>the complete byte path for the given message</returns>
        public static byte[] GetMessagePath(byte port)
        {
            // The path is a single last DPI segment addressing the given port.
            return new byte[] { 0x81, port };
        }
        #endregion Path Related Methods
    }
}

namespace TELVEVIO.Protocol.CIP
{
    /// <summary>
    /// Tells CIPStreamReader how a string's length prefix and padding are laid out on the wire. The
    /// setting must match the layout the device sends, or every field read after the string is
    /// misaligned.
    /// </summary>
    public enum CIP_STRING_ENCODING
    {
        /// <summary>
        /// A 2-byte WORD specifies string length as a byte-count. There is no PAD byte on even-byte boundaries.
        /// </summary>
        STRING,
        /// <summary>
        /// A 2-byte WORD specifies string length as a byte-count. The string is always PADded out to an even number of "underlying" bytes.
        /// </summary>
        STRING2,
        /// <summary>
        /// A 2-byte WORD specifies string length as a character-count. The string is always PADded out to an even number of "underlying" bytes.
        /// </summary>
        STRINGN,
        /// <summary>
        /// A single byte BYTE specifies a string length as a byte-count. The string is always PADded out to an even number of (2-byte) bytes. Also called SHORTSTRING. Basically this is a PASCAL string: first byte is the length and then the rest are the chars.
        /// </summary>
        SHORT_STRING
    }

    public interface ICIPTransport
    {
        int Connect(string path);

        int Disconnect();

        bool IsConnected();

        int OpenConnection();

        int CloseConnection();

        Identity GetIdentity();

        /// <summary>
        /// Sends one CIP service request to the class, instance and attribute given. FileManager
        /// reads Status, ErrorCode, AdditionalStatus and ResponseData from the result.
        /// </summary>
        CIPResponse SendMessage(uint service, uint classCode, uint instance, uint attribute, byte[] data);

        void Clear();
    }
}

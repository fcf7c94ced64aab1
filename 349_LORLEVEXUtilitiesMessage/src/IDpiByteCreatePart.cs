namespace LORLEVEX.Utilities.Message
{
    /// <summary>
    /// A message part that can both serialize itself to bytes and populate itself from a reply.
    /// </summary>
    public interface IDpiByteCreatePart
    {
        /// <summary>
        /// Returns the bytes in a Response so that a serialization failure is reported rather than
        /// thrown.
        /// </summary>
        Response<byte[]> TryGetByteData();

        /// <summary>
        /// Try to populate the data from an incoming packe
        /// </summary>
        Result TryParse(byte[] data, ref int startIndex);
    }
}

using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Both members render one id: ToInt64 as a 64-bit number, Serialize as text fit for an XML
    /// field.
    /// </summary>
    public interface IAcfId
    {
        /// <summary>
        /// Returns the 64 bit integer value.
        /// </summary>
        /// <returns></returns>
        long ToInt64();

        /// <summary>
        /// Converts the id to a string representation
        /// which CAN be saved as an xml field.
        /// </summary>
        /// <returns></returns>
        string Serialize();
    }
}

/*
 * Byte codes 0x01 to 0x06 for MAC algorithms. Each Description gives the hash and the tag length
 * in octets, and all but AES-GMAC also say serial or networked. The byte value identifies the
 * algorithm, not its place in the list, so HMACSHA1_8 is 0x05.
 */
using System.ComponentModel;

namespace ixmeRex.DNP3Config
{
    public enum DNPMACAlgorithm : byte
    {
        [Description("HMAC SHA-1 4 octets (serial)")]
        HMACSHA1_4 = 0x01,
        [Description("HMAC SHA-1 10 octets (networked)")]
        HMACSHA1_10 = 0x02,
        [Description("HMAC SHA-256 8 octets (serial)")]
        HMACSHA256_8 = 0x03,
        [Description("HMAC SHA-256 16 octets (networked)")]
        HMACSHA256_16 = 0x04,
        [Description("HMAC SHA-1 8 octets (serial)")]
        HMACSHA1_8 = 0x05,
        [Description("AES-GMAC 12 octets")]
        AESGMAC_12 = 0x06
    }
}

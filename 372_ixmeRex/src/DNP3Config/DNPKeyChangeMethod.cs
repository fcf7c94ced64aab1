/*
 * Byte codes 1 to 5 for DNP3 key change methods: one pre-shared, three symmetric and one
 * asymmetric. Each has a Description naming its algorithms, and no member has the value 0.
 */
using System.ComponentModel;

namespace ixmeRex.DNP3Config
{
    public enum DNPKeyChangeMethod : byte
    {
        [Description("Pre-Shared Key")]
        PreShared = 1,
        [Description("Sym AES-128 / SHA-1-HMAC")]
        AES128SHA1 = 2,
        [Description("Sym AES-256 / SHA-256-HMAC")]
        AES256SHA256 = 3,
        [Description("Sym AES-256 / AES-GMAC")]
        AES256GMAC = 4,
        [Description("Asym RSA-1024 / DSA SHA-1 / HMAC-SHA-1")]
        RSA1024DSA = 5

    }
}

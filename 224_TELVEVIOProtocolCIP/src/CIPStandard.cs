/*
 * Holds CIP service codes; IXL reads the keyed state with GET_ATTRIBUTE_ALL.
 */
namespace TELVEVIO.Protocol.CIP {
    public static class CIPStandard {
        #region Service Codes

        public static readonly ushort GET_ATTRIBUTE_ALL    = 0x01;
        public static readonly ushort GET_ATTRIBUTE_SINGLE = 0x0E;

        #endregion
    }
}

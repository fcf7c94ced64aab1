/*
 * Defines the keyed-state values and service codes for the object that IXL drives; IXL sends these
 * key services and decodes KeyedState in GetKeyedState.
 */
namespace TELVEVIO.Protocol.CIP {
    public static class IXLStandard {

        #region - Access Key Definitions

        public enum KeyedState {
            Idle_Unprotected = 0x00,
            Active_Unprotected = 0x01,
            Idle_Protected = 0x02,
            Active_Verified = 0x03
        } ;

        public static readonly ushort IXL_EXECUTE1 = 0x4B;
        public static readonly ushort IXL_EXECUTE2 = 0x50;
        public static readonly ushort IXL_GET_EXCHANGE_KEY = 0x4C;
        public static readonly ushort IXL_CHALLENGE_KEY = 0x4D;
        public static readonly ushort IXL_CHANGE_KEY = 0x4E;
        public static readonly ushort IXL_END_ACCESS = 0x4F;
        /// <summary>
        /// Mask values for GetExchangeKey; every call that IXL makes to it passes the SHA2 mask.
        /// </summary>
        public static readonly ushort CRYPTO_MASK_MD5 = 0x0001;
        public static readonly ushort CRYPTO_MASK_SHA2 = 0x0002;

        #endregion
    } // IXLStandard
}

using TorvaZa.ConnectedComponentsWorkbench.IXL;

namespace TorvaZa.ConnectedComponentsWorkbench.IXL
{
    public static class IXLConfigStandard
    {
        // GlobalAttributes_Base

        // Services
        public const byte IXL_SERIVCE_GET_EXCHANGE_KEY = 0x4C;
        /// <summary>
        /// The four keyed-access service codes run in sequence from 0x4C, one after
        /// IXL_SERVICE_EXECUTE_ (0x4B) in IXLStandard.
        /// </summary>
        public const byte IXL_SERIVCE_CHALLENGE_KEY = 0x4D;
        public const byte IXL_SERIVCE_CHANGE_KEY = 0x4E;
        public const byte IXL_SERIVCE_END_KEYED_ACCESS = 0x4F;

        // Class code defined in XLStandard

        // Response value: Level Of Service
        public enum AuthenticationLevelOfService : byte
        {
            NoService = 0x00,
            AccessLock = 0x01,
            OutOfRange = 0x02,
        }

        // Response value: Keyed State
        public enum KeyedState : ushort
        {
            Idle_Unprotected = 0x0000,
            Active_Unprotected = 0x0001,
            Idle_Protected = 0x0002,
            Active_Verified = 0x0003,
        }

        // CIP generals status
        public enum CIPResponse_GeneralStatus : byte
        {
            Success = 0x00,
            /// <summary>
            /// When the status is PrivilegeViolation, the reply carries a
            /// PrivilegeViolation_ExtendedError byte that gives the reason.
            /// </summary>
            PrivilegeViolation = 0x0F,  // Extended error bytes any CIP/IXL are applicable?
            PayloadTooSmall = 0x13,
            PayloadTooBig = 0x15,
            InvalidParameter = 0x20,
            UnknownError = 0x21,        // Parameter and Extended error bytes are present (not used)
        }

        // Extended error from privilege violation
        public enum PrivilegeViolation_ExtendedError : byte
        {
            LockedByUser = 0x00,
            NoServiceOverUCMM = 0x01,
            AuthenticationLockOut = 0x02,
            ExchangeKeyExpired = 0x03,
            ChallengeKeyMismatch = 0x04,
            ChangeKeyFailure = 0x05,
            UnknownViolation = 0x06,
        }

        // ---------------------------------------------------------------------------------------
        // IXL Confituration Class 

        // Class Revision
        public enum IXLConfigurationClass_Revision : ushort
        {
            NoRevision = 0x0000,
            Revision_1 = 0x0001,
            Revision_2 = 0x0002,
            /// <summary>
            /// OutOfRange is the first value past the known revisions, so anything at or above it
            /// is not recognised.
            /// </summary>
            OutOfRange = 0x0003,
        }

        // Response :Response format for Get_Attributes_All
        public enum IXLConfig_GetAttributesAll_FormatVersion : ushort
        {
            Invalid = 0x0000,
            Version_1 = 0x0001,
            /// <summary>
            /// Same rule as the class revision: OutOfRange marks the first unsupported format.
            /// </summary>
            OutOfRange = 0x0002,
        }

    }
}

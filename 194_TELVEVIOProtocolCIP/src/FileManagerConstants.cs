/*
 * Holds named numeric codes for a file manager reached over CIP: option and flag values to combine
 * into requests, the class and instance to address, service codes to send and error codes to match
 * in replies. Nothing here holds state or logic; callers pick values and combine bit flags with
 * OR.
 */
using LORLEVEX.Utilities;

namespace TELVEVIO.Protocol.CIP
{
    public static class FileManagerConstants
    {
        public const ushort FileTransferChunkSize = 300;

        /// <summary>
        /// These restore options form a bit mask, and the zero-valued ones name the default state
        /// of a bit, so ORing them in changes nothing. Example: General | TriggerAlways |
        /// ProgramMode gives 0xFC00 | 0x0002 | 0x0008 = 0xFC0A.
        /// </summary>
        public const ushort RestoreOptionGeneral = 0xFC00;
        public const ushort RestoreOptionTriggerAlways = 0x0002;
        public const ushort RestoreOptionAutomatic = 0x0004;
        public const ushort RestoreOptionUserTrigger = 0x0000;
        public const ushort RestoreOptionProgramMode = 0x0008;
        public const ushort RestoreOptionRunMode = 0x0000;
        public const ushort RestoreOptionEnableSupervisor = 0x0000;
        public const ushort RestoreOptionDisableSupervisor = 0x0100;
        public const ushort RestoreOptionYesEthernet = 0x0000;
        public const ushort RestoreOptionNoEthernet = 0x0200;

        /// <summary>
        /// These are sequential choices, not flags, so pass exactly one; ORing New (1) with
        /// AlwaysCreate (2) yields 3, which reads as OpenExisting.
        /// </summary>
        public const uint FileCreateOptionNew = 0x01;
        public const uint FileCreateOptionAlwaysCreate = 0x02;
        public const uint FileCreateOptionOpenExisting = 0x03;
        public const uint FileCreateOptionAlwaysOpen = 0x04;
        public const uint FileCreateOptionTruncateExisting = 0x05;

        public const uint FileAccessReadOnly = 0x80000000;
        public const uint FileAccessWriteOnly = 0x40000000;
        /// <summary>
        /// Equals ReadOnly | WriteOnly: 0x80000000 | 0x40000000 = 0xC0000000.
        /// </summary>
        public const uint FileAccessReadWrite = 0xC0000000;
        public const uint FileAccessQueryOnly = 0x00000000;

        public const uint FileShareModeNone = 0x00;
        public const uint FileShareModeReadOnly = 0x01;
        public const uint FileShareModeWriteOnly = 0x02;

        /// <summary>
        /// Each attribute is a separate bit, so several can be ORed together, e.g. ReadOnly |
        /// Hidden = 0x03.
        /// </summary>
        public const uint FileFlagAttributeReadOnly = 0x00000001;
        public const uint FileFlagAttributeHidden = 0x00000002;
        public const uint FileFlagAttributeSystem = 0x00000004;
        public const uint FileFlagAttributeDirectory = 0x00000010;
        public const uint FileFlagAttributeArchive = 0x00000020;
        public const uint FileFlagAttributeNormal = 0x00000080;

        public const uint FileCompressionNo = 0;
        public const uint FileCompressionYes = 1;

        public const uint FileMoveFromBeginning = 0;
        public const uint FileMoveFromCurrent = 1;
        public const uint FileMoveFromEnd = 2;

        public const uint FileSecurityNone = 0;

        public const uint FileManagerClassCode = 0x31A;
        public const uint FileManagerInstanceNo = 1;

        /// <summary>
        /// The service codes run without gaps from 0x4F to 0x5E, sixteen in all.
        /// </summary>
        public const uint ServiceFileRead = 0x4F;
        public const uint ServiceFileWrite = 0x50;
        public const uint ServiceGetFileInfo = 0x51;
        public const uint ServiceFileOpenCreate = 0x52;
        public const uint ServiceSetFilePointer = 0x53;
        public const uint ServiceFileClose = 0x54;
        public const uint ServiceFileDelete = 0x55;
        public const uint ServiceCreateDirectory = 0x56;
        public const uint ServiceMoveFile = 0x57;
        public const uint ServiceFindFirst = 0x58;
        
        public const uint ServiceFindNext = 0x59;
        public const uint ServiceFindClose = 0x5A;
        public const uint ServiceMount = 0x5B;
        public const uint ServiceDirectory = 0x5C;
        public const uint ServiceChangeDirectory = 0x5D;
        public const uint ServiceUnmount = 0x5E;

        public const uint ErrorGeneral = 0xFF;
        public const uint ErrorFileAccessDenied = 0x0F;
        /// <summary>
        /// Unlike the two single-byte codes above, these five share the 0x1F80 prefix and differ
        /// only in the low byte, 01 through 05.
        /// </summary>
        public const uint ErrorServiceNotFinished = 0x1F8001;
        public const uint ErrorDuplicateCreate = 0x1F8002;
        public const uint ErrorDuplicateFind = 0x1F8003;
        public const uint ErrorFindGoingOn = 0x1F8004;
        public const uint ErrorDuplicateSession = 0x1F8005;

    }
}

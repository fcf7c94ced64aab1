/*
 * Gathers CIP protocol values in one place: service request codes, status codes, payload sizes,
 * transfer packet types, port type codes and the identity status bit layout. It also provides a
 * helper that builds a device key string. Every member is static, const or a nested type, so the
 * class is used by name and never instantiated. CIPIdentityStatusExtensions reads the
 * CIPIdentityStatus masks defined here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;


namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface {
    /// <summary>
    /// No COM class interface is generated for this type, because ClassInterfaceType.None is set.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable]
    [SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "byte")]
    [SuppressMessage("Microsoft.Performance", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "short")]
    public sealed class CIPStandard {

        // a utility function to build a device key from its identity values
        public static string GenerateDeviceKey( ushort vendorID, ushort prodType, ushort prodCode, ushort majorRev ) {
            // Each identity value becomes fixed-width uppercase hex. For example, vendor 1, type
            // 0x0C, code 0x2A and revision 3 give "0001000C002A03", 14 characters. X2 is only a
            // minimum width, so a majorRev of 0x100 or more adds digits and makes the key longer.
            return string.Format( "{0:X4}{1:X4}{2:X4}{3:X2}", vendorID, prodType, prodCode, majorRev );
        }

        #region CIP Service Codes

        /// <summary>
        /// These are int constants, but their values fit in a byte, so they convert implicitly to
        /// the byte serviceCode taken by CIPServiceCommandBase.
        /// </summary>
        public const int CIPSVC_GETATTRALL_REQ = 0x01; //!< "Get Attributes All" request code
        public const int CIPSVC_SETATTRALL_REQ = 0x02; //!< "Set Attributes All" request code
        public const int CIPSVC_RESET_REQ = 0x05; //!< "Reset" request code
        public const int CIPSVC_START_REQ = 0x06; //!< "Start" request code
        public const int CIPSVC_STOP_REQ = 0x07; //!< "Stop" request code
        public const int CIPSVC_CREATE_REQ = 0x08; //!< "Create" request code
        public const int CIPSVC_DELETE_REQ = 0x09; //!< "Delete" request code
        public const int CIPSVC_APPLY_REQ = 0x0d; //!< "Apply" request code
        public const int CIPSVC_GETATTRIBUTE_REQ = 0x0e; //!< "Get Attribute Single" request code
        public const int CIPSVC_SETATTRIBUTE_REQ = 0x10; //!< "Set Attribute Single" request code
        public const int CIPSVC_FINDNEXTOBJ_REQ = 0x11; //!< "Find Next Object Instance" request code
        public const int CIPSVC_ERRRSP_REQ = 0x14; //!< "Error Response" request code
        public const int CIPSVC_RESTORE_REQ = 0x15; //!< "Restore" request code
        public const int CIPSVC_SAVE_REQ = 0x16; //!< "Save" request code
        public const int CIPSVC_NOOP_REQ = 0x17; //!< "No Operation" request code
        public const int CIPSVC_GETMEMBER_REQ = 0x18; //!< "Get Member" request code
        public const int CIPSVC_SETMEMBER_REQ = 0x19; //!< "Set Member" request code
        public const int CIPSVC_INSERT_REQ = 0x1A; //!< "Insert Member" request code
        public const int CIPSVC_REMOVE_REQ = 0x1B; //!< "Remove Member" request code

        /// <summary>
        /// The upload and download services; the payload region below gives their request lengths
        /// and transfer packet types.
        /// </summary>
        public const int CIPSVC_INITIATEUPLOAD = 0x4b; //! "Initiate Upload" request
        public const int CIPSVC_INITIATEDOWNLOAD = 0x4c; //! "Initiate Download" request
        public const int CIPSVC_UPLOADTRANSFER = 0x4f; //! "Upload Transfer" request
        public const int CIPSVC_DOWNLOADTRANSFER = 0x50; //! "Download Transfer" request

        /// <summary>
        /// Typed ushort, unlike the other codes, so it matches Attribute() directly. It holds the
        /// largest ushort value, 0xFFFF.
        /// </summary>
        public const ushort CIPSVC_INVALID_ATRIBUTE = 0xffff;

        /// <summary>
        /// Only CIPERR_SUCCESS (0) means success; every other CIPERR_ value is a distinct error
        /// status. The codes are not in numeric order, and 0x0B comes last.
        /// </summary>
        public const int CIPERR_SUCCESS = 0x00;
        public const int CIPERR_RESOURCE_UNAVAILABLE = 0x02;
        public const int CIPERR_PATH_SEGMENT = 0x04;
        public const int CIPERR_PATH_DESTINATION = 0x05;
        public const int CIPERR_SVC_NOT_SUPPORTED = 0x08;
        public const int CIPERR_INV_ATTR_VALUE = 0x09;
        public const int CIPERR_ATTR_NOT_SETTABLE = 0x0E;
        public const int CIPERR_PRIVILEGE_VIOLATION = 0x0F;
        public const int CIPERR_REPLY_TOO_LARGE = 0x11;
        public const int CIPERR_NOT_ENOUGH_DATA = 0x13;
        public const int CIPERR_ATTR_NOT_SUPPORTED = 0x14;
        public const int CIPERR_TOO_MUCH_DATA = 0x15;
        public const int CIPERR_OBJ_DOES_NOT_EXIST = 0x16;
        public const int CIPERR_NO_ATTR_DATA = 0x18;
        public const int CIPERR_STORE_OPERATION_FAILED = 0x19;
        public const int CIPERR_INVALID_PARAM = 0x20;
        public const int CIPERR_ALREADY_IN_REQ_VALUE = 0x0B;

        public const byte CIPEXERR_DEFAULT = 0x00;
        public const int CIPEXERR_RESPONSE_DATA_OFFSET = 0;
        
        public const int LINXERR_TIMEOUT = 0x12;
        public const int LINXERR_CONN_LOST = 0x91;

        #endregion

        #region CIP payload message constants

        public const int PAYLOAD_PREAMBLE_LEN = 0x02;
        public const int PAYLOAD_CHECKSUM_LEN = 0x02;

        /// <summary>
        /// The overhead is the preamble plus the checksum, 2 + 2 = 4 bytes.
        /// </summary>
        public const int PAYLOAD_OVERHEAD_LEN = 
            PAYLOAD_PREAMBLE_LEN +
            PAYLOAD_CHECKSUM_LEN;

        public const int PAYLOAD_INITUPLOAD_LEN = 0x05;
        public const int PAYLOAD_INITDOWNLOAD_LEN = 0x07;
        public const int PAYLOAD_DOWNLOADTRANSFER_LEN = 0x01;

        /// <summary>
        /// Each code marks one packet's place in a transfer. The values 0 to 4 are distinct codes,
        /// not flags. A transfer that fits in one packet uses FIRST_AND_LASTPACKET (4) rather than
        /// sending FIRST and then LAST.
        /// </summary>
        public const byte TRANSFER_TYPE_FIRST_PACKET = 0x0;
        public const byte TRANSFER_TYPE_MIDDLE_PACKET = 0x1;
        public const byte TRANSFER_TYPE_LAST_PACKET = 0x2;
        public const byte TRANSFER_TYPE_ABORT = 0x3;
        public const byte TRANSFER_TYPE_FIRST_AND_LASTPACKET = 0x4;

        #endregion

        #region CIP file sizing constants
        public const int MAX_PAYLOAD_LEN = 128;
        /// <summary>
        /// This leaves 128 - 4 = 124 bytes of object data per payload once the preamble and
        /// checksum are taken out.
        /// </summary>
        public const int MAX_OBJDATA_LEN = 
            MAX_PAYLOAD_LEN -
            PAYLOAD_OVERHEAD_LEN;
        #endregion

        public const uint DEFAULT_SEND_MESSAGE_TIMEOUT = 15000;
        
        #region LNX Constants

        /// <summary>
        /// Port type codes, held as int constants in a nested class. The values run 0x00 to 0x0D
        /// and then jump to 0x64 to 0x6B, with nothing defined in between.
        /// </summary>
        public sealed class CIPPortTypes {
            public  const int End_Node                          = 0x00;
            public const int ICP                                = 0x01;
            public const int ControlNet                         = 0x02;
            public const int ControlNet_Redundant               = 0x03;
            public const int Ethernet_TCPIP                     = 0x04;
            public const int DeviceNet                          = 0x05;
            public const int Remote_IO_Scanner_1771             = 0x06;
            public const int Remote_IO_Adapter_1771             = 0x07;
            public const int Data_Highway_Plus_ = 0x08;
            public const int RS_232_422_DF1_Point_to_Point_Full_Duplex = 0x09;
            public const int RS_232_422_DF1_Master_Half_Duplex = 0x0A;
            public const int RS_232_422_DF1_Slave_Half_Duplex  = 0x0B;
            public const int RS_232_422_User = 0x0C;
            public const int Backup_Communication = 0x0D;
            public const int Virtual_Backplane = 0x64;
            public const int DH                                 = 0x65;
            public const int DH485                              = 0x66;
            public const int CompactBus                         = 0x67;
            public const int DPI_SCANport                       = 0x68;
            public const int DF1_Radio_Modem_Protocol           = 0x69;
            public const int HART_Network                       = 0x6A;
            public const int USB_Port                           = 0x6B;
        }

        #endregion

        #region STATUS

        /// <summary>
        /// Stored as 16 bits. Owned (bit 0), Configured (bit 2) and the four fault bits are single
        /// flags that combine freely. The Eds values are instead codes for the 4-bit field in bits
        /// 4-7, so only one of them applies at a time.
        /// </summary>
        [Flags]
        public enum CIPIdentityStatus : UInt16 {
            Owned               = 1 << 0,
            Configured          = 1 << 2,

            // B4-7: extended device status
            ExtendedDeviceStatusMask                = 0xF << 4,

            /// <summary>
            /// Same value as ExtendedDeviceStatusMask (0xF0); either name selects the same field.
            /// </summary>
            EdsMask                                = ExtendedDeviceStatusMask,
            /// <summary>
            /// This value is 0. Any AND test against it yields 0, and HasFlag with it is true for
            /// every status, so check for it with EDS() == EdsSelfTestOrUnknown.
            /// </summary>
            EdsSelfTestOrUnknown                = 0 << 4,
            EdsFirmwareUpdating                 = 1 << 4,
            EdsFaultedIO                        = 2 << 4,
            EdsNoIO                             = 3 << 4,
            EdsBadNonVolatileConfiguration      = 4 << 4,
            EdsMajorFault                       = 5 << 4,
            EdsIORun                            = 6 << 4,
            EdsIOIdle                           = 7 << 4,

            /// <summary>
            /// The masks below group these four bits. Minor covers bits 8-9 (0x300), major bits
            /// 10-11 (0xC00), recoverable bits 8 and 10 (0x500), unrecoverable bits 9 and 11
            /// (0xA00), and any fault bits 8-11 (0xF00). For example, a status holding only
            /// MajorRecoverableFault (0x400) makes HasMajorFault, HasRecoverableFault and IsFaulted
            /// true, while HasMinorFault stays false.
            /// </summary>
            MinorRecoverableFault = 1 << 8,
            MinorUnrecoverableFault = 1 << 9,
            MajorRecoverableFault = 1 << 10,
            MajorUnrecoverableFault = 1 << 11,

            // B8-9
            MinorFaultMask = 0x3 << 8,
            // B10-11
            MajorFaultMask = 0x3 << 10,
            // B8, B10
            RecoverableFaultMask = 0x5 << 8,
            // B9, B11
            UnrecoverableFaultMask = 0xA << 8,
            // B8-11
            AnyFaultMask = 0xF << 8,
            // B1, B3, B12-15
            ReservedBits = 0xF00A,

            /// <summary>
            /// Same value as Configured, 0x0004. It means not owned, EDS field 0 and no fault bits.
            /// </summary>
            Default = 1 << 2
        };

        #endregion
    }
}

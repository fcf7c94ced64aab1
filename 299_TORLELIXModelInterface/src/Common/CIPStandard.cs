using System;
using System.Runtime.InteropServices;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// CIP standard definition
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Serializable]
    public sealed class CIPStandard
    {
        //  Reserved service codes
        public const int CIPSVC_GETATTRALL_REQ = 0x01;
        public const int CIPSVC_SETATTRALL_REQ = 0x02;
        public const int CIPSVC_RESET_REQ = 0x05;
        public const int CIPSVC_START_REQ = 0x06;
        public const int CIPSVC_STOP_REQ = 0x07;
        public const int CIPSVC_CREATE_REQ = 0x08;
        public const int CIPSVC_DELETE_REQ = 0x09;
        public const int CIPSVC_APPLY_REQ = 0x0d;
        public const int CIPSVC_GETATTRIBUTE_REQ = 0x0e;
        public const int CIPSVC_SETATTRIBUTE_REQ = 0x10;
        public const int CIPSVC_FINDNEXTOBJ_REQ = 0x11;
        public const int CIPSVC_ERRRSP_REQ = 0x14;
        public const int CIPSVC_RESTORE_REQ = 0x15;
        public const int CIPSVC_SAVE_REQ = 0x16;
        public const int CIPSVC_NOOP_REQ = 0x17;

        // Reserved, but not used for 830 and 145
        public const int CIPSVC_GETMEMBER_REQ = 0x18;
        public const int CIPSVC_SETMEMBER_REQ = 0x19;
        public const int CIPSVC_INSERT_REQ = 0x1a;
        public const int CIPSVC_REMOVE_REQ = 0x1b;

        /// <summary>
        /// Upload and download codes share values with the authentication and password codes below
        /// (0x4b, 0x4c). 0x4c is also the Ethernet get-and-clear code, so the meaning depends on
        /// the target object.
        /// </summary>
        public const int CIPSVC_INITIATEUPLOAD = 0x4b;
        public const int CIPSVC_INITIATEDOWNLOAD = 0x4c;
        public const int CIPSVC_UPLOADTRANSFER = 0x4f;
        public const int CIPSVC_DOWNLOADTRANSFER = 0x50;
        public const ushort CIPSVC_INVALID_ATRIBUTE = 0xFFFF;

        public const int CIPSVC_AUTHEN_MSG = 0x4b;
        public const int CIPSVC_PASSWD_MSG = 0x4c;
        
        //Ethernet specific.
        public const int CIPSVC_EthernetGetAndClear_REQ = 0x4C;

        // Error Code.
        public const int CIPERR_SUCCESS = 0x00;
        public const int CIPERR_FAILED = 0xFF;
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

        public const int CIPEXERR_RESPONSE_DATA_OFFSET = 0x0;

        // Linx driver error code
        public const int LINXERR_TIMEOUT = 18;  // Timeout on receive call
        public const int LINXERR_CONN_LOST = 145; // No longer connected

        //can, payloadctrl commands.
        public const int PAYLOAD_PREAMBLE_LEN = 2;  //first byte is CIP service code, 2nd byte is object data length
        public const int PAYLOAD_CHECKSUM_LEN = 2;  //checksum is at the end of the packet.
        /// <summary>
        /// This equals PAYLOAD_PREAMBLE_LEN plus PAYLOAD_CHECKSUM_LEN, and must change together
        /// with them.
        /// </summary>
        public const int PAYLOAD_OVERHEAD_LEN = 4;  //2 bytes for preamble, 2 bytes for checksum
        public const int PAYLOAD_INITUPLOAD_LEN = 5; //1byte for class code, 2bytes for transferencoding, 2bytes for file code
        public const int PAYLOAD_INITDOWNLOAD_LEN = 7; //1byte for class code, 2bytes for transferencoding, 2bytes for file code, 1byte for filetype, 1byte for revision
        public const int PAYLOAD_DOWNLOADTRANSFER_LEN = 1;  //1 byte for transfer number

        public const byte TRANSFER_TYPE_FIRST_PACKET = 0x00;
        public const byte TRANSFER_TYPE_MIDDLE_PACKET = 0x01; 
        public const byte TRANSFER_TYPE_LAST_PACKET = 0x02;
        public const byte TRANSFER_TYPE_ABORT = 0x03;
        public const byte TRANSFER_TYPE_FIRST_AND_LASTPACKET = 0x04;

        /// <summary>
        /// Error codes
        /// </summary>
        public const int ERR_NONE = 0;
        public const int ERR_INVALID_IDENTITY_OBJ = 1;
        public const int ERR_NOT_A_GSR830 = 2;
        public const int ERR_INCOMPATIBLE_Relay = 3;
        public const int ERR_INCOMPATIBLE_REVISION = 4;

        public const int MAX_PAYLOAD_LEN = 255;
        /// <summary>
        /// This is MAX_PAYLOAD_LEN minus PAYLOAD_OVERHEAD_LEN: 255 - 4 = 251 bytes of object data.
        /// </summary>
        public const int MAX_OBJDATA_LEN = 251;

        //Communication timeout operation
        public const uint DEFAULT_SEND_MESSAGE_TIMEOUT = 1000 * 15;		//15sec
        /// <summary>
        /// The value is 300 ms (10 * 30). The connected-message timeout above is 15000 ms.
        /// </summary>
        public const uint DEFAULT_SEND_UNCONNECTED_MESSAGE_TIMEOUT = 10 * 30;     //0.3sec

        /// <summary>
        /// Generate unique device key; uses specific device module properties
        /// This is used for matching profile file or device icon and etc.
        /// </summary>
        public static string GenerateDeviceKey(UInt16 vendorID, UInt16 prodType, UInt16 prodCode, UInt16 majorRev)
        {
            // The result is a fixed-width hex key, e.g. 1, 14, 5, 3 give "0001000E000503".
            // majorRev uses only two digits, so values above 0xFF make the key longer and break
            // the fixed layout.
            string key = string.Format("{0:X4}{1:X4}{2:X4}{3:X2}", vendorID, prodType, prodCode, majorRev);
            return key;
        }

        /// <summary>
        /// Generate CIP object file key
        /// </summary>
        public static string GenerateCIPObjKey(UInt16 classCode, UInt16 instanceID, UInt16 majorRev, UInt16 minorRev)
        {
            // Revisions are two hex digits each, e.g. class 0xF5, instance 1, rev 2.3 give
            // "00F500010203".
            var key = string.Format("{0:X4}{1:X4}{2:X2}{3:X2}", classCode, instanceID, majorRev, minorRev);
            return key;
        }
    }
}

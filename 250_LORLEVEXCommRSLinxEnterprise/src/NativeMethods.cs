using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace LORLEVEX.Comm.RSLinxEnterprise
{
    #region Constants
    /// <summary>
    /// Holds the constants, enums, structs and P/Invoke entry points for DTL_LINXE.dll. Every
    /// extern here binds by name to that DLL, so renaming a method or changing a parameter type
    /// changes the native call. The struct layouts must match the native definitions byte for byte.
    /// </summary>
    static class NativeMethods
    {
        // Cookie passed to DTL_INIT_RSI_EX by RSLinx applications
        public const uint DTL_INIT_RSI_COOKIE = 940640517;

        // Default value timeout in milliseconds for CIP message send
        public const int DEFAULT_CIP_SEND_MESSAGE_TIMEOUT = 10000;

        // Default value for requested packet interval (RPI) in microseconds
        public const int DEFAULT_CIP_RPI = 7500;
        /// <summary>
        /// This constant is given as the numeric value 3.
        /// </summary>
        public const int TRANSPORT_CLASS_ORIGINATOR_TO_SERVER = 3;
        /// <summary>
        /// This is the same value as DTSA_FLAGS_ROUTE.DTL_FLAGS_ROUTE_TYPE_CIP, kept here as a
        /// plain int for callers that do not use the enum.
        /// </summary>
        public const int DTL_FLAGS_ROUTE_TYPE_CIP = 1;

        // DTSA Types
        public const uint DTSA_TYP_AB_CIP_PATH  = 110;

        // DTL Init Flags
        public const uint DTL_INIT_FLAGS_STARTUP_RSLINX   = 0x00000002;		//     DTL does full startup/shutdown procedures
        /// <summary>
        /// The init flags are single bits and are meant to be OR-ed together. For example,
        /// STARTUP_RSLINX | OPERATION_LICENSE | OPERATION_REFCOUNT = 0x00000002 | 0x00010000 |
        /// 0x00020000 = 0x00030002.
        /// </summary>
        public const uint DTL_INIT_FLAGS_OPERATION_LICENSE = 0x00010000;	//	   DTL does operation license procedures as needed
        /// <summary>
        /// This bit sits next to OPERATION_LICENSE without overlapping it, so both can be set in
        /// the same flags word.
        /// </summary>
        public const uint DTL_INIT_FLAGS_OPERATION_REFCOUNT = 0x00020000;	//	   DTL does operation ref count procedures as needed
        #endregion

        #region DTL Functions
        // Retrieves the internal DTL error code.
        // Parameter: error: Error number
        // Parameter: errorText:  Text associated with the error number
        // Parameter: errorTextSize:  The length, in characters, of the buffer that receives the error string.
        // This parameter cannot be zero.
        [DllImport("DTL_LINXE.dll", CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern void DTL_ERROR_S(uint error, [MarshalAs(UnmanagedType.LPStr)] StringBuilder errorText, int errorTextSize);

        /// <summary>
        /// Initializes the DTL library.
        /// This function must be called before any other DTL function.
        /// N.B.! This function must be called by the process that starts the RSLinx instance
        /// to handle cleanup if the process were to unexpectedly terminate.
        /// All other processes must only call this function once they already have a handle
        /// for the driver occurring in RSLinx. This call to DTL_INIT_RSI_EX in such a process will add a
        /// reference count to the DTL library globals by RSLinx of which will let it know that
        /// cleanup does not have to be performed
        /// </summary>
        /// <param name="maxDefines">
        /// Maximum number of user-defined defines any process can use.
        /// For the RSLinx process, this is used as an upper bound on adding alias DTSA strings.
        /// </param>
        /// <param name="cookie">
        /// DTL_INIT_RSI_COOKIE for RSLinx applications, 0 for othr applications
        /// </param>
        /// <param name="flags">
        /// flags specifying the behavior when initializing DTL library
        /// </param>
        /// <returns>
        /// DTL_SUCCESS if succeeds. Otherwise, an error code is returned. Use the DTL_ERROR macro to determine the error.
        /// </returns>
        [DllImport("DTL_LINXE.dll", CharSet = CharSet.Ansi)]
        public static extern int DTL_INIT_RSI_EX(uint maxDefines, uint cookie, uint flags);

        /// <summary>
        /// Removes the DLT library dynamically allocated data.
        /// Cancels pending message after the specified timeout duration in seconds in calling process DTL_INIT_RSI context.
        /// </summary>
        /// <param name="value">the timeout in seconds</param>
        /// <returns>
        /// DTL_SUCCESS if succeeds. Otherwise, an error code is returned. Use the DTL_ERROR macro to determine the error.
        /// </returns>
        [DllImport("DTL_LINXE.dll", CharSet = CharSet.Ansi)]
        public static extern int DTL_UNINIT(uint value);

        /// <summary>
        /// This function returns the size in bytes of the DTSA union structure’s greatest defined size member. 
        /// The caller can use this function on platforms that do not support Visual C++ (the only supported compiler) to find out how much
        /// storage is necessary to allocate for any DTSA type.
        /// </summary>
        /// <returns>The size of the DTSA structure</returns>
        [DllImport("DTL_LINXE.dll", CharSet = CharSet.Ansi)]
        public static extern int DTL_GET_DTSA_SIZE_MAX();        

        /// <summary>
        /// Converts a DH path string (the same style as is entered in the RSLinx tags) into a binary DTSA.
        /// </summary>
        /// <param name="pathString">a character buffer containing a valid path string. (i.e 2AB_ETHIP-1\10.1.140.213\Backplane\0)</param>
        /// <param name="error">
        /// address of the DWORD that will receive error information if the conversion fails. This can be NULL if not desired.
        /// </param>
        /// <param name="flags">
        /// The following values specify the route to be used
        /// DTL_FLAGS_ROUTE_TYPE_PCCC  A PCCC path will be calculated
        /// DTL_FLAGS_ROUTE_TYPE_CIP   A native CIP path will be calculated
        /// DTL_FLAGS_ROUTE_RECALCULATE
        ///   The path will be recalculated if the DTSA type is DTSA_TYP_AB_DH_LOCAL or DTSA_TYP_AB_DH_PLUS_ROUTING. If the
        ///   type is not one of these types then the path remains unchanged and no error (DTL_ERROR_TYPE_ID_UNSUPPORTED) will be
        ///   returned. If the path cannot be re-calculated for any reason the old path remains and no error (DTL_ERROR_PATH_BAD) will be
        ///   returned.
        /// </param>
        /// <returns>a pointer to the DTSA structure on success, 0 on failure. The caller should check the pointer to DTSA structure
        /// return row for NULL. If non-0 the creation of the DTSA was successful. A DTSA structure not created successfully will mean
        /// a non-zero return value from the DTL_CreateDtsaFromPathString function and therefore the returned DTSA pointer will be NULL.</returns>
        [DllImport("DTL_LINXE.dll", CharSet = CharSet.Ansi, BestFitMapping = false)]
        public static extern IntPtr DTL_CreateDtsaFromPathString([MarshalAs(UnmanagedType.LPStr)] string pathString, ref uint error, uint flags);

        /// <summary>
        /// Disposes of the DTSA structure returned by DTL_CreateDtsaFromPathString by calling the DPL.DetachFromRedirector and freeing the memory.
        /// </summary>
        /// <param name="dtsaPointer">the DTSA describing the path (This cannot be NULL. The DTSA type for this function must be DTSA_TYP_AB_CIP_PATH.)</param>
        [DllImport("DTL_LINXE.dll", CharSet = CharSet.Ansi)]
        public static extern void DTL_DestroyDtsa(IntPtr dtsaPointer);

        /// <summary>
        /// This function returns a driver handle for the specified driver occurring in the RSLinx.
        /// By using the driver handle, a DTL application can avoid the overhead of calling the RSLinx name
        /// server each time it performs a driver function (very time consuming task). Since the RSLinx can be
        /// tailored to enable or disable specific drivers, the driver name should be well-known. This function
        /// would be used to perform an initial query at start-up to determine whether or not a driver is available.
        /// Multiple calls to this function for the same driver will result in the same driver handle value being
        /// returned each time. When the driver is no longer being used, the driver handle should be freed using the function DTL_UNINIT.
        /// </summary>
        /// <param name="driverName">a string containing the name of a driver</param>
        /// <returns>returns a driver handle of 0 through 255 if successful, DTL_DRIVER_ID_INVALID if unsuccessful</returns>
        [DllImport("DTL_LINXE.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern uint DTL_GetHandleByDriverName([MarshalAs(UnmanagedType.LPStr)] string driverName);

        #region Message Services

        /// <summary>
        /// Sends a unconnected CIP (Common Industrial Protocol) message to a target device.
        /// Supports encapuslation of PCCC messages.
        /// This call is asynchronous, results are indicated via callback function, using the callback function pointer. 
        /// </summary>
        /// <param name="dtsaPointer">
        /// a pointer to the DTSA describing the path and driver id to the target device
        /// </param>
        /// <param name="command">command code to be sent in the message header network buffer</param>
        /// <param name="src_buf">
        /// address of the buffer containing the request data to be transmitted or NULL if no data is to be transmitted.  
        /// </param>
        /// <param name="src_size">number of bytes to transmit</param>
        /// <param name="dst_buf">
        /// address of the buffer to receive reply data or NULL if no response data is expected. The maximum number of 
        /// reply bytes returned is computed as follows: 
        ///    count_of_bytes_received = MIN(DTL_CIP_MAX_MESSAGE_SIZE, count_of_bytes_in_reply)
        /// </param>
        /// <param name="dst_size">
        ///  the count of bytes expected in response to the message sent. It is recommended that this number equals the maximum possible size
        ///  of the response message.
        /// </param>
        /// <param name="timeout">
        /// timeout to wait for a response. This should be set to SERVICE_TIMEOUT if the component calling the function properly implements
        /// the timer manager. When set this way, the request will contiue indefinitely until a response is received or it is cancelled.
        /// A value of 0 means use DTL.ini implicit message timeout (5000  msec default value). 
        /// N.B.! Support for SERVICE_TIMEOUT was dropped in RSLinx Enterprise Services Pack 1. 
        /// </param>
        /// <param name="callbackPointer">the pointer to the callback function to report send message transmission is complete, or an error has occurred.</param>
        /// <param name="callback_param">optional up to 32-bit client supplied data to be returned to callback notification</param>
        /// <returns>
        /// DTL_SUCCESS if function succeeds. Otherwise, an error code is returned. Use the DTL_ERROR macro to determine the error.
        /// </returns>
        [DllImport("DTL_LINXE.dll", CharSet = CharSet.Ansi)]
        public static extern int DTL_PCCC_MSG_CB(IntPtr dtsaPointer, byte command, byte[] src_buf, uint src_size, IntPtr dst_buf, IntPtr dst_size, uint timeout, IntPtr callbackPointer, uint callback_param);

        /// <summary>
        /// Sends a CIP (Common Industrial Protocol) message to a target device.
        /// This call is asynchronous, results are indicated via callback function, using the callback function pointer. 
        /// </summary>
        /// <param name="dtsaPointer">
        /// a pointer to the DTSA describing the path and driver id to the target device
        /// </param>
        /// <param name="svc_code">service code to be sent in the message header network buffer</param>
        /// <param name="ioi">
        /// the information necessary to route the message to its destination. This is an DTL_CIP_IOI_MAX_SIZE sized byte buffer.
        /// </param>
        /// <param name="src_buf">
        /// address of the buffer containing the request data to be transmitted or NULL if no data is to be transmitted.  
        /// </param>
        /// <param name="src_size">the number of bytes to transmit, 0 if no data is to be transmitted</param>
        /// <param name="dst_buf">
        /// address of the buffer to receive reply data or NULL if no response data is expected. The maximum number of 
        /// reply bytes returned is computed as follows: 
        ///    count_of_bytes_received = MIN(DTL_CIP_MAX_MESSAGE_SIZE, count_of_bytes_in_reply)
        /// </param>
        /// <param name="dst_size">
        ///  the count of bytes expected in response to the message sent. 
        /// </param>
        /// <param name="ext_buf">address of a buffer containing additional CIP connection modes (recommended NULL).</param>
        /// <param name="ext_size">the number of bytes to transmit, 0 no additional CIP connection modes.</param>
        /// <param name="timeout">
        /// timeout to wait for a response. This should be set to SERVICE_TIMEOUT if the component calling the function properly implements
        /// the timer manager. When set this way, the request will contiue indefinitely until a response is received or it is cancelled.
        /// A value of 0 means use DTL.ini implicit message timeout (5000  msec default value). 
        /// N.B.! Support for SERVICE_TIMEOUT was dropped in RSLinx Enterprise Services Pack 1. 
        /// </param>
        /// <param name="callbackPointer">the pointer to the callback function to report send message transmission is complete, or an error has occurred.</param>
        /// <param name="callback_param">optional up to 32-bit client supplied data to be returned to callback notification</param>
        /// <returns>
        /// DTL_SUCCESS if function succeeds. Otherwise, an error code is returned. Use the DTL_ERROR macro to determine the error.
        /// </returns>
        [DllImport("DTL_LINXE.dll", CharSet = CharSet.Ansi)]
        public static extern int DTL_CIP_MESSAGE_SEND_CB(IntPtr dtsaPointer, int svc_code, byte[] ioi, byte[] src_buf, uint src_size, IntPtr dst_buf, IntPtr dst_size, IntPtr ext_buf, IntPtr ext_size, uint timeout, IntPtr callbackPointer, uint callback_param);
        #endregion

        #region CIP Connection Management API
        /// <summary>
        /// Use this function to open a connection to a target device that will recieve assembly objects via unconnected CIP (Common Industrial Protocol) messages.
        /// </summary>
        /// <param name="dtsaPointer">the path to the target device</param>
        /// <param name="ioi">a buffer containing routing infomrmation to the target device</param>
        /// <param name="conn_id">pointer to a DWORD that will receive the assigned connection id on success</param>
        /// <param name="conn_param">pointer to the DTL_CIP_TRANSPORT_CONNECTION structure containing the network connection parameters. This may be NULL.</param>
        /// <param name="cip_conn_ptr">pointer a separate buffer containing the network connection parameters. This may be NULL. Currently RSLinx Enterprise ignores this parameter.</param>
        /// <param name="packet_proc">Callback pointer. A pointer to the packet arrival callback. May be NULL. Specify packet callback function to get I/O packet arrive notification.</param>
        /// <param name="status_proc">Callback pointer. A pointer to the connection status change callback. May be NULL. Specify status callback function to get connection active status.</param>
        /// <param name="timeout">Timeout in milliseconds. Max timeout 65535. The timer specifies how long to wait for a response to the connection request. If a response is not received within the allotted time then the function will return with an error and no connection is said to exist. The caller may retry on certain errors. See the DTL_CIP_CONN_MODE_RETRY explanation. If the timer expires and the retry mode is inactive then the function will return with error DTL_ERROR_TIMED_OUT. If retry mode is active then this error will only be returned once the connection system has been tried X times, where X is the number of retries supplied in conn_mode. If the specified timeout = 0xFFFF (NO_TIME_OUT) then the function will block until the connection is established, or the connection request is cancelled as a result of one error or another.
        /// 
        /// IMPORTANT! It is recommended that either the timeout = 0xFFFF (NO_TIME_OUT) or DTL.INI timeouts be used rather than the timeout parameter of DTL_CIP_CONNECTION_OPEN or DTL_CIP_CONNECTION_SEND_MSG. Deadlocks could occur between common DPLs (CIP and CSP) and the timers do not get refreshed when a transmit occurrs or other factors occur to the DPLs. 
        ///    NO_TIME_OUT,	// May be assigned to function timeout parameter meaning function will block until successfully connected, or connected request is cancelled as a result of one error or another.
        ///    REQUEST_HEADER_TIMEOUT,	// timeout parameter of DTL_CIP_CONNECTION_SEND_MSG. DTL.INI value is implicit_msg_timeout. Default = 5000 (5 seconds)
        ///    REQUEST_BODY_TIMEOUT,	// timeout parameter of DTL_CIP_CONNECTION_SEND_MSG. DTL.INI value is msg_timeout. Default = 6000 (6 seconds)
        ///    RESPONSE_TIMEOUT,       // timeout parameter of DTL_CIP_CONNECTION_SEND_MSG  Default = 6000 (6 seconds)
        /// </param>
        /// <returns>
        /// DTL_SUCCESS if succeeds. Otherwise, an error code is returned. Use the DTL_ERROR macro to determine the error.
        /// </returns>
        [DllImport("DTL_LINXE.dll", CharSet = CharSet.Ansi)]
        public static extern uint DTL_CIP_CONNECTION_OPEN(IntPtr dtsaPointer, byte[] ioi, ref uint conn_id, uint conn_param, IntPtr cip_conn_ptr, IntPtr packet_proc, IntPtr status_proc, uint timeout);

        /// <summary>
        /// Closes a connection to a target device that will recieve assembly objects via unconnected CIP (Common Industrial Protocol) messages.
        /// This function is non-blocking and returns immediately to the caller. 
        /// </summary>
        /// <param name="conn_id">the connection handle initially assigned by the DTL_CIP_CONNECTION_OPEN function</param>
        /// <param name="timeout">Timeout in milliseconds.      
        ///    NO_TIME_OUT,	// May be assigned to function timeout parameter meaning function will block until successfully connected, or connected request is cancelled as a result of one error or another.
        ///    REQUEST_HEADER_TIMEOUT,	// timeout parameter of DTL_CIP_CONNECTION_SEND_MSG. DTL.INI value is implicit_msg_timeout. Default = 5000 (5 seconds)
        ///    REQUEST_BODY_TIMEOUT,	// timeout parameter of DTL_CIP_CONNECTION_SEND_MSG. DTL.INI value is msg_timeout. Default = 6000 (6 seconds)
        ///    RESPONSE_TIMEOUT,       // timeout parameter of DTL_CIP_CONNECTION_SEND_MSG  Default = 6000 (6 seconds)
        /// </param>
        /// <returns>
        /// DTL_SUCCESS if succeeds. Otherwise, an error code is returned. Use the DTL_ERROR macro to determine the error.
        /// </returns>
        [DllImport("DTL_LINXE.dll")]
        public static extern uint DTL_CIP_CONNECTION_CLOSE(uint conn_id, uint timeout);
        #endregion

        #region Msg Struct Wrappers
        /// Network connection parameters of one direction of a CIP connection.
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTL_CIP_NETWORK_CONNECTION
        {
            /// <summary>
            /// Pack = 1 removes all padding, so this struct is 1 + 1 + 1 + 2 + 4 + 4 = 13 bytes.
            /// Reordering fields or changing a MarshalAs size shifts every later offset, and the
            /// next struct embeds this one.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte conn_type;
            [MarshalAs(UnmanagedType.U1)]
            public byte priority;
            [MarshalAs(UnmanagedType.U1)]
            public byte pkt_type;	
            /// <summary>
            /// This is a two-byte field at offset 3. Because of Pack = 1 it is not aligned.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 pkt_size;		
            /// <summary>
            /// The unit is whatever the runtime expects. DEFAULT_CIP_RPI in this class is stated in
            /// microseconds.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 rpi;		// requested packet interval of connection to this node
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 api;		// actual packet interval of connection to this node
        }

        /// Connection buffer. Used as parameter to the DTL_CIP_CONNECTION_OPEN API function
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTL_CIP_TRANSPORT_CONNECTION
        {
            /// <summary>
            /// With Pack = 1 this is 4 + 1 + 1 + 1 + 1 + 13 + 13 = 34 bytes. The four single-byte
            /// fields have to stay between ctype and the two embedded direction structs to match
            /// the native layout.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 ctype;		// connection type: DTL_CONN_CIP or DTL_CONN_CSP
            [MarshalAs(UnmanagedType.U1)]
            public byte mode;
            [MarshalAs(UnmanagedType.U1)]
            public byte trigger;
            [MarshalAs(UnmanagedType.U1)]
            public byte transport;
            [MarshalAs(UnmanagedType.U1)]
            public byte tmo_mult;
            /// <summary>
            /// Field order sets which direction occupies the first 13 bytes. Swapping TO and OT
            /// would send each direction's parameters to the other side.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public DTL_CIP_NETWORK_CONNECTION TO;   // ORIGINATOR TO SERVER
            /// <summary>
            /// This second embedded block starts at offset 21, which is 4 + 4 single bytes + 13.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public DTL_CIP_NETWORK_CONNECTION OT;   // SERVER TO ORIGINATOR
        }
        #endregion

        #region Message Request DTSS Wrappers
        /// Enumerated DTL defines
        public enum DTL_DEFINES : uint
        {
            /// <summary>
            /// Several names in this enum share a value: DTL_SUCCESS, DTL_DRIVER_ID_MIN,
            /// DTL_CIP_PRIORITY_LOW and DTL_CIP_CONN_PACKET_SIZE_FIXED are all 0. Enum.ToString and
            /// switch labels therefore cannot tell them apart. Compare raw values only within the
            /// group a field belongs to.
            /// </summary>
            DTL_SUCCESS = 0,

            // Driver IDs range from 0...DTL_DRIVER_ID_MAX (255 max value in RSI).
            // RSI does not allow driver ids 256 and above. DTL_DRIVER_ID_MIN should also never be changed.
            DTL_DRIVER_ID_MIN = 0,

            // Connection Types
            DTL_CONN_CIP = 0x100,

            // conn_mode for CIP
            DTL_CIP_CONN_MODE_IS_CLIENT = 0x0001,
            /// <summary>
            /// Values repeat across groups; for example, 0x0001 is both CONN_MODE_IS_CLIENT and
            /// PACKET_SIZE_VARIABLE. What a value means depends on which struct field or parameter
            /// it goes into.
            /// </summary>
            DTL_CIP_CONN_TYPE_POINT_TO_POINT = 0x0002,
            DTL_CIP_PRIORITY_LOW = 0x0000,
            /// <summary>
            /// This goes into pkt_type of DTL_CIP_NETWORK_CONNECTION. Variable is 1 and fixed is 0.
            /// </summary>
            DTL_CIP_CONN_PACKET_SIZE_VARIABLE = 0x0001,
            DTL_CIP_CONN_PACKET_SIZE_FIXED = 0x0000,

            // Trigger only, UNSUPPORTED FOR SERVER!
            DTL_CIP_CONN_TRIGGER_APPLICATION = 0x0002,

            // DTL_CONN_OPEN_REQUEST timeout to wait for response 
            DTL_CONN_OPEN_REQUEST_TIMEOUT = 5000,
            // DTL_CONN_CLOSE_REQUEST timeout to wait for response 
            DTL_CONN_CLOSE_REQUEST_TIMEOUT = 5000,

            // DTSA Types
            DTSA_TYP_AB_DH_LOCAL   = 100,       // Device built-in path, DH+ port, Includes DTE.STR title for convenience
            /// <summary>
            /// The same number is declared as the uint constant DTSA_TYP_AB_CIP_PATH near the top
            /// of this class. The two must stay equal.
            /// </summary>
            DTSA_TYP_AB_CIP_PATH   = 110,       // target_dtsa
            /// <summary>
            /// This is the atype value for DTSA_AB_CIP_CONN. It differs from the path type by one.
            /// </summary>
            DTSA_TYP_AB_CIP_CONN   = 111,

            // Message sizes
            DTL_CIP_MAX_MESSAGE_SIZE = 502,     // Maxumium CIP Message request buffer Size
            /// <summary>
            /// Evaluates to 504: the 502-byte message limit plus the two bytes of the leading
            /// UInt16 byte count. sizeof(UInt16) is a compile-time constant, so this stays a
            /// constant expression. Changing DTL_CIP_MAX_MESSAGE_SIZE moves this value with it.
            /// </summary>
            DTL_CIP_MAX_PACKET_SIZE  = DTL_CIP_MAX_MESSAGE_SIZE + sizeof(UInt16),	// Max message size plus byte count

        }

        /// Connection States returned by the Conteol callback
        public enum DTL_DEFINES_CONNECTION_STATE : uint
        {
            // RESULT Values, returned in lParam of DTL_CONTROL_CALLBACK
            DTL_CONN_ESTABLISHED = 1,
            /// <summary>
            /// Members without an explicit value count up from the previous one: ERROR = 2, FAILED
            /// = 3, TIMEOUT = 4, CLOSED = 5. Inserting a member here would renumber everything
            /// after it up to the explicit PKT_DUP = 6.
            /// </summary>
            DTL_CONN_ERROR,
            DTL_CONN_FAILED,
            DTL_CONN_TIMEOUT,
            DTL_CONN_CLOSED,

            // Error codes returned by CONTROL_CALLBACK for DUP. May occur for CIP by not used at connect level.
            DTL_CONN_PKT_DUP = 6,
            /// <summary>
            /// This is fixed at 7. Every member after it is numbered implicitly from here.
            /// </summary>
            DTL_CONN_PKT_LOST = 7,

            // Additional transport only status.
            DTL_CONN_ACK,
            /// <summary>
            /// These continue implicitly from PKT_LOST = 7 through ACK = 8: NAK_GENERAL = 9,
            /// NAK_BAD_CMD = 10, NAK_SEQ_ERR = 11, NAK_NO_MEM = 12.
            /// </summary>
            DTL_CONN_NAK_GENERAL,
            DTL_CONN_NAK_BAD_CMD,
            DTL_CONN_NAK_SEQ_ERR,
            /// <summary>
            /// This is the last member, at 12. Adding a member after it does not shift the existing
            /// values.
            /// </summary>
            DTL_CONN_NAK_NO_MEM
        }

        /// CIP connection route able DTSA (Uses highest demand structure size to prevent marshalling error)
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTSA_AB_CIP_CONN
        {
            /// <summary>
            /// With Pack = 1 this is three four-byte fields, 12 bytes in total. atype is expected
            /// to hold DTSA_TYP_AB_CIP_CONN (111).
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 atype;		// DTL_DEFINES::DTSA_TYP_AB_CIP_CONN
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 driver_id;
            /// <summary>
            /// This four-byte field carries the connection context value that identifies the CIP
            /// connection.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwConnection;	// CIP connection context value
        }

        /// CIP Path specifier
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DTSA_AB_CIP_PATH
        {
            /// <summary>
            /// With Pack = 1 this is 4 + 4 + 2 + 4 + 242 = 256 bytes. wControl is two bytes, so
            /// dwLength starts at offset 10 with no alignment padding.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 atype;	// DTL_DEFINES.DTSA_TYP_AB_CIP_PATH
            /// <summary>
            /// This is declared as a signed int but marshalled as U4. Driver handles range from 0
            /// to 255, so the sign never comes into play for valid ids.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int driver_id;
            /// <summary>
            /// This is a two-byte field. Widening it would move dwLength and baPath.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wControl;
            /// <summary>
            /// This field is four bytes wide. Only a value of 242 or less can refer to bytes
            /// actually present in the fixed path buffer that follows.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwLength;
            /// <summary>
            /// ByValArray with SizeConst = 242 lays out a fixed inline buffer of 242 bytes. The
            /// managed array has to be assigned with that many elements before the struct is
            /// marshalled to native memory.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 242)]
            public byte[] baPath;
        }

        // BIT flags for the DTSA route
        [Flags]
        public enum DTSA_FLAGS_ROUTE : uint
        {
            /// <summary>
            /// PCCC is 0, so it is the absence of the CIP bit rather than a bit of its own.
            /// HasFlag(DTL_FLAGS_ROUTE_TYPE_PCCC) is therefore true for every value. Test for PCCC
            /// by checking that the CIP bit is clear.
            /// </summary>
            DTL_FLAGS_ROUTE_TYPE_PCCC		    = 0x00000000,	// A PCCC path will be calculated
            /// <summary>
            /// This has the same value as the DTL_FLAGS_ROUTE_TYPE_CIP constant passed as flags to
            /// DTL_CreateDtsaFromPathString.
            /// </summary>
            DTL_FLAGS_ROUTE_TYPE_CIP			= 0x00000001,	// A native CIP path will be calculated
            /// <summary>
            /// This bit can be combined with either route type; for example, CIP | RECALCULATE =
            /// 0x00000003.
            /// </summary>
            DTL_FLAGS_ROUTE_RECALCULATE		    = 0x00000002,	// The path will be recalculated if the DTSA type is DTSA_TYP_AB_DH_LOCAL or DTSA_TYP_AB_DH_PLUS_ROUTING. If the
                                                                // type is not one of these types then the path remains unchanged and no error is returned. (DTL_ERROR_TYPE_ID_UNSUPPORTED)
            DTL_FLAGS_ROUTE_REVERSIBLE		    = 0x00000008,	// CIP only, not supported at this time, the 'reversible' flag (DTE.IDX[section].path[route]=Initiator) will be set
        }

        // PCCC status and extended status codes reported by RSLinx Enterprise
        public enum RSLinxEnterprisePcccError : int
        {
            /// <summary>
            /// Each decimal value equals the hex code in its comment. Status codes are 0x0100 plus
            /// the status byte, for example 0x0100 + 0x10 = 0x0110 = 272. The extended codes below
            /// use 0x0200 plus the extended byte, for example 0x0200 + 0x1B = 0x021B = 539.
            /// </summary>
            PCCCSTS01 = 257, // 0x0101 - Cannot guarantee delivery; link layer
            PCCCSTS02 = 258, // 0x0102 - Duplicate token holder detected
            PCCCSTS03 = 259, // 0x0103 - Local port is off-line
            PCCCSTS04 = 260, // 0x0104 - Hardware fault (ie. Ethernet Portal face down, broken cable, no connection, etc.)
            PCCCSTS05 = 261, // 0x0105 - Remote port is off-line
            PCCCSTS06 = 262, // 0x0106 - Remote host did not reply. Remote PLC in program mode
            PCCCSTS07 = 263, // 0x0107 - Duplicate node detected
            PCCCSTS08 = 264, // 0x0108 - Station is offline
            /// <summary>
            /// Gaps in the numbering are intentional. Only the listed codes are defined, so casting
            /// an unlisted int to this enum gives a value with no name.
            /// </summary>
            PCCCSTS10 = 272, // 0x0110 - Hardware fault
            PCCCSTS20 = 288, // 0x0120 - Remote station host is missing, disconnected, or shut down
            PCCCSTS30 = 304, // 0x0130 - Hardware fault
            PCCCSTS40 = 320, // 0x0140 - Remote station has insufficient buffer space
            /// <summary>
            /// This is a separate member from PCCCSTS01 with its own value (336 vs 257). Code that
            /// groups errors by meaning has to list both.
            /// </summary>
            PCCCSTS50 = 336, // 0x0150 - Cannot guarantee delivery (same as PCCCSTS01)
            PCCCSTS60 = 352, // 0x0160 - Cannot guarantee delivery, response timeout (consistent /w PLC3)
            PCCCSTS70 = 368, // 0x0170 - Hardware fault
            PCCCSTS80 = 384, // 0x0180 - Hardware fault
            PCCCSTS90 = 400, // 0x0190 - Remote node host is missing, disconnected, or shut down
            PCCCSTSA0 = 416, // 0x01A0 - Invalid or unsupported command
            PCCCSTSA2 = 418, // 0x01A2 - Duplicate token holder detected
            PCCCSTSA4 = 420, // 0x01A4 - Local port is off-line
            PCCCSTSA5 = 421, // 0x01A5 - Hardware fault (same as PCCCSTS04)
            PCCCSTSA7 = 423, // 0x01A7 - Remote port is off-line (same as PCCCSTS05)
            PCCCSTSA8 = 424, // 0x01A8 - Remote host did not reply. Remote PLC in program mode. (same as PCCCSTS06)
            PCCCSTSA9 = 425, // 0x01A9 - Duplicate node detected
            PCCCSTSB0 = 432, // 0x01B0 - Station is offline
            PCCCSTSC0 = 448, // 0x01C0 - Hardware fault (same as PCCCSTS10)
            /// <summary>
            /// The extended codes start here. The high byte changes from 0x01 to 0x02, so a value
            /// of 512 or more falls in the extended range.
            /// </summary>
            PCCCEXT01 = 513, // 0x0201 - PLC3 - Recipient PLC does not have mailbox
            PCCCEXT02 = 514, // 0x0202 - PLC3 - Bad address in reply (same as PCCCEXT08)
            PCCCEXT03 = 515, // 0x0203 - PLC3 - Protected type mismatch in a M0 write of M1
            PCCCEXT04 = 516, // 0x0204 - PLC3 - PLC3 cannot talk to the peer device
            PCCCEXT05 = 517, // 0x0205 - PLC3 - PLC3 cannot talk to the peer device
            PCCCEXT06 = 518, // 0x0206 - PLC3 - Unable to comply with request due to protection or privilege
            PCCCEXT07 = 519, // 0x0207 - PLC3 - Duplicate label protection error
            PCCCEXT08 = 520, // 0x0208 - PLC3 - File is wrong size, request caused to cross a file boundary
            PCCCEXT09 = 521, // 0x0209 - PLC3 - Cannot complete request. PLC2 emulation mode error
            /// <summary>
            /// The comment lists several possible causes for one code. Callers cannot narrow it
            /// down from the value alone.
            /// </summary>
            PCCCEXT0A = 522, // 0x020A - PLC3 - Cannot open: File already in use. Duplicate label protection error.
                             //                Cross file address error. Wrong system-to-system communication format.
                             //                Remote station may be in wrong mode for remote.
            PCCCEXT0B = 523, // 0x020B - PLC3 - Cannot open: File already in use by same node.
            PCCCEXT0C = 524, // 0x020C - PLC3 - Cannot open: duplicate program file accessing another station's program file.
                             //                Mixes destination node and program procedures.
            PCCCEXT0D = 525, // 0x020D - PLC3 - Cannot open: File already in use by same node or 
                             //                File already in use. Near file wrong part number or 
                             //                cross file address error.
            PCCCEXT0E = 526, // 0x020E - PLC3 - Another node is already accessing mailbox
            /// <summary>
            /// The comments below switch from PLC3 to PLC2 for 0x020F through 0x0216, then back to
            /// PLC3 at 0x0217.
            /// </summary>
            PCCCEXT0F = 527, // 0x020F - PLC2 - Access denied, illegal command or format or format not correct.
            PCCCEXT10 = 528, // 0x0210 - PLC2 - Remote node taking too long to respond.
            PCCCEXT11 = 529, // 0x0211 - PLC2 - Protected type or size mismatch or cross file address error.
            PCCCEXT12 = 530, // 0x0212 - PLC2 - String overflow or negative M maximum address
            PCCCEXT13 = 531, // 0x0213 - PLC2 - Too much PCCC data or type mismatch in M1 or directory contained
                             //                duplicate name.
            PCCCEXT14 = 532, // 0x0214 - PLC2 - CTS or RTS error or Slave Checksum error or Bad data received
            PCCCEXT15 = 533, // 0x0215 - PLC2 - Remote station needs a password or duplicate label protection.
            PCCCEXT16 = 534, // 0x0216 - PLC2 - Mode selection error * or Illegal number of addresses/symbols
            PCCCEXT17 = 535, // 0x0217 - PLC3 - Illegal conversion
            PCCCEXT18 = 536, // 0x0218 - PLC3 - Value too big for PLC2 16 bit value
            PCCCEXT19 = 537, // 0x0219 - PLC3 - Value too small for PLC2 16 bit value
            /// <summary>
            /// The last two codes carry no PLC family prefix in their descriptions.
            /// </summary>
            PCCCEXT1A = 538, // 0x021A - The transaction cannot be processed because of limits exceeded in the bridge.
            /// <summary>
            /// This is the last member, with no trailing comma. 539 is the highest code defined.
            /// </summary>
            PCCCEXT1B = 539 // 0x021B - The target device does not recognize the size specified in the minimum buffer size field.
        }
        #endregion
    }
    #endregion
}

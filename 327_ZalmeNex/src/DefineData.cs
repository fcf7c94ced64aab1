namespace ZalmeNex
{
    /// <summary>
    /// Codes 0 to 6 fit the three bits of DATA_TYPE_MASK, so a descriptor masked with it yields one
    /// of these values.
    /// </summary>
    public class ParamType
    {
	    // param types
	    public const int PARAM_BIT8 = 0;
	    /// <summary>
	    /// Per the comment below, PARAM_BIT32 is 15, which lies outside the 0 to 7 range of
	    /// DATA_TYPE_MASK, so it cannot come from masking a descriptor.
	    /// </summary>
	    public const int PARAM_BIT16 = 1;
	    public const int PARAM_VAL8 = 2;
	    public const int PARAM_VAL16 = 3;
	    public const int PARAM_DWORD = 4;
	    public const int PARAM_ASCII = 5;
	    public const int PARAM_FP32 = 6;

	    // added parameter type that contains 32 bit bits, but can be 
	    // handled as a 16-bit param without problems
        public const int PARAM_BIT32 = 15;
    }

    public class DefineDeviceMasks
    {
	    // param file masks
	    public const int DATA_TYPE_MASK = 0x0007;
	    public const int SIGN_TYPE_MASK = 0x0008;
	    public const int HIDDEN_MASK = 0x0010;
	    public const int LINK_MASK = 0x0020;
	    public const int RECALL_MASK = 0x0040;
	    public const int ENUM_MASK = 0x0080;
	    public const int WRITE_MASK = 0x0100;
	    public const int RUN_WRITE_MASK = 0x0200;
	    public const int VAL_IS_INDEX = 0x0400;
	    /// <summary>
	    /// Decimal places are (descriptor &amp; DECPTS_MASK) &gt;&gt; DECPTS_SHIFT, so 0x3000 gives
	    /// 3.
	    /// </summary>
	    public const int DECPTS_MASK = 0xf000;
        /// <summary>
        /// The extended decimal-point nibble is read with EXT_DECPTS_SHIFT, so 0x00020000 gives 2.
        /// </summary>
        public const int EXT_DECPTS_MASK = 0x000F0000;
	    public const int DECPTS_SHIFT = 12;
        public const int EXT_DECPTS_SHIFT = 16;


        #region extended-descriptor bits
            /// <summary>
            /// Each extended bit is its base mask shifted left by 16, so 0x0007 becomes 0x00070000.
            /// </summary>
            public const int EXD_DATA_TYPE_MASK        =  0x0007 << EXT_DECPTS_SHIFT;  // extended extension of data types
            public const int OFFLINE_EDIT              =  0x0008 << EXT_DECPTS_SHIFT;  // paramter can only be written while device is stopped
            public const int FORMULA_LINKS             =  0x0020 << EXT_DECPTS_SHIFT;  // link references are not parameter values, but formula indices that must be read first
            public const int WRITEABLE_ENUMS           =  0x0200 << EXT_DECPTS_SHIFT;  // there exists a writeable enum set for this parameter
            public const int NOT_LINK_SOURCE           =  0x0400 << EXT_DECPTS_SHIFT;  // this parameter is not available for linking
            /// <summary>
            /// 0x1000 &lt;&lt; 16 is 0x10000000. The largest base used is 0x4000, so every shifted
            /// value stays below the int sign bit.
            /// </summary>
            public const int ENHANCED_ENUM             =  0x1000 << EXT_DECPTS_SHIFT;  // this is an enhanced ENUM.  data is 20 bytes vs. the usual 12 bytes
            public const int ENHANCED_BIT_ENUM         =  0x0800 << EXT_DECPTS_SHIFT;  // this is an enhanced bit enum. Bits to reset to "0" are in the 2nd word
            /// <summary>
            /// 0x4000 &lt;&lt; 16 is 0x40000000.
            /// </summary>
            public const int EXD_DESC_IN_USE           =  0x4000 << EXT_DECPTS_SHIFT;  // If this is set to 0 then the offset given in the parameter descriptor is to be read to find out if the extended descriptor is valid
            public const int ALWAYS_LOAD               =  0x4000 << EXT_DECPTS_SHIFT;  // treat this parameter as if it were on the reset list.
        #endregion
    }

    // Adapter or Device ID
    public class DeviceTypes
    {
        public const int LOCAL_DPI = 0;
        public const int REMOTE_DPI = 1;
        public const int SP_DRIVE = 2;
        public const int SP_ADA = 3;
        public const int REMOTE_SP_DRIVE = 4;
        public const int REMOTE_SP_ADA = 5;
        public const int GX2_DRIVE = 6;
        public const int RS1_ADA = 7;
    }

    // Message 
    public class MessageID
    {
        /// <summary>
        /// These codes select the request kind. Each value must stay distinct, because a request is
        /// identified by its code alone.
        /// </summary>
        public const int READ_ADAPTER_PEERS     = 1;
        public const int READ_USER_TEXT			= 2;
        public const int READ_STATUS_TEXT           = 3;
        public const int READ_PARAM_FULL            = 4;
        public const int RESET_DEVICE               = 5;
        public const int READ_PARAM_LINK            = 6;
        public const int WRITE_PARAM_VAL            = 7;
        public const int READ_PARAM_VAL             = 8;
        public const int READ_ENUM_TEXT             = 9;
        public const int CLEAR_FAULT_EVENT          = 10;
        public const int PARAM_ENUM_COUNT           = 11;
        public const int SET_CONTROL_STATE          = 12;
        public const int READ_FBK_INFO_DPI	        = 13;
        public const int READ_CONTROL_STATUS        = 14;
        public const int SEND_DPI		= 15;
        public const int READ_REF_VALUE             = 16;
        public const int READ_ANALOG_PARAM          = 17;
        public const int READ_STATUS_PARAM          = 18;
        public const int READ_PARAM_EXT_DESCRIPTOR  = 19;
        public const int READ_IND_SELECTION_SIZE    = 20;
        public const int READ_IND_SELECTION_PARAM   = 21;
        public const int READ_IND_SELECTION_FRAGMENT= 22;
        /// <summary>
        /// Codes 23 to 25 carry the API version in their comments, so a device that does not
        /// support that version may not answer them.
        /// </summary>
        public const int READ_DIAGNOSTIC_PARM       = 23;   // added in API v3.1 - gets virtual parameters from a drive
        public const int READ_DIAG_ENUM_OFFSET      = 24;   // added in API v3.1 - gets the offset for a parameter's diagnostic enum
        public const int READ_DIAG_PARM_SIZE        = 25;   // added in API v3.1 - gets the size of a block of diagnostic parameters
    }
}

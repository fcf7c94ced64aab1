using System;
using System.Runtime.InteropServices;

/// <summary>
/// Native completion callback. lpBuffer is marshalled with its length taken from size, the first
/// parameter, so size must be the byte count of the buffer.
/// </summary>
public delegate void CallBack( int size,
							   [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0)] byte[] lpBuffer,  
							   int MsgID,
							   byte byResponseReady, 
							   byte byResponseDataSize	);

namespace ZalmeNex
{
    /// <summary>
    /// Layouts must match the native structures field for field; reordering or resizing a field
    /// shifts every later one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct BYTE_RESPONSE
    {
        public uint user;                        // application reference
        /// <summary>
        /// Fixed 128-byte inline buffer; responses cannot be longer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] byResponse;          // array within structure to hold byte message response
        public short service_val;                // original service code removed 0x80
        public short class_val;                  // original class requested
        public short inst_val;                   // original instance requested
        public short attr_val;                   // original attribute requested
        public short node;                       // was source \ destination node \ IP address type on send \ response
        public short port;                       // port associated with EIP was source port
        public byte messageType;                 // request \ response \ acknowledge \ nack
        public uint addr;                        // EIP socket IP address
        public byte addrSize;                    // EIP socket IP address size in bytes
        public byte errType;                     // type of error
        public short errCode;                    // internal class specific error - SP/DPI/net errortype
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CIP_RESPONSE
    {
        public uint user;						// application reference
        public uint user1;						// be larger than largest pointer for later
        /// <summary>
        /// Only the first dwResponseSize bytes of byResponse are valid.
        /// </summary>
        public uint dwResponseSize;				// number of bytes of valid byResponse data
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] byResponse;				// response building buffer
    }

    //__________________________________________________________________________
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DPI_DIAGNOSTIC_PARM
    {
        public uint    dwUser;       // unique user defined reference
        public int     iDescriptor;  // parameter descriptor (bit encoded)
        /// <summary>
        /// C# long is 64 bits, so these fields are 8 bytes wide in the marshalled layout.
        /// </summary>
        public long    iValue;       // value range -2,147,483,648 to 2,147,483,647
        public long    iMin;         // type range -2,147,483,648 to 2,147,483,647
        public long    iMax;         // type range -2,147,483,648 to 2,147,483,647
        public long    iDefault;     // reset default
        /// <summary>
        /// Inline strings of fixed size including the terminator: up to 16 name characters and 4
        /// unit characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public String szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public String szUnits;
        public ushort  wMul;         // multiplier
        public ushort  wDiv;         // divisor
        public ushort  wBase;        // base
        public short   wOffset;      // offset
    }

    //__________________________________________________________________________
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DPI_REF_FBK_RESPONSE
	{
    	public uint  dwUser;                  // unique user defined reference
	    public int   iRefDescriptor;          // reference bit descriptor
	    public long  iRefPreloadValue;        // reference preload value range -2,147,483,648 to 2,147,483,647
	    public long  iRefMax;                 // reference maximum
	    public long  iRefMin;                 // reference minimum
	    public ushort wRefMul;                // reference multiplier
	    public ushort wRefDiv;                // reference divisor
    	public ushort wRefBase;               // reference base
	    public short  wRefOffset;             // reference offset
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public String szRefUnits;
    	public int   iFbkDescriptor;          // feedback bit descriptor
    	public long  iFbkMax;                 // feedback maximum
	    public long  iFbkMin;                 // feedback minimum
    	public ushort wFbkMul;                // feedback multiplier
	    public ushort wFbkDiv;                // feedback divisor
    	public ushort wFbkBase;               // feedback base
	    public short  wFbkOffset;             // feedback offset
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public String szFbkUnits;
	}

     //__________________________________________________________________________
    internal enum ErrorMessages
    {
        CIA         = 0,        // invalid response data from IA
        FILEELE		= 1,        // element in comms file caused error
        WHOMSG		= 2,        // error in who message
        CIPMSG		= 3,        // error in current msg
    }

    //__________________________________________________________________________
    internal enum ErrorTypes
    {
        STS			= 0,        // device port exception
        EXTSTS      = 1,        // device port exception
        SPERR		= 2,        // communication library port error
        DPIERR		= 3,        // identified DPI error
        CIPERR		= 4,        // identified CIP error
        ENETERR     = 5,        // ethernet network addressing error
    }

}

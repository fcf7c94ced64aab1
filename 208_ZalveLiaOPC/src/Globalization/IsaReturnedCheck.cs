namespace ZalveLia.OPC.Globalization
{
    /// <summary>
    /// Result codes a control-system runtime returns to the data-access server. The underlying type
    /// is byte, so every value must stay within 0..255. The numbers are fixed by the runtime and
    /// must not be renumbered. Only ISA_RC_SUCCESSFUL (0) means success, and every other value is a
    /// failure. The values are grouped by subsystem with gaps between groups (10-14, 18-31, 33-47,
    /// 56-112, 151-159), so a received byte may match no member, and callers should handle
    /// undefined values.
    /// </summary>
    public enum IsaReturnedCheck : byte
    {
        /// <summary>
        /// The succesful
        /// </summary>
        ISA_RC_SUCCESSFUL = 0,    
        /// <summary>
        /// The r c_ ba d_ ret
        /// </summary>
        ISA_RC_RC_BAD_RET=1,    
        /// <summary>
        /// The srv openmsgq
        /// </summary>
        ISA_RC_SRV_OPENMSGQ=2,    
        /// <summary>
        /// The srv fullconnect
        /// </summary>
        ISA_RC_SRV_FULLCONNECT=3,    
        /// <summary>
        /// The srv msgdiscarded
        /// </summary>
        ISA_RC_SRV_MSGDISCARDED=4,    
        /// <summary>
        /// The srv msgqfull
        /// </summary>
        ISA_RC_SRV_MSGQFULL=5,    
        /// <summary>
        /// The srv noanswer
        /// </summary>
        ISA_RC_SRV_NOANSWER=6,    
        /// <summary>
        /// The hsd msgdiscarded
        /// </summary>
        ISA_RC_HSD_MSGDISCARDED=7,    
        /// <summary>
        /// The srv badresnum
        /// </summary>
        ISA_RC_SRV_BADRESNUM=8,    
        /// <summary>
        /// The srv toomanyvar
        /// </summary>
        ISA_RC_SRV_TOOMANYVAR=9,    
        /// <summary>
        /// The srv error
        /// </summary>
        ISA_RC_SRV_ERROR=15,    
        /// <summary>
        /// The ix error
        /// </summary>
        ISA_RC_IXD_ERROR=16,    
        /// <summary>
        /// The ixd answcorrupt
        /// </summary>
        ISA_RC_IXD_ANSWCORRUPT=17,    
        /// <summary>
        /// The network error
        /// </summary>
        ISA_RC_NET_ERROR=32,    
        /// <summary>
        /// The internal
        /// </summary>
        ISA_RC_INTERNAL=48,    
        /// <summary>
        /// The invalidrequest
        /// </summary>
        ISA_RC_INVALIDREQUEST=49,    
        /// <summary>
        /// The rqfailed
        /// </summary>
        ISA_RC_RQFAILED=50,    
        /// <summary>
        /// The rqlocked
        /// </summary>
        ISA_RC_RQLOCKED=51,    
        /// <summary>
        /// The unknowntype
        /// </summary>
        ISA_RC_UNKNOWNTYPE=52,    
        /// <summary>
        /// The invalidcnx
        /// </summary>
        ISA_RC_INVALIDCNX=53,    
        /// <summary>
        /// The norunning
        /// </summary>
        ISA_RC_NORESRUNNING=54,    
        /// <summary>
        /// The resrunning
        /// </summary>
        ISA_RC_RESRUNNING=55,
        /// <summary>
        /// isa buffer overflow
        /// </summary>
        ISA_RC_BUFFER_OVERFLOW = 113,
        /// <summary>
        /// save kernel state - kernel not in idle
        /// </summary>
        ISA_RC_BADKERSTATE = 114,
        /// <summary>
        /// allocation failure for the data save buffer
        /// </summary>
        ISA_RC_SPCALLOC = 115,
        /// <summary>
        /// a data save buffer already exists
        /// </summary>
        ISA_RC_SPCALLOCEXISTS = 116,
        /// <summary>
        /// bad parameter passed to save function ie: target not found
        /// </summary>
        ISA_RC_BADPARAM = 117,
        /// <summary>
        /// bad target name
        /// </summary>
        ISA_RC_BADTGTNAME = 118,
        /// <summary>
        /// bad specification version for restore data base check
        /// </summary>
        ISA_RC_BADRDCCVERS = 119,
        /// <summary>
        /// ictm failed the crc verification algorithm
        /// </summary>
        ISA_RC_BADRDBCRC = 120,
        /// <summary>
        /// bad entry in the datasave file
        /// </summary>
        ISA_RC_BADMODNAME = 121,
        /// <summary>
        /// the file is not a ictm file
        /// </summary>
        ISA_RC_BADRESNAME = 122,
        /// <summary>
        /// corrupted ictm file
        /// </summary>
        ISA_RC_CORRUPTMODULE = 123,
        /// <summary>
        /// target is non segmented
        /// </summary>
        ISA_RC_TGTNONSGMTD = 124,
        /// <summary>
        /// contained in failure return codes for data save
        /// abort
        /// </summary>
        ISA_RC_SPCSAVE = 125,
        /// <summary>
        /// mdf file is not uploaded
        /// </summary>
        ISA_RC_MDFNOTINIT = 126,
        /// <summary>
        /// mdf file not of the required minimum length
        /// </summary>
        ISA_RC_MDFMEMTOOSHORT = 127,
        /// <summary>
        /// mdf file contains no modifications
        /// </summary>
        ISA_RC_MDFNOMODIF = 128,
        /// <summary>
        /// mdf file contains a modification to a bad/missing pou
        /// </summary>
        ISA_RC_MDFBADPOUOBJ = 129,
        /// <summary>
        /// the mdf file does not match the current code
        /// </summary>
        ISA_RC_MDFSAVENOCODE = 130,
        /// <summary>
        /// These three mismatch codes come right after the mdf modification codes and share their
        /// numbering block, with separate codes for combined, output-only and input-only mismatch.
        /// Keep them in this order, since the values are positional.
        /// </summary>
        ISA_RC_IOMISMATCH = 131,
        ISA_RC_OMISMATCH = 132,
        ISA_RC_IMISMATCH = 133,
        /// <summary>
        /// a breakpoint already exists at the specified location
        /// </summary>
        ISA_RC_BKPALREADYSET = 134,
        /// <summary>
        /// too many breakpoints have been specified
        /// </summary>
        ISA_RC_BKPTOOMANYSET = 135,
        /// <summary>
        /// the number of traces left is not sufficient for the
        /// set command to succeed
        /// </summary>
        ISA_RC_BKPTOOMANYTRACLR = 136,
        /// <summary>
        /// invalid upload trace request instance identifier
        /// </summary>
        ISA_RC_UPLDATAINVALIDID = 137,
        /// <summary>
        /// no upload trace data are currently available
        /// </summary>
        ISA_RC_UPLDATANOTAVAIL = 138,
        /// <summary>
        /// mdf files cannot be accepted in the current state
        /// </summary>
        ISA_RC_MDFNOTALLOWED = 139,
        /// <summary>
        /// This code sits between the mdf and hot-start codes. Its value of 140 is fixed like the
        /// others even though it has no description.
        /// </summary>
        ISA_RC_HOTSPCMISSING = 140,
        /// <summary>
        /// hot start condition failed
        /// </summary>
        ISA_RC_HOTFAILED = 141,
        /// <summary>
        /// target planted for used in connection / restrict mode
        /// will result in stop command being ignored
        /// </summary>
        ISA_RC_SYSWNG = 142,
        /// <summary>
        /// in restrict mode, only allow the 'connect' isasystem
        /// command
        /// </summary>
        ISA_RC_RESTRICTED_ACCESS_DENIED = 143,
        /// <summary>
        /// Too many breakpoints defined
        /// </summary>
        ISA_RC_DBG_TOO_MANY_BKP = 144,
        /// <summary>
        /// Invalid POU Number
        /// </summary>
        ISA_RC_DBG_INVALID_POU_NUM = 145,
        /// <summary>
        /// Invalid Step number
        /// </summary>
        ISA_RC_DBG_INVALID_STEP_ID = 146,
        /// <summary>
        /// Debugger state codes, where 148 and 149 narrow the general invalid state (147) to
        /// divide-by-zero and bound errors. A caller that tests only for 147 will miss the more
        /// specific cases.
        /// </summary>
        ISA_RC_DBG_INVALID_STATE = 147,
        ISA_RC_DBG_INVALID_STATE_DIV_0 = 148,
        ISA_RC_DBG_INVALID_STATE_BOUND_ERROR = 149,
        /// <summary>
        /// This is the last debugger code, and 151-159 are unused before the password group starts
        /// at 160.
        /// </summary>
        ISA_RC_DBG_NOT_DEFINED_NOT_ENABLED = 150,
        /// <summary>
        /// If we try to get a file not reserted and if we give a wrong password
        /// </summary>
        ISA_RC_PASSWDINVALID = 160,
        /// <summary>
        /// Get a file failed
        /// </summary>
        ISA_RC_CONFPASSWD = 161
    }
}

using System.Collections.Generic;

namespace JALROTIX.PVcFileTransferLibrary
{
    /// <summary>
    /// Command bytes sent to the controller, numbered in sequence from 0x10 to 0x16, plus the
    /// polling caps for status reads. The fields are static readonly rather than const, so callers
    /// read them at run time and they cannot be used as case labels in a switch statement. Each
    /// command value must stay unique, because the controller tells commands apart by this byte
    /// alone.
    /// </summary>
    public static class IXLConstants
    {
        /// <summary>
        /// Command IXL to INIT VFS
        /// </summary>
        public static readonly byte IXL_NEXUS_CMD_INITVFS = 0x10;

        /// <summary>
        ///  Command IXL to GET APPLOADED
        /// </summary>
        public static readonly byte IXL_NEXUS_CMD_GETAPPLOADED = 0x11;

        /// <summary>
        ///  Command UNLOADAPP 
        /// </summary>
        public static readonly byte IXL_NEXUS_CMD_UNLOADAPP = 0x12;

        /// <summary>
        ///  Command IXL to COPY APPLICATION(PVC) TO PLC
        /// </summary>
        public static readonly byte IXL_NEXUS_CMD_COPYAPP = 0x13;

        /// <summary>
        /// Loop "Get All Application List" 60 times if receive status data is 1(app data is NULL)
        /// </summary>
        public static readonly int MAX_NUMBER_READ_APPSTATUS = 60;

        /// <summary>
        /// Loop "Get VFS Init Status" 60 times if receive status data is 1(app data is NULL)
        /// </summary>
        public static readonly int MAX_NUMBER_INIT_VFSSTATUS = 60;

        /// <summary>
        ///  Command IXL to REFRESH MAX APP LIST
        /// </summary>
        public static readonly byte IXL_NEXUS_CMD_REFRESHAPPLIST = 0x14;

        /// <summary>
        ///  Command IXL to CHECK IF EXIST APP
        /// </summary>
        public static readonly byte IXL_NEXUS_CMD_CHECK_EXISTAPP = 0x15;

        /// <summary>
        ///  Command IXL to CLEAR JOB STATUS
        /// </summary>
        public static readonly byte IXL_NEXUS_CMD_CLEARJOB_STATUS = 0x16;


        /// <summary>
        /// The status of a successful IXL response, and of a successful block in a file transfer.
        /// </summary>
        public static readonly int kStatus_Success = 0;

        public static readonly int IXL_STATUS_SUCCESS = 0;
    }
}

using System;
using System.Linq;
using telvoTor.ECIP.CIP;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// Class used to keep track of file transfer statistics between
    /// application endpoints.
    /// </summary>
    public class FileTxfrStatCls
    {
        /// <summary>
        /// The numbers in the property summaries label each statistic. The class only stores these
        /// values and does no conversion.
        /// </summary>
        private FileTxfrRetCodes statcd;
        private UInt64 bytesTxfrd;
        private UInt64 bytesTxRemain;
        private UInt32 pktsTxfrd;
        private UInt32 pktsTxfrRemain;
        
        private UInt16 checksumDyn;

        /// <summary>
        /// <b><u>10</u> FILE TRANSFER ERROR CODE</b> The error code when the transfer is 
        /// aborted.
        /// </summary>
        /// <see cref="FileTxfrRetCodes"/>
        public FileTxfrRetCodes StatusCode { get { return statcd; } set { statcd = value; } }
        /// <summary>
        /// <b><u>12</u> FILE TRANSFER EXPECTED SIZE</b>  The actual number of bytes transferred which may 
        /// differ from the actual size.
        /// </summary>
        public UInt64 BytesTransferred { get { return bytesTxfrd; } set { bytesTxfrd = value; } }
        /// <summary>
        /// <b><u>13</u> FILE TRANSFER ACTUAL SIZE</b> The remaing number of bytes to transfer
        /// after to what is transferred.
        /// </summary>
        public UInt64 BytesTransferRemain { get { return bytesTxRemain; } set { bytesTxRemain = value; } }
        /// <summary>
        /// <b><u>22</u> <i>FILE TRANSFER ACTUAL PACKETS</i></b> The count of packets that have been 
        /// transferred thus far.
        /// </summary>
        public uint PacketsTransferred { get { return pktsTxfrd; } set { pktsTxfrd = value; } }
        /// <summary>
        /// <b><u>23</u> <i>FILE TRANSFER EXPECTED PACKETS</i></b> The estimate count of packets 
        /// the be transferred when the transfer has completed.
        /// </summary>
        public uint PacketsTransferRemain { get { return pktsTxfrRemain; } set { pktsTxfrRemain = value; } }
        /// <summary>
        /// <b><u>31</u> FILE TRANSFER DYNAMIC CHECKSUM</b> The dynamic or running checksum that is
        /// calculated based on the number of bytes that have been transferred.
        /// </summary>
        public UInt16 DynamicChecksum { get { return checksumDyn; } set { checksumDyn = value; } }

        /// <summary>
        /// Default FileTxfrStatCls constructor.
        /// </summary>
        public FileTxfrStatCls()
        {
            // The status starts as unknown and every counter starts at zero, so a fresh instance
            // reports that no transfer has happened yet.
            statcd = FileTxfrRetCodes.FL_TXFR_RET_UNKNOWN;
            bytesTxfrd = 0;
            bytesTxRemain = 0;
            pktsTxfrd = 0;
            pktsTxfrRemain = 0;
            checksumDyn = 0;
        }

        
    }
}

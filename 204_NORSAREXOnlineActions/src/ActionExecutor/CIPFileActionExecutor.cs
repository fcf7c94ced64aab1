namespace NORSAREX.OnlineActions.ActionExecutor
{
    #region Namespaces

    using NORSAREX.Base;
    using NORSAREX.Device.Interfaces.Comm;
    using NORSAREX.Logger;
    using System;
    using System.Threading;

    #endregion

    /// <summary>
    /// Executes the action for CIP files.
    /// </summary>
    public class CIPFileActionExecutor : ActionExecutorBase
    {
        #region Members


        /// <summary>
        /// The semaphore to allow only one of FileActionExecutor's instances in ExecuteAction.
        /// </summary>
        static private Semaphore syncSemaphore_ = new Semaphore(1, 1);
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the size of the max packet.
        /// </summary>
        /// <value>
        /// The size of the max packet.
        /// </value>
        private byte MaxPacketSize { get; set; }

        /// <summary>
        /// Gets or sets the data buffer.
        /// </summary>
        /// <value>
        /// The data buffer.
        /// </value>
        private byte[] DataBuffer { get; set; }

        /// <summary>
        /// Gets or sets the size of the data.
        /// </summary>
        /// <value>
        /// The size of the data.
        /// </value>
        private uint DataSize { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CIPFileActionExecutor"/> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public CIPFileActionExecutor(IOnlineAction action)
            : base(action)
        {
        }

        #endregion

        #region IActionExecutor Members

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <returns>
        /// Operation result.
        /// </returns>
        public override int ExecuteAction()
        {
            int result = 0;
            // The semaphore is static, so file uploads from all instances in the process run one
            // at a time. It is released in finally even when an exception is thrown.
            syncSemaphore_.WaitOne();
            try
            {
                result = ExecuteActionInternal();
            }
            finally
            {
                syncSemaphore_.Release();
                LcLogger.DebugFormat(this.ToString(), "CIPFileActionExecutor.ExecuteAction finally, result={0}", result);
            }

            return result;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Determines whether the action is abort.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="result">The result.</param>
        /// <returns>
        ///   <c>true</c> if result is not zero and the command is InitiateUpload or InitiateDownload.
        /// </returns>
        protected override bool IsActionAbort(ICIPServiceCommand cmd, int result)
        {
            // A success never aborts. A failure aborts only the initiate steps; failures of other
            // commands let the next command run.
            if (result == 0)
            {
                return false;
            }

            bool isAbort = (byte)ServiceCode.InitiateUpload == cmd.ServiceCode ||
                (byte)ServiceCode.InitiateDownload == cmd.ServiceCode;
            return isAbort;
        }


        /// <summary>
        /// Pre process packet for some specialized data.
        /// </summary>
        /// <param name="cmd">Current service command.</param>
        /// <exception cref="System.ArgumentNullException">
        /// cmd
        /// </exception>
        protected override byte[] PreProcessPacket(ICIPServiceCommand cmd)
        {
            if (cmd == null)
            {
                throw new ArgumentNullException("cmd");
            }

            byte[] retVal;

            ServiceCode serviceCode = (ServiceCode)cmd.ServiceCode;
            switch (serviceCode)
            {
                case ServiceCode.UploadTransfer:
                    // An upload transfer request is the single byte of the current TransferNumber,
                    // which the response must echo back.
                    retVal = new byte[1];
                    retVal[0] = TransferNumber;
                    return retVal;



                case ServiceCode.InitiateDownload:
                case ServiceCode.DownloadTransfer:
                    throw new NotImplementedException("Will be supported for 450L E.");
                default:
                    return base.PreProcessPacket(cmd);
            }
        }


        /// <summary>
        /// Post process packet for some specialized data.
        /// </summary>
        /// <param name="cmd">Current service command.</param>
        /// <param name="buffer">Data for post process.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">cmd</exception>
        protected override byte[] PostprocessPacket(ICIPServiceCommand cmd, byte[] buffer)
        {
            if (cmd == null || buffer == null)
            {
                throw new ArgumentNullException("cmd");
            }

            switch ((ServiceCode)cmd.ServiceCode)
            {
                case ServiceCode.InitiateUpload:
                    return PostprocessPacketForInitialUpload(buffer);
                case ServiceCode.UploadTransfer:
                    return PostprocessPacketForUploadTransfer(buffer);
                case ServiceCode.InitiateDownload:
                case ServiceCode.DownloadTransfer:
                    throw new NotImplementedException("Will be supported for 450L E.");
                default:
                    return base.PostprocessPacket(cmd, buffer);
            }
        }
        #endregion

        #region MyRegionName

        /// <summary>
        /// Post process the response buffer for <see cref="ServiceCode.InitiateUpload"/>.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        private byte[] PostprocessPacketForInitialUpload(byte[] buffer)
        {
            // The initiate response must have exactly the expected length; bytes 0-3 hold the file
            // size and byte 4 the maximum packet size.
            if (CIPStandardConst.PayloadInitUploadLength != buffer.Length)
            {
                throw new LcException(this.ToString(), string.Format("Length of buffer '{0}' is not correct.", buffer.Length));
            }

            MaxPacketSize = buffer[4];
            // The file size is read with BitConverter, which uses the machine's byte order.
            UInt32 file_size = BitConverter.ToUInt32(buffer, 0);

            // Transfer numbers are one byte, so at most 256 packets fit. For example, a packet
            // size of 200 allows at most 200 * 256 = 51200 bytes.
            if (file_size > (uint)MaxPacketSize * (byte.MaxValue + 1))
            {
                throw new LcException(this.ToString(),
                    string.Format("File size {0} cannot be transferred with packet size {1}.", file_size, MaxPacketSize));
            }

            // Allocates the buffer only if none exists yet; an existing buffer keeps its size.
            CreateDataBuffer(null, file_size);

            LcLogger.DebugFormat(ToString(), "ExecuteUpload: Initiate Upload - file size = {0} bytes, max packet size = {1} bytes", file_size, MaxPacketSize);

            // Type 4 makes the initiate step a single-packet command.
            TransferPacketType = 4;

            return buffer;
        }

        /// <summary>
        /// Parse and verify the response header 
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="responseNumber">The response number.</param>
        private void ParseAndVerifyResponseHeader(byte[] buffer, out byte responseNumber)
        {
            if (buffer.Length < CIPStandardConst.PayloadPreambleLength)
            {
                throw new LcException(this.ToString(), string.Format("Length of response is not correct - {0}.", buffer.Length));
            }

            // Header layout: byte 0 is the response number, byte 1 the packet type. The type is
            // stored before the checks so IsLastPacket reflects it.
            responseNumber = buffer[0];
            TransferPacketType = buffer[1];

            // The abort check comes before the number check, so a server abort is reported as an
            // abort and not as a numbering error.
            if (IsPacketAbort)
            {
                throw new LcException(this.ToString(), "Operation is aborted by server.");
            }
            if (responseNumber != TransferNumber)
            {
                throw new LcException(this.ToString(),
                    string.Format("Transfer data with error number - response number is {0}, transfer number is {1}", responseNumber, TransferNumber));
            }
        }


        /// <summary>
        /// Calculates the checksum.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private static ushort Checksum(byte[] data)
        {
            // Null or empty data gives 0.
            if (data == null || data.Length == 0)
            {
                return 0;
            }

            // Two's complement of the 16-bit byte sum. For example, a sum of 0x0123 gives 0xFEDD;
            // a sum of 0 gives 0x10000, which casts to 0.
            UInt32 sum = 0;
            for (int i = 0; i < data.Length; ++i)
            {
                sum += data[i];
            }
            sum &= 0xFFFF;
            sum = 0x10000 - sum;
            return (ushort)sum;
        }

        /// <summary>
        /// Parse and verify the checksum.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="dataSize">Size of the data.</param>
        /// <exception cref="LcException">Verify checksum failed</exception>
        private void ParseAndVerifyChecksum(byte[] buffer, int dataSize)
        {
            // The checksum is the 16 bits that follow the data of the last packet. It is compared
            // with one computed over the whole reassembled buffer.
            ushort checksum = BitConverter.ToUInt16(buffer, (int)(CIPStandardConst.PayloadPreambleLength + dataSize));
            ushort calculatedChecksum = Checksum(DataBuffer);
            if (checksum != calculatedChecksum)
            {
                throw new LcException(ToString(), string.Format("Verify checksum failed, expect: 0x{0:x}, actual: 0x{1:x}.", calculatedChecksum, checksum));
            }
        }

        /// <summary>
        /// Post process the response buffer for <see cref="ServiceCode.UploadTransfer"/>.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns></returns>
        /// <exception cref="LcException">
        /// Length of response is not correct - 
        /// or
        /// Verify checksum failed
        /// or
        /// The received data as expectation
        /// </exception>
        private byte[] PostprocessPacketForUploadTransfer(byte[] buffer)
        {
            byte transferNumber;
            ParseAndVerifyResponseHeader(buffer, out transferNumber);

            byte[] data;
            int dataSize;
            if (IsLastPacket)
            {
                // The last packet carries trailing overhead after the data, so its data length is
                // the full length minus the overhead.
                dataSize = buffer.Length - CIPStandardConst.PayloadOverheadLength;
                if (dataSize < 0)
                {
                    throw new LcException(this.ToString(), string.Format("Length of response is not correct - {0}.", buffer.Length));
                }
                data = new byte[dataSize];
                // The data is stored before the checksum is verified, because the checksum covers
                // the complete buffer including this packet.
                Buffer.BlockCopy(buffer, (int)CIPStandardConst.PayloadPreambleLength, data, 0, dataSize);
                SetDataByTransferNumber(data, transferNumber, dataSize);

                ParseAndVerifyChecksum(buffer, dataSize);

                // The last packet returns the whole file buffer; this is what the callback
                // receives.
                data = DataBuffer;
            }
            else
            {
                // Packets other than the last carry only the preamble before their data.
                dataSize = buffer.Length - CIPStandardConst.PayloadPreambleLength;
                data = new byte[dataSize];
                Buffer.BlockCopy(buffer, (int)CIPStandardConst.PayloadPreambleLength, data, 0, dataSize);
                SetDataByTransferNumber(data, transferNumber, dataSize);
            }

            LcLogger.DebugFormat(ToString(), "ExecuteUpload: Upload Transfer - transfer number = {0}, response number = {1}, data size = {2}",
                TransferNumber, transferNumber, dataSize);

            return data;
        }


        /// <summary>
        /// Gets a value indicating whether the packet is abort.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is packet abort; otherwise, <c>false</c>.
        /// </value>
        private bool IsPacketAbort
        {
            // Packet type 3 means the server aborted the transfer.
            get { return TransferPacketType == 3; }
        }

        #region DataBuffer

        /// <summary>
        /// Creates the output buffer to contain the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="size">The size.</param>
        private void CreateDataBuffer(byte[] data, UInt32 size)
        {
            if (DataBuffer == null)
            {
                DataBuffer = new byte[size];
                DataSize = size;
                if (data != null)
                {
                    Buffer.BlockCopy(data, 0, DataBuffer, 0, (int)size);
                }
            }
        }


        /// <summary>
        /// Sets the data buffer by transfer number.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="transferNumber">The transfer number.</param>
        private void SetDataByTransferNumber(byte[] data, byte transferNumber, int size)
        {
            // With no buffer allocated, received data is silently ignored.
            if (this.DataBuffer == null || data == null)
            {
                return;
            }

            // Each packet is placed at transfer number times the packet size. For example, packet
            // 3 with size 200 lands at offset 600, so every earlier packet must have been full
            // size.
            int offset = MaxPacketSize * transferNumber;
            if (size < 0 || size > data.Length || offset + size > DataBuffer.Length)
            {
                throw new LcException(this.ToString(),
                    string.Format("Data of transfer number {0} with size {1} exceeds the file size {2}.", transferNumber, size, DataBuffer.Length));
            }

            Buffer.BlockCopy(data, 0, DataBuffer, offset, size);
        }

        #endregion
        #endregion
    }
}

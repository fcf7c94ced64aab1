/*
 * Carries CIP file uploads and downloads as numbered packet transfers on top of the base command
 * loop. For an upload, the InitiateUpload reply gives the file size and packet size and an empty
 * buffer is allocated. Each UploadTransfer reply is then checked and copied into that buffer until
 * the last packet, whose checksum covers the whole buffer. For a download, InitiateDownload loads
 * the file's packet data and patches its size, then DownloadTransfer repeats with one slice per
 * packet, the final slice carrying the checksum. A static semaphore lets only one file action run
 * at a time, and malformed replies raise ArgumentException out of ExecuteAction.
 */
using System;
using System.Text;

using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.PipeBase;

using OnlineActionExecutor = TORLELIX.CIPProtocols.OnlineAction.IOnlineAction;
using System.Diagnostics;
using System.Threading;
using System.Reflection;

namespace TORLELIX.CIPProtocols
{
    public class CIPFileConnectionWrapper : CIPConnectionWrapper
    {
        #region private fields & properties

        private static GSRLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // suppress debugger
        private static GSRLogger Logger
        {
            get
            {
                if(logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Shared by every instance and created with one slot, so concurrent ExecuteAction calls on
        /// file wrappers in the process run one after another.
        /// </summary>
        private static System.Threading.Semaphore sync_ = new System.Threading.Semaphore(1, 1);

        #endregion

        #region public methods

        public CIPFileConnectionWrapper(OnlineActionExecutor action) : base(action)
        {
        }

        public override int ExecuteAction()
        {
            int result = 0;

            sync_.WaitOne();
            // The finally releases the slot even when a reply check throws, so one failed transfer
            // does not block later ones.
            try
            {
                result = base.ExecuteAction();
            }
            finally
            {
                sync_.Release();
            }

            return result;
        }

        #endregion

        #region protected methods

        protected override byte[] PreprocessPacket(ICIPServiceCommand cmd)
        {
            // An upload request carries only the current transfer number; ExecuteAction advances
            // it after each non-last reply.
            if ((byte)OnlineAction.CIPServiceType.UploadTransfer == cmd.ServiceCode())
            {
                byte[] data = new byte[] { TransferNumber };
                return data;
            }
            else if ((byte)OnlineAction.CIPServiceType.DownloadTransfer == cmd.ServiceCode())
            {
                // Sets TransferPacketType for this slice before sending, so the IsLastPacket check
                // that ExecuteAction makes after the reply uses the type chosen here.
                ProcessPacketType();

                byte[] dataToSend = null;
                int len;
                if (IsLastPacket())
                {
                    // len = file size - start pos
                    len = DataBuffer.Length - MaxPacketSize * TransferNumber;
                    // The last packet is the number, the packet type, the remaining bytes, then a
                    // 2-byte checksum of the whole buffer. Example: 300 bytes with 128-byte
                    // packets leave 300 - 256 = 44 bytes on transfer 2, so the packet is 48 bytes.
                    dataToSend = new byte[len + 4];

                    // download number
                    dataToSend[0] = TransferNumber;
                    // transfer type
                    dataToSend[1] = this.TransferPacketType;
                    // last data
                    Buffer.BlockCopy(GetDataByTransferNumber(TransferNumber, len), 0, dataToSend, 2, len);
                    // check sum
                    ushort crc = Checksum(DataBuffer, 0, DataBuffer.Length);
                    // BitConverter writes the checksum in the machine's byte order.
                    Buffer.BlockCopy(BitConverter.GetBytes(crc), 0, dataToSend, len + 2, 2);
                }
                else
                {
                    // A slice that is not the last is always a full MaxPacketSize bytes after the
                    // 2-byte header.
                    len = MaxPacketSize;
                    dataToSend = new byte[len + 2];

                    // download number
                    dataToSend[0] = TransferNumber;
                    // transfer type
                    dataToSend[1] = this.TransferPacketType;
                    // data
                    Buffer.BlockCopy(GetDataByTransferNumber(TransferNumber, len), 0, dataToSend, 2, len);
                }

                Logger.DebugFormat("ExecuteDownload: Download Transfer - transfer number = {0}, "
                    + "file offset = {1} bytes, remain bytes = {2}, bytes to send = {3}",
                    TransferNumber, (MaxPacketSize * TransferNumber), 
                    (DataBuffer.Length - MaxPacketSize * TransferNumber), len);

                return dataToSend;
            }
            // initial download, update file size while header size is invalid
            else if ((byte)OnlineAction.CIPServiceType.InitiateDownload == cmd.ServiceCode())
            {
                // The file bytes are read once per wrapper, from the config object when it is an
                // ICIPFile; otherwise DataBuffer stays null and DataSize stays 0.
                if (null == DataBuffer)
                {
                    GetFileData(cmd);
                }

                byte[] dataToPostprocess = cmd.DataToSend();
                if (null == dataToPostprocess)
                {
                    return dataToPostprocess;
                }

                // The first four bytes hold the file size; when they differ from the actual packet
                // length they are overwritten in the array that DataToSend returned, so the
                // announced size matches what DownloadTransfer sends.
                UInt32 fileSize = BitConverter.ToUInt32(dataToPostprocess, 0);
                if (fileSize != DataSize)
                {
                    // update file size in packet
                    Buffer.BlockCopy(BitConverter.GetBytes(DataSize), 0, dataToPostprocess, 0, 4);
                }

                return dataToPostprocess;
            }
            else
            {
                return base.PreprocessPacket(cmd);
            }
        }

        protected override byte[] PostprocessPacket(ICIPServiceCommand cmd, byte[] buf)
        {
            if ((byte)OnlineAction.CIPServiceType.InitiateUpload == cmd.ServiceCode())
            {
                // The InitiateUpload reply must be exactly 5 bytes: a 4-byte file size followed by
                // the maximum packet size.
                if (5 != buf.Length)
                {
                    throw new System.ArgumentException("Length of buf is not correct.");
                }

                // response data to destination buf
                SetMaxPacketSize(buf[4]);

                UInt32 size = BitConverter.ToUInt32(buf, 0);
                // Sizes above int.MaxValue are rejected because the buffer is allocated and copied
                // with int lengths.
                if (size > int.MaxValue)
                {
                    throw new System.ArgumentException("File size of response is not correct.");
                }
                CreateDataBuffer(null, size);

                Logger.DebugFormat("ExecuteUpload: Initiate Upload - file size = {0} bytes, max packet size = {1} bytes",
                    size, buf[4]);

                /* initialize data, always single transfer for current version (Jun 12th, 2014) */
                TransferPacketType = (byte)OnlineAction.TransferPacketType.Only;

                return buf;
            }
            else if ((byte)OnlineAction.CIPServiceType.InitiateDownload == cmd.ServiceCode())
            {
                // The InitiateDownload reply must be 7 bytes: file size (4), format (2) and
                // maximum packet size (1).
                if (7 != buf.Length)
                {
                    throw new System.ArgumentException("Length of data is not correct.");
                }                
                UInt32 size = BitConverter.ToUInt32(buf, 0);
                UInt16 format = BitConverter.ToUInt16(buf, 4);

                // response data to destination buf
                SetMaxPacketSize(buf[6]);

                Logger.DebugFormat("ExecuteDownload: Initiate Download - max packet size = {0}", buf[6]);

                /* initialize data, always single transfer for current version (Jun 12th, 2014) */
                TransferPacketType = (byte)OnlineAction.TransferPacketType.Only;

                return buf;
            }
            else if ((byte)OnlineAction.CIPServiceType.UploadTransfer == cmd.ServiceCode())
            {
                // Needs at least the echoed transfer number and the packet-type byte.
                if (2 > buf.Length)
                {
                    throw new System.ArgumentException("Length of response is not correct.");
                }

                byte number = buf[0];
                // The type is stored before the checks, so IsLastPacket in ExecuteAction follows
                // the type the device reports.
                TransferPacketType = buf[1];
                // An Abort packet type, or a number other than the one requested, ends the upload
                // with an exception.
                if (this.IsPacketAbort())
                {
                    throw new System.ArgumentException("Operation is aborted by server.");
                }

                if (number != TransferNumber)
                {
                    throw new System.ArgumentException("Transfer data with error number.");
                }

                byte[] data = null;
                int size;
                if (IsLastPacket())
                {
                    // without Number & Status & Checksum
                    if (4 > buf.Length)
                    {
                        throw new System.ArgumentException("Length of response is not correct.");
                    }
                    // The last reply has 4 bytes besides the data: number, type and a trailing
                    // 2-byte checksum. Example: a 30-byte reply holds 26 data bytes, with the
                    // checksum at offset 28.
                    size = buf.Length - 4;
                    // The range is checked before copying, so a chunk reaching past the announced
                    // size throws here and not inside Buffer.BlockCopy.
                    CheckTransferRange(number, size);
                    data = new byte[size];
                    Buffer.BlockCopy(buf, 2, data, 0, size);

                    SetDataByTransferNumber(data, number, size);

                    // verify checksum
                    UInt16 checksum    = BitConverter.ToUInt16(buf, 2 + size);
                    // The checksum covers the whole reassembled buffer, so it can only be checked
                    // after the final chunk is stored.
                    UInt16 csCalculate = Checksum(DataBuffer, 0, DataBuffer.Length);
                    if (checksum != csCalculate)
                    {
                        throw new System.ArgumentException(string.Format("Verify checksum failed, expect: 0x{0:x}, actual: 0x{1:x}.",
                            csCalculate, checksum));
                    }
                    // Returns the full buffer instead of the last chunk, so the command callback
                    // receives the complete file.
                    data = DataBuffer;
                }
                else
                {
                    // without Number & Status
                    size = buf.Length - 2;
                    CheckTransferRange(number, size);
                    data = new byte[size];
                    Buffer.BlockCopy(buf, 2, data, 0, size);

                    SetDataByTransferNumber(data, number, size);
                }

                Logger.DebugFormat("ExecuteUpload: Upload Transfer - transfer number = {0}, response number = {1}, data size = {2}",
                        TransferNumber, number, size);

                return data;
            }
            else if ((byte)OnlineAction.CIPServiceType.DownloadTransfer == cmd.ServiceCode())
            {
                // A download reply is a single byte echoing the transfer number just sent.
                if (1 != buf.Length)
                {
                    throw new System.ArgumentException("Length of data is not correct.");
                }

                byte number = buf[0];
                if (number != TransferNumber)
                {
                    throw new System.ArgumentException("The transfer number of response is wrong.");
                }

                return buf;
            }
            else
            {
                return base.PostprocessPacket(cmd, buf);
            }
        }

        /// <summary>
        /// A failed initiate command stops the action; a failed transfer command does not stop
        /// later commands.
        /// </summary>
        protected override bool IsActionAbort(ICIPServiceCommand cmd, int result)
        {
            // not abort on the case of 'no error'
            if(result == 0)
            {
                return false;
            }

            // only abort initial phase
            bool abort = ((byte)OnlineAction.CIPServiceType.InitiateUpload == cmd.ServiceCode()
                || (byte)OnlineAction.CIPServiceType.InitiateDownload == cmd.ServiceCode());
            return abort;
        }

        /// <summary>
        /// Throws when offset plus size passes the end of the buffer, with the offset computed as a
        /// long. Example: packet size 100, number 3 and 50 bytes reach 350, past a 320-byte buffer.
        /// Nothing is checked while no buffer exists.
        /// </summary>
        private void CheckTransferRange(byte number, int size)
        {
            long offset = (long)MaxPacketSize * number;
            if (null != DataBuffer && offset + size > DataBuffer.Length)
            {
                throw new System.ArgumentException("Transfer data exceeds file size.");
            }
        }

        /// <summary>
        /// Leaves DataBuffer untouched when the config object is not an ICIPFile.
        /// </summary>
        private void GetFileData(ICIPServiceCommand cmd)
        {
            ICIPFile file = Action.ConfigObj as ICIPFile;
            if (null != file)
            {
                DataBuffer = file.ToPacket();
                DataSize   = (UInt32)DataBuffer.Length;
            }
        }

        #endregion
    }
}

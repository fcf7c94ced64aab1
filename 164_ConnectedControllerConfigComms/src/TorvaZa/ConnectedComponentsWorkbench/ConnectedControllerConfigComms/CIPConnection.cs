namespace TorvaZa.ConnectedComponentsWorkbench.ConnectedControllerConfigComms
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Reflection;
    using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
    using System.Linq;
    using SELDALOR.Logger;
    using PipeBase = SELDALOR.PipeBase;
    using PipeClient = SELDALOR.PipeClient;
    //***************************************************************************
    #endregion   // Using directives

    /// ------------------------------------------------------------------------
    /// <summary>
    /// This class is a wrapper around CIP object communication to the
    /// controller. 
    /// </summary>
    /// ------------------------------------------------------------------------
    public class CIPConnectionWrapper
    {
        #region Private Fields & Properties

        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static Semaphore sync_ = new Semaphore(1, 1);

        #endregion

        #region Factory Method

        //----------------------------------------------------------------------
        /// <summary>
        /// The factory method to create CIPConnectionWrapper instance
        /// </summary>
        /// <param name="obj">The ICIPObject interface.</param>
        /// <returns>Returns CIPConnectionWrapper instance.</returns>
        public static CIPConnectionWrapper CreateConnectionWrapper(ICIPObject obj)
        {
            // File objects get the subclass that splits data into packets; every other object
            // sends each command as a single request.
            if (obj.IsCIPFile())
            {
                return new CIPFileConnectionWrapper(obj);
            }
            else
            {
                return new CIPConnectionWrapper(obj);
            }
        }
        //**********************************************************************

        #endregion // Factory Method

        #region Constructors

        //----------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataObj">The ICIPObject interface.</param>
        protected CIPConnectionWrapper(ICIPObject dataObj)
        {
            this.DataObj = dataObj;
            this.DataBuffer = null;
            this.DataSize = 0;
            this.TransferNumber = 0;
            this.MaxPacketSize = 0;
            // FIRST_AND_LAST at the start means a command that is not a file transfer is sent
            // exactly once.
            TransferPacketType = (byte)CIPServices.TransferPacketType.FIRST_AND_LAST;
        }
        //**********************************************************************

        #endregion // Constructors



        #region Protected Fields & Properties
        protected ICIPObject DataObj{ get; set; }

        protected byte[] DataBuffer { get; set; }

        protected UInt32 DataSize { get; set; }

        protected byte TransferNumber { get; set; }

        protected byte MaxPacketSize { get; set; }

        protected byte TransferPacketType { get; set; }

        #endregion

        #region Public Methods

        public int SendCIPServiceCode(string serviceName, byte serviceCode, UInt16 classCode, UInt16 instance, UInt16 attribute, byte[] dataToSend, out byte[] response)
        {
            PipeBase.PipeTransaction transaction = new PipeBase.CIPMessageTransaction((uint) classCode, (uint) instance, (uint) attribute, serviceCode, dataToSend);
            var client = new PipeClient.Client();
            var pipeSent = client.SendMessage(ref transaction);
            // The response data is read even when the send failed, so the caller always gets
            // whatever the transaction holds.
            response = (transaction as PipeBase.CIPMessageTransaction).Data.ToArray();

            if (!pipeSent)
            {
                logger_.ErrorFormat("Error sending CIPMessage GeneralStatus: 0x{0:X2}, HResult: 0x{1:X8}", transaction.GeneralStatus, transaction.GetHResult());
            }

            int retval = (int) transaction.GeneralStatus;
            // if the status is an error but the error object holds a timeout error, change returned error to success
            if ((transaction.GeneralStatus != 0) && (transaction.ErrorObject != null) && (transaction.ErrorObject.ErrorCode == PipeBase.BACErrors.BacTimeoutSslc))
            {
                retval = 0;
            }

            return retval;
        }

        public int SendCIPServiceCode2(string serviceName, byte serviceCode, UInt16 classCode, UInt16 instance, UInt16 attribute, byte[] dataToSend,
                                        out byte[] response)
        {
            int result = 0;
            response = null;

            PipeBase.PipeTransaction transaction = new PipeBase.CIPMessageTransaction((uint) classCode, (uint) instance, (uint) attribute, serviceCode, dataToSend);
            var client = new PipeClient.Client();
            client.SendMessage(ref transaction);

            result = (int)transaction.GeneralStatus;

            // An error object's code overrides the general status. Unlike SendCIPServiceCode, a
            // timeout is not turned into success here.
            if (transaction.ErrorObject != null)
            { result = (int)transaction.ErrorObject.ErrorCode; }
            if( (transaction as PipeBase.CIPMessageTransaction).Data != null)
              response = (transaction as PipeBase.CIPMessageTransaction).Data.ToArray();
            return result;
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to calaulate the checksum value of the specified
        /// data array.
        /// </summary>
        /// <param name="data">The data array with a specified start index 
        /// and length.</param>
        /// <param name="start">The start index.</param>
        /// <param name="len">The length.</param>
        /// <returns>The checksum value.</returns>
        public static UInt16 Checksum(byte[] data, int start, int len)
        {
            UInt32 sum = 0;
            for (int i = 0; i < len; i++)
            {
                sum += data[i + start];
            }

            // Only the low 16 bits of the sum are kept. The UInt32 accumulator does not overflow
            // for any byte array .NET can allocate at this size.
            sum &= 0xFFFF;
            // The result is the two's complement of the 16-bit sum, so adding it to the sum gives
            // 0 modulo 0x10000. Example: a byte sum of 0x0123 gives 0xFEDD. A sum of zero yields
            // 0x10000, which the cast to UInt16 truncates to 0.
            sum = 0x10000 - sum;

            return (UInt16)sum;
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to execute the action on the specified object with
        /// actionTable guid.
        /// </summary>
        /// <param name="action">The action with a guid value.</param>
        /// <param name="o">The specified object.</param>
        /// <returns>The result value of the action. 0 is success.</returns>
        public static int ExecuteAction(Guid action, ICIPObject o)
        {
            return CIPConnectionWrapper.CreateConnectionWrapper(o).ExecuteAction(action);
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to execute action table on specified guid.
        /// </summary>
        /// <param name="action"> The action with a guid value.</param>
        /// <returns>The result value of the action execution.</returns>
        public virtual int ExecuteAction(Guid action)
        {

            int result = 0;
            
            bool success = false;
            try
            {
                // A single static semaphore serializes actions across every wrapper instance,
                // because the transfer state in use belongs to one controller exchange at a time.
                sync_.WaitOne();

                List<Tuple<ICIPServiceCommand, byte[]>> list = new List<Tuple<ICIPServiceCommand, byte[]>>();

                // Acquire the action table that matches the Guid
                IEnumerable<ICIPServiceCommand> commands = this.DataObj.ActionToServiceConversion(action);

                foreach (var cmd in commands)
                {
                    bool isMultiPacket = true;

                    // One command is sent again and again until IsLastPacket reports the final
                    // packet. TransferNumber goes up after each non-final packet and is never
                    // reset between commands.
                    while (isMultiPacket)
                    {
                        byte[] data = PreprocessPacket(cmd);

                        logger_.DebugFormat("Sending: {0}", cmd.ServiceName());

                        // Send the service request
                        byte[] response;
                        result = SendCIPServiceCode(cmd.ServiceName(), cmd.ServiceCode(), cmd.ClassCode(), cmd.Instance(), cmd.Attribute(), data, out response);

                        logger_.DebugFormat("Sent: {0}, result: 0x{1:x4}", cmd.ServiceName(), result);

                        if (result == 0)
                        {
                            response = PostprocessPacket(cmd, response);
                 
                            logger_.DebugFormat("After PostprocessPacket: {0} xfer={1:d}", cmd.ServiceName(), this.TransferNumber);

                            if (IsLastPacket())
                            {
                                isMultiPacket = false;

                                // Put the response into callback list, we will execute it when everything's OK.
                                logger_.DebugFormat("Calling cmd.ResponseCallback: {0}", cmd.ServiceName());
                                // Responses are held back so that callbacks run only after every
                                // command has finished and the semaphore has been released. A
                                // callback can therefore start a new action without deadlocking.
                                list.Add(new Tuple<ICIPServiceCommand, byte[]>(cmd, response));
                            }
                            else
                            {
                                this.TransferNumber++;
                            }
                        }
                        else
                        {
                            // Get error info
                            this.ProcessErrorCode(result);
                            // After a failed send the loop ends and moves to the next command.
                            // Only IsActionAbort stops the whole action. The result of the last
                            // command is what gets returned.
                            isMultiPacket = false;
                        }
                    }

                    // Is it abort file operation?
                    if (IsActionAbort(cmd, result))
                    {
                        logger_.DebugFormat("Abort: {0}, result: 0x{1:x4}", cmd.ServiceName(), result);
                        break;
                    }

                }

                // The semaphore is released before the callbacks run. Setting success right after
                // stops the finally block from releasing it a second time, while an exception
                // thrown earlier still gets it released.
                sync_.Release();

                success = true;
                // call callbacks
                foreach (var item in list)
                {
                    // Commands without a callback are skipped. A callback that throws stops the
                    // ones after it and propagates to the caller.
                    ResponseCallback cb = item.Item1.ResponseCallback();
                    if (cb != null)
                    {
                        cb(item.Item1, item.Item2);
                    }
                }
            }
            finally
            {
                if (!success)
                    sync_.Release();
            }

            return result;
        }
        //**********************************************************************

        #endregion // Public Methods

        #region Protected Methods
        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to preprocess packet of data in a proper format
        /// for the transfer request.
        /// </summary>
        /// <param name="cmd">The ICIPServiceCommand Interface.</param>
        /// <returns>A byte[] of preprocessed data.</returns>
        protected virtual byte[] PreprocessPacket(ICIPServiceCommand cmd)
        {
            return cmd.DataToSend();
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to postprocess packet of data after the response.
        /// </summary>
        /// <param name="cmd">The ICIPServiceCommand Interface.</param>
        /// <param name="buf">The byte[] of data to run postprocessing on.</param>
        /// <returns>A byte[] of postprocessed data.</returns>
        protected virtual byte[] PostprocessPacket(ICIPServiceCommand cmd, byte[] buf)
        {
            return buf;
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to handle the error code coming from different actions.
        /// </summary>
        /// <param name="result">The error code of the action.</param>
        protected virtual void ProcessErrorCode(int result)
        {
            //The action timed out during execution
            if (result == 0x12) // Operation did not complete in time
            {
                logger_.ErrorFormat("I/O operation did not complete in time");
            }
            else if (result == 0x91) // Connection Lost
            {
                logger_.ErrorFormat("Connection lost.");
            }
            //The action is unknown error
            else
            {
                logger_.ErrorFormat("Unknown error code during CIP transfer.");
            }
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This methot is to determine whether is a packet abort.
        /// </summary>
        /// <param name="cmd">The ICIPServiceCommand Interface.</param>
        /// <param name="result">The error code of the action.</param>
        /// <returns>True if aborted.</returns>
        protected virtual bool IsActionAbort(ICIPServiceCommand cmd, int result)
        {
            return false;
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to set the max packet size for the transfer.
        /// This value is forced by controller and cannot be changed
        /// by the application.
        /// </summary>
        /// <param name="packetSize">The transfer packet size.</param>
        protected void SetMaxPacketSize(byte packetSize)
        {
            this.MaxPacketSize = packetSize;
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to identify whether this packet or data is the last transfer packet.
        /// </summary>
        /// <returns>True if last packet, otherwise returns false.</returns>
        protected virtual bool IsLastPacket()
        {
            // Check if packet type is either last transfer packet or both first and last transfer packet.
            return TransferPacketType == (byte)CIPServices.TransferPacketType.FIRST_AND_LAST ||
                    TransferPacketType == (byte)CIPServices.TransferPacketType.LAST;
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to identify whether this packet or data is an abort
        /// transfer packet.
        /// </summary>
        /// <returns>True in case of abort, otherwise returns false.</returns>
        protected bool IsPacketAbort()
        {
            return TransferPacketType == (byte)CIPServices.TransferPacketType.ABORT;
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to get the type of packet and set a proper value in the
        /// TransferPacketType field.
        /// </summary>
        protected void ProcessPacketType()
        {
            // Get the number of packets that this transfer data would split into.
            byte packetNum = this.GetPacketCount();
            if (packetNum == 1)
            {
                // Only one transfer packet.
                this.TransferPacketType = (byte)CIPServices.TransferPacketType.FIRST_AND_LAST;
            }
            else
            {
                // With more than one packet, number 0 is FIRST, the final number is LAST and every
                // other number is MIDDLE. If the count is 0, no packet is ever marked LAST.
                if (this.TransferNumber == 0 && packetNum > 1)
                {
                    this.TransferPacketType = (byte)CIPServices.TransferPacketType.FIRST;

                }
                else if (this.TransferNumber != 0 && this.TransferNumber == packetNum - 1)
                {
                    this.TransferPacketType = (byte)CIPServices.TransferPacketType.LAST;
                }
                else
                {
                    this.TransferPacketType = (byte)CIPServices.TransferPacketType.MIDDLE;
                }
            }
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to get how packets does the current data would split
        /// into.
        /// </summary>
        /// <returns>The packets number.</returns>
        protected byte GetPacketCount()
        {
            // Before InitiateDownload or InitiateUpload sets a packet size, the count is 0, and
            // the zero divisor is never used.
            if (this.MaxPacketSize == 0)
                return 0;

            // CIP file will send or receive more than a packet once
            byte packetNum = (byte)(this.DataSize / this.MaxPacketSize);

            if (this.DataSize % this.MaxPacketSize > 0)
            {
                packetNum++;
            }

            return packetNum;
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to set packet content on specified transfer number
        /// </summary>
        /// <param name="data">The packet content.</param>
        /// <param name="transferNumber">The transfer number of packet.</param>
        /// <param name="size">The size of packet.</param>
        protected void SetDataByTransferNumber(byte[] data, byte transferNumber, int size)
        {
            if (this.DataBuffer == null || data == null)
                return;

            // Calculate the offset of the file with the specified seq number.
            int offset = this.MaxPacketSize * transferNumber;
            // Offsets are taken as MaxPacketSize times the transfer number, so every packet before
            // the last must be exactly MaxPacketSize long.
            if (size < 0 || size > data.Length || offset + size > this.DataBuffer.Length)
            {
                throw new ArgumentException("Transfer data does not fit the file size.");
            }
            Buffer.BlockCopy(data, 0, this.DataBuffer, offset, size);
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to get packet content on specified transfer number.
        /// </summary>
        /// <param name="transferNumber">The transfer number of packet.</param>
        /// <param name="size">The size of packet.</param>
        /// <returns>The byte[] of packet content.</returns>
        protected byte[] GetDataByTransferNumber(byte transferNumber, int size)
        {
            if (this.DataBuffer == null)
                return null;

            byte[] payload = null;

            // Calculate the offset of the data with the specified seq number.
            int offset = this.MaxPacketSize * transferNumber;
            if (size < 0 || offset + size > this.DataBuffer.Length)
            {
                throw new ArgumentException("Transfer data does not fit the file size.");
            }
            payload = new byte[size];
            Buffer.BlockCopy(this.DataBuffer, offset, payload, 0, size);

            return payload;
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to allocate data buffer.
        /// </summary>
        /// <param name="data">The data to copy into the buffer, or null.</param>
        /// <param name="size">The data size to allocate.</param>
        protected void CreateDataBuffer(byte[] data, UInt32 size)
        {
            // An existing buffer is kept as is, and DataSize is not updated in that case.
            if (this.DataBuffer != null)
                return;

            this.DataBuffer = new byte[size];
            this.DataSize = size;
            if (data != null)
                Buffer.BlockCopy(data, 0, this.DataBuffer, 0, (int)size);
        }
        //**********************************************************************

        #endregion // Protected Methods
    }

    /// ------------------------------------------------------------------------
    /// <summary>
    /// This class derived from the CIPConnectionWrapper Class and a wrapper on
    /// communication with file type of CIP object on the controller.
    /// </summary>
    /// ------------------------------------------------------------------------
    public class CIPFileConnectionWrapper : CIPConnectionWrapper
    {
        #region Private Fields & Properties

        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        #endregion // Private Fields & Properties

        #region Constructors

        //----------------------------------------------------------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataObj">The ICIPObject interface.</param>
        public CIPFileConnectionWrapper(ICIPObject dataObj) : base(dataObj) { }
        //**********************************************************************

        #endregion // Constructors

        #region Protected Methods
     
        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to preprocess packet of data into the proper format
        /// for the transfer request.
        /// </summary>
        /// <param name="cmd">The ICIPServiceCommand Interface.</param>
        /// <returns>A byte[] of preprocessed data. 
        /// </returns>
        protected override byte[] PreprocessPacket(ICIPServiceCommand cmd)
        {
            // Upload Transfer request
            if ((byte)CIPServices.File.UploadTransfer == cmd.ServiceCode())
            {
                // An upload request carries only the number of the packet being asked for.
                byte[] payload = new byte[] { TransferNumber };
                return payload;
            }
            // Transfer Download 
            else if ((byte)CIPServices.File.DownloadTransfer == cmd.ServiceCode())
            {
                // Process packet type depending on the data size and transfer number, and then
                // store it in TransferPacketType field.
                this.ProcessPacketType();
                int size = 0;
                byte[] payload = null;
                if (IsLastPacket())
                {
                    // Calculate the remaining size to transfer. This would be a last transfer packet.
                    size = DataBuffer.Length - MaxPacketSize * TransferNumber;

                    // Prepare the transfer packet of the last transfer number.
                    // The last transfer packet is composed of TransferNumber field,
                    // TransferPacketType field, SequenceData field, and CheckSum field.
                    payload = new byte[size + 4];
                    payload[0] = TransferNumber;
                    payload[1] = TransferPacketType;
                    Buffer.BlockCopy(GetDataByTransferNumber(TransferNumber, size), 0, payload, 2, size);
                    // The checksum covers the whole file, not just this packet; it is appended
                    // after the last packet's data in the byte order of BitConverter.
                    Buffer.BlockCopy(BitConverter.GetBytes(CIPConnectionWrapper.Checksum(DataBuffer, 0, DataBuffer.Length)),
                                              0, payload, size + 2, 2);

                }
                else
                {
                    // This is not the last transfer packet, depends on the number of packets this data
                    // would be split into.
                    size = MaxPacketSize;
                    // Prepare the transfer packet with transfer number and file data.
                    payload = new byte[size + 2];
                    payload[0] = TransferNumber;
                    payload[1] = TransferPacketType;
                    Buffer.BlockCopy(GetDataByTransferNumber(TransferNumber, size), 0, payload, 2, size);
                }

                logger_.DebugFormat("ExecuteDownload: Download Transfer - transfer number = {0}, file offset = {1} bytes, remain bytes = {2}, bytes to send = {3}", TransferNumber, MaxPacketSize*TransferNumber, DataBuffer.Length - MaxPacketSize * TransferNumber,
                    size);
                return payload;
            }
            // Initiate Download request
            else if ((byte)CIPServices.File.InitiateDownload == cmd.ServiceCode())
            {
                // Check if file data is loaded in cache.
                if (this.DataBuffer == null)
                {
                    // The file content is fetched only once, and later packets reuse the cached
                    // buffer.
                    GetFileData(cmd);
                }

                byte[] reqData = cmd.DataToSend();
                if (reqData != null)
                {
                    // Update file size field.
                    if (BitConverter.ToUInt32(reqData, 0) != DataSize)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(DataSize), 0, reqData, 0, 4);
                    }
                }
                return reqData;
            }
            else // other services
            {
                return base.PreprocessPacket(cmd);
            }
        }
        //**********************************************************************

        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to postprocess packet after the responce.
        /// </summary>
        /// <param name="cmd">The ICIPServiceCommand Interface.</param>
        /// <param name="buf">The byte[] of data to run postprocessing on.</param>
        /// <returns>A byte[] of postprocessed data.</returns>
        protected override byte[] PostprocessPacket(ICIPServiceCommand cmd, byte[] buf)
        {
            // Transfer request in the Download state.
            if ((byte)CIPServices.File.InitiateDownload == cmd.ServiceCode())
            {
                // The initiate-download reply must be exactly 7 bytes, and its last byte is the
                // packet size the controller enforces.
                if (buf.Length != 7)
                {
                    throw new ArgumentException("Length of data is not correct.");
                }
                SetMaxPacketSize(buf[6]);
                logger_.DebugFormat("ExecuteDownload: Initiate Download - max packet size = {0}", buf[6]);
                // The reset to FIRST_AND_LAST means no stale packet type from an earlier command
                // carries into the transfer loop. Download transfers recompute the type for each
                // packet.
                this.TransferPacketType = (byte)CIPServices.TransferPacketType.FIRST_AND_LAST;
                return buf;
            }
            // Transfer request in the Upload state.
            else if ((byte)CIPServices.File.InitiateUpload == cmd.ServiceCode())
            {
                if (buf.Length != 5)
                {
                    throw new ArgumentException("Length of buf is not correct.");
                }
                this.SetMaxPacketSize(buf[4]);
                UInt32 uploadFileSize = BitConverter.ToUInt32(buf, 0);
                // The file is transferred in packets numbered by a single byte.
                if (uploadFileSize > (UInt32)this.MaxPacketSize * (byte.MaxValue + 1))
                {
                    throw new ArgumentException("File size is not correct.");
                }
                // CreateDataBuffer does nothing if a buffer already exists, so the size check
                // above guards only a fresh buffer.
                this.CreateDataBuffer(null, uploadFileSize);

                logger_.DebugFormat("ExecuteUpload: Initiate Upload - file size = {0} bytes, max packet size = {1} bytes", uploadFileSize, buf[4]);
                this.TransferPacketType = (byte)CIPServices.TransferPacketType.FIRST_AND_LAST;
                // Upload packets are numbered by one byte, so at most 256 of them exist; a larger
                // file could not be addressed and is rejected before the buffer is allocated.
                // Example: a max packet size of 200 allows at most 51200 bytes.
                return buf;
            }
            // Upload Transfer request
            else if ((byte)CIPServices.File.UploadTransfer == cmd.ServiceCode())
            {
                if (buf.Length < 2)
                {
                    throw new ArgumentException("Length of response is not correct.");
                }
                byte transferNumber = buf[0];
                this.TransferPacketType = buf[1];
                
                // An abort packet type ends the action with an exception, so the semaphore is
                // released in finally and no callbacks run.
                if (this.IsPacketAbort())
                {
                    throw new ArgumentException("Operation is aborted by server.");
                }
                // Packets have to arrive in sequence; the local counter is the expected number.
                if (transferNumber != this.TransferNumber)
                {
                    throw new ArgumentException("Transfer data with error number.");
                }
                
                byte[] data = null;
                int size;
                // The last packet also carries the checksum of the whole file.
                if (IsLastPacket())
                {
                    if (buf.Length < 2 + 2)
                    {
                        throw new ArgumentException("Length of response is not correct.");
                    }
                    size = buf.Length - (2+2);
                    data = new byte[size];
                    Buffer.BlockCopy(buf, 2, data, 0, size);
                    SetDataByTransferNumber(data, transferNumber, size);
                    
                    // The controller's checksum is checked against a checksum of the whole
                    // reassembled buffer, so every earlier packet must already be stored.
                    UInt16 uist_CheckSum = BitConverter.ToUInt16(buf, 2+size);
                    UInt16 checksum = CIPConnectionWrapper.Checksum(this.DataBuffer, 0, this.DataBuffer.Length);
                    
                    if (uist_CheckSum != checksum)
                    {
                        throw new ArgumentException("Verify checksum failed.");
                    }
                    // The final response handed to the callback is the whole file, not the last
                    // fragment.
                    data = this.DataBuffer;
                }
                else
                {
                    size = buf.Length - 2;
                    data = new byte[size];
                    Buffer.BlockCopy(buf, 2, data, 0, size);
                    SetDataByTransferNumber(data, transferNumber, size);
                }
                logger_.DebugFormat("ExecuteUpload: Upload Transfer - transfer number = {0}, response number = {1}, data size = {2}", this.TransferNumber, transferNumber, size);
                return data;
            }
            // Download Transfer response
            else if ((byte)CIPServices.File.DownloadTransfer == cmd.ServiceCode())
            {
                // A download transfer reply is just the echoed transfer number, one byte long.
                if (buf.Length != 1)
                {
                    throw new ArgumentException("Length of data is not correct.");
                }
                if (buf[0] != this.TransferNumber)
                {
                    throw new ArgumentException("The transfer number of response is wrong.");
                }
                return buf;
            }
            else // other services
            {
                return base.PostprocessPacket(cmd, buf);
            }
        }
        //**********************************************************************

        /// --------------------------------------------------------------
        /// <summary>
        /// This methot is to determine whether is a packet abort.
        /// </summary>
        /// <param name="cmd">The ICIPServiceCommand Interface.</param>
        /// <param name="result">Result of error in action.</param>
        /// <returns>True if aborted.</returns>
        protected override bool IsActionAbort(ICIPServiceCommand cmd, int result)
        {
            if (result == 0)
            {
                return false;
            }
            // A failed initiate step stops the remaining commands, because the transfer that would
            // follow has no valid setup.
            return cmd.ServiceCode() == (byte)CIPServices.File.InitiateUpload ||
                   cmd.ServiceCode() == (byte)CIPServices.File.InitiateDownload;
        }

        #endregion 

        #region Private Methods
                
        //----------------------------------------------------------------------
        /// <summary>
        /// This method is to get file data from the CIP object.
        /// </summary>
        /// <param name="cmd">The ICIPServiceCommand Interface.</param>
        private void GetFileData(ICIPServiceCommand cmd)
        {
            DataBuffer = this.DataObj.ToPacket(cmd);
            DataSize = (uint)DataBuffer.Length;
        }
        //**********************************************************************

        #endregion //Private Methods
    }
    //**************************************************************************
}

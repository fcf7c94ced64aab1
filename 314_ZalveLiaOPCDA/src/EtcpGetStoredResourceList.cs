/*
 * Asks the target for a list of stored resource numbers and keeps the answer for sequential
 * reading. The constructor turns a maximum answer size into the largest number of entries to
 * request. SendGetStoredResourceList refuses to send when that number is 0; otherwise it clears
 * counts and index and hands off to the inherited Execute. ReadBodyFromNet fills the total, the
 * listed count and the list. Each read of NextStoredResource returns one entry and moves index on,
 * and ResetListIndex rewinds it. Dispose runs in finally after every send, including the early
 * refusal.
 */
using System;
using System.IO;
using System.Net.Sockets;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    internal class EtcpGetStoredResourceList : EtcpMessageProc
    {
        private const byte ISA_RQ_CMG_RES_STOREDLISTGET = 84;
        /// <summary>
        /// Answer bytes that are not list entries. They are subtracted before dividing by the
        /// 2-byte entry size.
        /// </summary>
        private const byte ETCP_STO_RES_GETLIST_OVERHEAD_SIZE = 6;

        private byte reservedByte;
        private ushort resourceCountMax;
        
        private ushort storedResourceCount;
        private ushort storedResourceCountInList;
        private ushort[] storedResourceList;
        /// <summary>
        /// Position of the entry NextStoredResource returns next. It stays between 0 and
        /// storedResourceCountInList - 1.
        /// </summary>
        private int index;

        public ushort StoredResourceCount
        {
            get
            {
                return this.storedResourceCount;
            }
        }

        public ushort ResourceCountMax
        {
            get
            {
                return this.resourceCountMax;
            }
        }

        public ushort[] StoredResourceList
        {
            get
            {
                return this.storedResourceList;
            }
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public EtcpGetStoredResourceList(uint theAnswerMaxSize)
        {
            this.requestCode = ISA_RQ_CMG_RES_STOREDLISTGET;
			// 10 plus 3 body bytes: a reserved byte and the 2-byte maximum count.
			this.requestSize = 10 + (sizeof(byte) + sizeof(ushort));
            this.reservedByte = 0;
				
			uint temp = theAnswerMaxSize;
            temp -= ETCP_STO_RES_GETLIST_OVERHEAD_SIZE;
            // Example: 512 gives (512 - 6) / 2 = 253 entries.
            temp = temp / sizeof(ushort); 

			this.resourceCountMax = (ushort) temp;
            
            this.storedResourceCountInList = 0;
			this.storedResourceCount = 0;
            this.index = 0;
			
        }
        
        /// <summary>
        /// Reset resource list index.
        /// </summary>
        public void ResetListIndex()
        {
            this.index = 0;
        }
        
        /// <summary>
        /// Get next resource from list.
        /// </summary>
        public ushort NextStoredResource
        {    
            // Reading this property changes state: each get advances index. Inspecting it, for
            // example in a debugger, therefore moves the position. An empty list returns 0.
            get
            {
                ushort ret;

                // Found something in list
                if (this.storedResourceCountInList != 0)
                {
                    // Index advances only while it is before the last entry, so once at the end
                    // every read returns the last entry again. For a list 3, 9 the reads give 3,
                    // 9, 9.
                    ret = this.storedResourceList[this.index];
                    if (this.index < this.storedResourceCountInList - 1)
                    {
                        ++this.index;
                    }
                    return ret;
                }

                // in case of error
                return 0;
            }
        }
        
        /// <summary>
        /// Send the Mesage to the target.
        /// </summary>
        public bool SendGetStoredResourceList(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            try
            {
                // A capacity of 0, for example from an answer size of 6 or 7, is reported as
                // ISA_RC_BUFFER_OVERFLOW without sending. The finally block still disposes the
                // object.
                if (this.resourceCountMax == 0)
                {
                    this.retCheck = IsaReturnedCheck.ISA_RC_BUFFER_OVERFLOW;
                    return false;
                }

                bool bRetVal = true;
                
                // Cleared so counts and index from an earlier answer are not read against a new
                // one.
                this.storedResourceCount = 0;
                this.storedResourceCountInList = 0;
                this.index = 0;
                
                bRetVal = this.Execute(theNetStream,br, notificationID);
                
                return bRetVal;
            }
            catch (System.IO.IOException ex)
            {
                // Any IOException is recorded as Etcp_Err_TimeOut, logged and rethrown. Other
                // exceptions get Etcp_Err_SystemException.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetStoredResourceList : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetStoredResourceList : Exception ", ex);
                throw;
            }
            finally
            {
                this.Dispose();
            }
        }
        
        /// <summary>
        /// The body will be wrote in a stream.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Write the bytes
			bw.Write(this.reservedByte);
							
			if (System.BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt16(this.resourceCountMax);
			}
			else
			{
				bw.Write(this.resourceCountMax);
			}
        }
        
        /// <summary>
        /// Read the body.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {	
            if (System.BitConverter.IsLittleEndian)
            {
                this.storedResourceCount = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.storedResourceCount = br.ReadUInt16();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                this.storedResourceCountInList = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.storedResourceCountInList = br.ReadUInt16();
            }
	
			// Sized by the listed count, not by the total in storedResourceCount. The entries
			// follow as 2-byte values.
			this.storedResourceList = new ushort[this.storedResourceCountInList];

			for (ushort i = 0; i < this.storedResourceCountInList; ++i)
			{
				if (System.BitConverter.IsLittleEndian)
				{
					this.storedResourceList[i] = br.ReadLittleEndianUInt16();
				}
				else
				{
					this.storedResourceList[i] = br.ReadUInt16();
				}
			} 
        }
    }
}

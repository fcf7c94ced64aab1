/*
 * Asks the target for a list of active resource numbers and keeps the answer for sequential
 * reading. The constructor turns a maximum answer size into the largest number of entries to
 * request. SendGetActiveResourceList refuses to send when that number is 0; otherwise it clears
 * the previous counts and index and hands off to the inherited Execute. ReadBodyFromNet fills the
 * total count, the count actually listed and the list itself. GetNextActiveResource walks that
 * list using index, which ResetListIndex rewinds; Dispose runs in finally after every send,
 * including the early refusal.
 */
using System;
using System.IO;
using System.Net.Sockets;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    internal class EtcpGetActiveResourceList : EtcpMessageProc
    {
        private const byte ISA_RQ_CMG_RES_ACTIVELISTGET = 83;
        /// <summary>
        /// Bytes of the answer that are not list entries. They are subtracted before dividing by
        /// the 2-byte entry size.
        /// </summary>
        private const byte ETCP_ACT_RES_GETLIST_OVERHEAD_SIZE = 6;
        
        private byte reservedByte;              //byte
        private ushort resourceCountMax;	    //Card16

        /// <summary>
        /// Total reported by the answer. It is kept apart from activeResourceCountInList, which
        /// sizes the array.
        /// </summary>
        private ushort activeResourceCount;     //Card16
        private ushort activeResourceCountInList;   // Card16
        private ushort[] activeResourceList;
        /// <summary>
        /// Position of the entry GetNextActiveResource returns next. It stays between 0 and
        /// activeResourceCountInList - 1.
        /// </summary>
        private int index;

        public ushort ActiveResourceCount
        {
            get
            {
                return this.activeResourceCount;
            }
        }

		public ushort ResourceCountMax
        {
            get
            {
                return this.resourceCountMax;
            }
        }
        
        public ushort[] ActiveResourceList
        {    
            get
            {
                return this.activeResourceList;
            }
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public EtcpGetActiveResourceList(uint theAnswerMaxSize)
        {
            this.requestCode = ISA_RQ_CMG_RES_ACTIVELISTGET;
			// 10 plus 3 body bytes: a reserved byte and the 2-byte maximum count.
			this.requestSize = 10 + ( sizeof(byte) + sizeof(ushort));
            this.reservedByte = 0;
			
			uint temp = theAnswerMaxSize;
            temp -= ETCP_ACT_RES_GETLIST_OVERHEAD_SIZE;
			// Example: 1024 gives (1024 - 6) / 2 = 509 entries.
			temp = temp / sizeof(ushort); 
            this.resourceCountMax = (ushort) temp;
            
            this.activeResourceCountInList = 0;
			this.activeResourceCount = 0;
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
        public ushort GetNextActiveResource()
        {
            // An empty list returns 0 without touching the array.
            ushort ret;

            // Found something in list
            if (this.activeResourceCountInList != 0)
            {
                // Returns the current entry and advances only while not at the last one. Once the
                // end is reached, every later call returns the last entry again: for a list 5, 7
                // the calls give 5, 7, 7.
                ret = this.activeResourceList[this.index];
                if (this.index < this.activeResourceCountInList - 1)
                {
                    ++this.index;
                }
                return ret;
            }

            // in case of error
            return 0;
        }
       
        /// <summary>
        /// Send the Mesage to the target.
        /// </summary>
        public bool SendGetActiveResourceList(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            try
            {
                // A capacity of 0, for example from an answer size of 6 or 7, is reported as
                // ISA_RC_BUFFER_OVERFLOW and nothing is sent. The finally block still disposes the
                // object.
                if (this.resourceCountMax == 0)
                {
                    this.retCheck = IsaReturnedCheck.ISA_RC_BUFFER_OVERFLOW;
                    return false;
                }

                bool bRetVal = true;
                
                // Cleared so the counts and index left from an earlier answer are not read against
                // a new one.
                this.activeResourceCount = 0;
                this.activeResourceCountInList = 0;
                this.index = 0;
                
                bRetVal = this.Execute(theNetStream, br, notificationID);
                
                return bRetVal;
            }
            catch (System.IO.IOException ex)
            {
                // Any IOException is recorded as Etcp_Err_TimeOut, logged and rethrown. Other
                // exceptions get Etcp_Err_SystemException.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetActiveResourceList : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetActiveResourceList : Exception ", ex);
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
                this.activeResourceCount = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.activeResourceCount = br.ReadUInt16();
            }

			if (System.BitConverter.IsLittleEndian)
			{
				this.activeResourceCountInList = br.ReadLittleEndianUInt16();
			}
			else
			{
				this.activeResourceCountInList = br.ReadUInt16();
			}
	
			// The array is sized by the listed count, not the total, and the entries follow as
			// 2-byte values.
			this.activeResourceList = new ushort[this.activeResourceCountInList];

			for (ushort i = 0; i < this.activeResourceCountInList; ++i)
			{
				if (System.BitConverter.IsLittleEndian)
				{
					this.activeResourceList[i] = br.ReadLittleEndianUInt16();
				}
				else
				{
					this.activeResourceList[i] = br.ReadUInt16();
				}
			} 
        }
    }
}

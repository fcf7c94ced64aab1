/*
 * Sends an enhanced I/O unlock request for one address range and reports whether it succeeded.
 * SendIoUnlockEnh stores the address and size in fields, then hands control to the inherited
 * Execute. BuildBodyForNet serializes those fields, and ReadBodyFromNet is empty, so no answer
 * fields are parsed here.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
   internal class EtcpUnlock:EtcpMessageProc
   {
      private const byte ISA_RQ_IO_UNLOCK_ENH = 0x3f ;
      private byte reservedByte;
      private	uint varVA;
      private	uint varSize;


      public EtcpUnlock() : base()
      {
         this.requestCode = ISA_RQ_IO_UNLOCK_ENH;
         this.requestSize = 19;
         this.reservedByte  = 0;
      }
      
      
      public bool SendIoUnlockEnh (NetworkStream theNetStream,BinaryReader br ,
         uint theVA ,
         uint theSize ,
         ushort notificationID
                          )
      {
         try
         {     
         bool returnStatus = true;
            
	      varVA = theVA;
	      varSize = theSize;
                     

        returnStatus = this.Execute(theNetStream,br, notificationID );
        return returnStatus;
        }
         catch ( IOException ioe)
        {
                 this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
             Form1.OPCLog.Error("SendIoUnlockEnh : Timeout ", ioe);

             throw ;
     }
         catch ( Exception exc)
         {
             this.etcpStatus = EtcpError.Etcp_Err_SystemException;
             Form1.OPCLog.Error("SendIoUnlockEnh : Exception ", exc);

             throw ;
      }
        finally
        {
            // Runs whether Execute returns or either catch rethrows, so the instance is disposed
            // after a single send.
            this.Dispose();
        }

      }

		/// <summary>
		/// The body is 9 bytes: the reserved zero byte, the 32-bit address, then the 32-bit size.
		/// The host's byte order selects either the WriteLittleEndianUInt32 extension or plain
		/// Write.
		/// </summary>
		public override void	BuildBodyForNet(BinaryWriter bw)
			{
            bw.Write(this.reservedByte);
            if (BitConverter.IsLittleEndian)
               bw.WriteLittleEndianUInt32(this.varVA);
            else
                  bw.Write(this.varVA);
            if (BitConverter.IsLittleEndian)
               bw.WriteLittleEndianUInt32(this.varSize);
            else
                  bw.Write(this.varSize);
         }

		public override void	ReadBodyFromNet(BinaryReader br)
			{
			}

   }
}

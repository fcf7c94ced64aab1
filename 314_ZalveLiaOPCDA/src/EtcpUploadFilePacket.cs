/*
 * Asks the target for one packet of a named file, or for the file's size, and keeps the answer in
 * the object. SendUploadFilePacket checks the name length, stores the resource number, name,
 * packet size and offset, computes requestSize, then calls the inherited Execute. BuildBodyForNet
 * writes the stored fields. ReadBodyFromNet overwrites them with the answer's values and fills
 * fileSize when the answer's packet size is 0, and packetData otherwise. FileSize and FileData
 * expose the parsed result.
 */
using System;
using System.IO;
using System.Net.Sockets;


namespace ZalveLia.OPC.DA
{
   internal class EtcpUploadFilePacket:EtcpMessageProc
   {
      private const byte ISA_RQ_UPLOAD = 0x75 ;
      /// <summary>
      /// This is the longest accepted name, which keeps its length within the single fileIDsize
      /// byte written ahead of it.
      /// </summary>
      private const byte MAX_FILE_NAME = 31;

      //** OVERHEAD   :
      public const byte ETCP_UPLOAD_FILE_PKT_OVERHEAD_SIZE = 45;
   
      private byte reservedByte		;
      private ushort resourceNumber	;
      private uint packetSize			;
      private uint packetOffset		;
      private byte fileIDsize			;
      private string fileID			;
      private uint fileSize			;
      private byte[] packetData;

   public string FileID
   {
	   get{
	   return this.fileID;
	   }
	   set{
	      this.fileID = value;
	   }
   }
   public ushort ResourceNumber
   {
   	get{
   	return this.resourceNumber;
   	}
   	set{
   	   this.resourceNumber = value ;
   	}
   }
   public uint PacketSize
   {
   	get{
   	return this.packetSize;
   	}
   	set{
   	   this.packetSize = value ;
   	}
   }
   public uint PacketOffset
   {
   	get{
   	return this.packetOffset;
   	}
   	set{
   	   this.packetOffset= value ;
   	}
   }
   public uint FileSize
   {
   	get{
   	return this.fileSize;
   	}
   }
   public byte[] FileData
   {
   	get{
   	return this.packetData;
   	}
   }
      
   public EtcpUploadFilePacket()
   {
   	this.requestCode = ISA_RQ_UPLOAD;
   
   	this.reservedByte = 0;
   	this.resourceNumber = 1;
   	this.packetSize = 0;
   	this.packetOffset = 0;
   	this.fileID = "";
   	this.fileIDsize = 0;
   	this.fileSize = 0;
   	
   }
   
   public bool SendUploadFilePacket (NetworkStream theNetStream,BinaryReader br , 
   				    ushort theResNumber ,
   				    string theFileID,
   				    uint theFilePacketSize ,
   				    uint theFilePacketOffset,
                    ushort notificationID
                    )
   {
      try
      {
   
         bool returnStatus = true;
         
   
   	 // A name over 31 characters returns false without sending, and the finally block still
   	 // disposes the instance. A null name throws here and goes through the generic catch.
   	 if ( theFileID.Length > MAX_FILE_NAME )
   	 {
   		return false;
   	 }
   
   	 this.fileID = theFileID;
   	 this.fileIDsize = (byte)theFileID.Length;
   	 this.packetSize = theFilePacketSize;
   	 this.packetOffset = theFilePacketOffset;
   	 this.resourceNumber = theResNumber;
   	 // This array is preallocated at the requested size. ReadBodyFromNet replaces it with the
   	 // bytes received, but a requested size of 0 leaves it as an empty array.
   	 this.packetData = new byte[this.packetSize];
   	 this.fileSize = 0;
   
   //Set the request size
   
   	this.requestSize  = 8;
   	// Running total for a 5-character name: 8 + 2 + 2 + 4 + 4 + 1 + 5 + 1 + 1 = 28. Only the name
   	// term varies between calls.
   	this.requestSize += 2;
   	this.requestSize += sizeof(short);                          //resource number
   	this.requestSize += sizeof(uint);                           //packet size
   	this.requestSize += sizeof(uint);                           //packet offset
   	this.requestSize += sizeof(byte);                           //field length
   	this.requestSize +=(uint)theFileID.Length;		        //String length
      this.requestSize += sizeof(byte);                           //end of name
   	this.requestSize += sizeof(byte);
   
   
   //Send the request
   
         returnStatus = this.Execute (theNetStream , br , notificationID);
   
         return returnStatus;
         }
         catch ( IOException ioe)
           {
                   this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
               Form1.OPCLog.Error("SendUploadFilePacket : Timeout ", ioe);

               throw ;
       }
           catch ( Exception exc)
           {
               this.etcpStatus = EtcpError.Etcp_Err_SystemException;
               Form1.OPCLog.Error("SendUploadFilePacket : Exception ", exc);

               throw ;
         }
        finally
        {
            this.Dispose();
        }
   }
   
		public override void	BuildBodyForNet(BinaryWriter bw)
			{
            // Body order is the reserved byte, 16-bit resource number, 32-bit packet size, 32-bit
            // offset, name-length byte, the name's characters and a zero terminator: 13 bytes plus
            // the name.
            bw.Write(this.reservedByte);
            
            if (BitConverter.IsLittleEndian)
               bw.WriteLittleEndianUInt16(this.resourceNumber);
            else
                  bw.Write(this.resourceNumber);
            if (BitConverter.IsLittleEndian)
               bw.WriteLittleEndianUInt32(this.packetSize);
            else
                  bw.Write(this.packetSize);
            if (BitConverter.IsLittleEndian)
               bw.WriteLittleEndianUInt32(this.packetOffset);
            else
                  bw.Write(this.packetOffset);
             
            bw.Write(this.fileIDsize);
            char[] fileNameArray = this.fileID.ToCharArray();

            bw.Write(fileNameArray);
            bw.Write((byte)0);
         }

		public override void	ReadBodyFromNet(BinaryReader br)
			{
            // The requested size is saved before the answer overwrites packetSize, so the bound
            // check below compares against what was asked for.
            uint requestedPacketSize = this.packetSize;
            if (BitConverter.IsLittleEndian)
               this.resourceNumber = br.ReadLittleEndianUInt16();
            else
 			      this.resourceNumber = br.ReadUInt16();
            if (BitConverter.IsLittleEndian)
               this.packetSize = br.ReadLittleEndianUInt32();
            else
 			      this.packetSize = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
               this.packetOffset = br.ReadLittleEndianUInt32();
            else
 			      this.packetOffset = br.ReadUInt32();

            // IF(size==0) THEN read file size
            // ELSE read file packet
            if(this.packetSize==0)
            {
                if (BitConverter.IsLittleEndian)
                    this.fileSize    = br.ReadLittleEndianUInt32();
                else
                    this.fileSize = br.ReadUInt32();
            }
            else
            {
                // Rejects an answer longer than requested, or too large for the int that ReadBytes
                // takes. Example: requested 512 and answered 600 throws InvalidDataException. With
                // a requested size of 0, any non-zero answer is rejected, so only the file-size
                // form passes.
                if (this.packetSize > requestedPacketSize || this.packetSize > int.MaxValue)
                    throw new InvalidDataException("Upload answer packet size " + this.packetSize
                                                   + " exceeds requested size " + requestedPacketSize);
                // ReadBytes returns fewer bytes than asked if the stream ends first, so FileData
                // can be shorter than packetSize.
                this.packetData = br.ReadBytes((int)this.packetSize);
            }

            this.fileIDsize = br.ReadByte();
            // The character count comes from the name that was sent, not from the length byte just
            // read. The characters and the terminator are consumed from the stream but not stored.
            char[] buffer = new char[this.fileID.Length];
            buffer = br.ReadChars(buffer.Length);

            br.ReadByte();
         }

   }
}

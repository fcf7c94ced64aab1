/*
 * Encodes a batch of variable writes into one message, sends it, and turns the reply into an OPC
 * quality on every request in the batch. SendRequest first sums the message size from each item's
 * type. It then reuses one MemoryStream and BinaryWriter to write the header, the variable count,
 * one block per item and a trailing integrity byte, and sends the buffer in a single Write. The
 * reply header selects between a generic error answer, an unexpected code, and a normal answer
 * whose return check is tested. ErrNo, RetCheck and EtcpStatus report the outcome.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Net.Sockets;

using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    internal class EtcpWriteRequest
    {
        /// <summary>
        /// This is the command code placed in the outgoing header; the other two are the reply
        /// codes SendRequest compares the received header against.
        /// </summary>
        const byte  INL_ISXL_WRITE_QUE	   = 2;
        const byte  NORMAL_WRITE_ANS       = 130;
        const byte  GENERIC_MSG_PROC_ANS   =  194;

	    //**************************** OVERHEAD : number of variables
        public const byte ETCP_WR_OVERHEAD_SIZE = sizeof(ushort);  //** Number of variables
        
	    //***************************** OVERHEAD
        public const byte ETCP_WR_VAR_BLOCK_OVERHEAD_SIZE = sizeof(uint)  //VA
                                                     +sizeof(byte)        //variable type
                                                     +sizeof(uint);       //Number of elements

        //***************************** SIZE for one variable block
        public const byte ETCP_WR_VAR_BLOCK_SIZE = ETCP_WR_VAR_BLOCK_OVERHEAD_SIZE  //overhead
                                                   +sizeof(int);	                //value to write


        private EtcpCommonHeader txHeader;
        private EtcpCommonHeader rxHeader;

        /// <summary>
        /// Reused to read the body of a normal or unexpected reply; a generic error reply is parsed
        /// into a fresh body object instead.
        /// </summary>
        private EtcpGenericAnswerBody rxBody;

        byte    integrityFlag;
        ushort  numberOfVariable;
        bool    txBoolValue;
        sbyte   txSintValue;
        byte    txUsintValue;
        short   txIntValue;
        ushort  txUintValue;
        int     txDintValue;
        uint    txUdintValue;
        uint    txTimeValue;
        uint    txDateValue;
        float   txRealValue;
        double  txDoubleValue;
        Int64   txLintValue; 
        UInt64  txUlintValue; 
        String txStringValue;
        /// <summary>
        /// The writer and buffer live as long as the object and are cleared at the start of each
        /// send. After Dispose nulls them, a send throws inside the try and every item is marked
        /// BAD_COMM_FAILURE.
        /// </summary>
        BinaryWriter bw;
        MemoryStream txMemStream;



        //** Return INFO
        uint errNo						;
        /// <summary>
        /// Together with errNo, this is set to success before each send and overwritten on failure;
        /// the properties below expose the values to the caller.
        /// </summary>
        IsaReturnedCheck retCheck		;
        EtcpError etcpStatus			;
        ushort resourceNumber;

        
      /// <summary>
      /// Both headers carry the caller's notificationID. The receive header is filled by
      /// ReadHeaderFromNet, and resourceNumber is passed to that call.
      /// </summary>
      public EtcpWriteRequest(ushort notificationID , ushort theResNumber)
      {
         this.txHeader = new EtcpCommonHeader( INL_ISXL_WRITE_QUE , 0 , notificationID);
         this.rxHeader = new   EtcpCommonHeader( 0 , 0 , notificationID);
         this.rxBody = new EtcpGenericAnswerBody();
         
         this.errNo = 0;
         this.retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
         this.etcpStatus = EtcpError.Etcp_Err_OK;

         this.txMemStream = new MemoryStream();
         this.bw = new BinaryWriter(this.txMemStream);
         this.resourceNumber = theResNumber;
     }

     /// <summary>
     /// The null checks make repeated calls harmless.
     /// </summary>
     public void Dispose()
     {
	     if (this.txMemStream != null) 
	     {
		    this.txMemStream.Close();
		    this.txMemStream = null ;
	     }
		
	     if (this.bw != null) 
	     {
		    this.bw.Close();
		    this.bw = null ;
	     }
     }


      public uint ErrNo
      {
         get
         {
            return this.errNo;
         }
      }
      public IsaReturnedCheck RetCheck
      {
         get
         {
            return this.retCheck;
         }
      }

      public EtcpError EtcpStatus
      {
         get{
            return this.etcpStatus;
            }
      }


#region Request

        /// <summary>
        /// A null stream or reader, or an empty list, returns false with BADPARAM before any I/O
        /// and leaves item qualities untouched. A null list throws straight to the caller, because
        /// the count check sits outside the try.
        /// </summary>
        public bool SendRequest( NetworkStream theNetStream, BinaryReader br,
         Hashtable theRequestList,  bool targetLockable)
        {
            bool returnStatus = true;
            bool informerIO = false; 
            if ( theNetStream == null || br == null  )
            {
                this.errNo = 0;
                this.retCheck = IsaReturnedCheck.ISA_RC_BADPARAM;
                this.etcpStatus = EtcpError.Etcp_Err_BadParameter;
            
            return false;
            }

            if ( theRequestList.Count == 0)
            {
                this.errNo = 0;
                this.retCheck = IsaReturnedCheck.ISA_RC_BADPARAM;
                this.etcpStatus = EtcpError.Etcp_Err_BadParameter;
            
                return false;
            }

            // The same Hashtable values are enumerated by the size loop and the write loop. With
            // the table unchanged during the call, the order matches, so the summed size fits the
            // written blocks.
            ICollection recordList = theRequestList.Values;


            //** Request Message
		    this.numberOfVariable    = (ushort)recordList.Count;
         // The fixed part is the 2-byte count + 8 + 1 integrity byte = 11. Example: one Dint and
         // one Bool add (9 + 4) + (9 + 1), giving 34.
         uint messageSize = ETCP_WR_OVERHEAD_SIZE;
	      messageSize += 8;
	      messageSize += sizeof(byte); // Integrity flag byte
		    foreach( ReadWriteRequest rw_r in recordList)
		    {
               messageSize += ETCP_WR_VAR_BLOCK_OVERHEAD_SIZE;
               // A type absent from this switch adds only its 9-byte block overhead. The write
               // switch likewise writes no value for it, so size and content agree.
               switch ( rw_r.Type)
               {
                  case IsaVariableIXLSimpleType.IsaBool:
                  case IsaVariableIXLSimpleType.IsaSint:
                  case IsaVariableIXLSimpleType.IsaUsint:
		                 messageSize += sizeof(byte);
                        break ;
                  case IsaVariableIXLSimpleType.IsaInt:
                  case IsaVariableIXLSimpleType.IsaUint:
		                 messageSize += sizeof(short);
                        break ;
                  case IsaVariableIXLSimpleType.IsaDint:
                  case IsaVariableIXLSimpleType.IsaTime:
                  case IsaVariableIXLSimpleType.IsaReal:
                  case IsaVariableIXLSimpleType.IsaUdint:
                  case IsaVariableIXLSimpleType.IsaDate:
		                 messageSize += sizeof(uint);
                        break ;
                  case IsaVariableIXLSimpleType.IsaLint:
                  case IsaVariableIXLSimpleType.IsaUlint:
                  case IsaVariableIXLSimpleType.IsaLreal:
		                 messageSize += sizeof(double);
                        break ;
                  case IsaVariableIXLSimpleType.IsaString:
		                 this.txStringValue = rw_r.ValueString;
                        // A string field is a length byte, a count byte, the characters and a
                        // terminator. Example: Size 20 and "HELLO" give fieldLength 17 and min(5,
                        // 17) = 5, so 5 + 3 = 8 bytes.
                        messageSize += (uint)(Math.Min(this.txStringValue.Length, (byte)(rw_r.Size - 3)) + 3);
                        break ;
               }
            }

            // The header's length field takes the total computed above, which has to match the
            // bytes written below.
            this.txHeader.MessageLength = messageSize;
          
            // These are reset so that results from an earlier call on this instance do not carry
            // into this one.
            this.errNo = 0;
            this.retCheck = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
            this.etcpStatus = EtcpError.Etcp_Err_OK;


            try
            {
                // Clearing the reused buffer keeps bytes from a previous send, including a batch
                // abandoned on a type mismatch, out of this message.
                this.txMemStream.SetLength(0);
                this.txMemStream.Position = 0; 
                
                this.txHeader.BuildHeaderForNet(this.bw);
            if ( BitConverter.IsLittleEndian) 
                   this.bw.WriteLittleEndianUInt16(this.numberOfVariable);
            else
                   this.bw.Write(this.numberOfVariable);

                uint va;
                    foreach( ReadWriteRequest rw_r in recordList)
                    {
                     va = rw_r.VA;
                     // Only the wire copy gets the top bit, so 0x00001234 becomes 0x80001234;
                     // rw_r.VA itself is unchanged.
                     if (targetLockable)
                        va = va | 0x80000000;
                      if ( BitConverter.IsLittleEndian) 
                           this.bw.WriteLittleEndianUInt32(	(uint) va);
                      else
                         this.bw.Write(	(uint) va);
                       this.bw.Write((Byte)rw_r.Type);
                     // The element count is fixed at 1 per block, which is why each size case
                     // above adds exactly one value.
                     if ( BitConverter.IsLittleEndian) 
                       this.bw.WriteLittleEndianUInt32(	(uint) 1); //** Write ever one element
                     else
                       this.bw.Write(	(uint) 1); //** Write ever one element
                       switch ( rw_r.Type)
                        {

                  case IsaVariableIXLSimpleType.IsaBool:
                           // Each branch writes only when the boxed value has exactly the CLR type
                           // expected for the declared type; for example, a boxed int under
                           // IsaSint fails the sbyte test. A mismatch sets informerIO and writing
                           // continues, but the message is never sent.
                           if (rw_r.Value is Boolean)
                           {
				                this.txBoolValue = rw_r.ValueBool;
                            this.bw.Write(this.txBoolValue);
                           }
                           else
                              informerIO = true;
                           break ;
			         case IsaVariableIXLSimpleType.IsaSint:
                           if ( rw_r.Value is sbyte)
                           {
				            this.txSintValue = rw_r.ValueSbyte;
                            this.bw.Write(this.txSintValue);
                           }
                           else
                              informerIO = true;
                           break;
                  case IsaVariableIXLSimpleType.IsaDint:
                     if ( rw_r.Value is int)
                     {
                        this.txDintValue = rw_r.ValueInt32;
                        if ( BitConverter.IsLittleEndian) 
                           this.bw.WriteLittleEndianInt32(this.txDintValue);
                        else
                           this.bw.Write(this.txDintValue);
                     }
                     else
                        informerIO = true;
                        break;
                  case IsaVariableIXLSimpleType.IsaTime:
                     if ( rw_r.Value is uint)
                     {
                        this.txTimeValue = rw_r.ValueUInt32;
                        if ( BitConverter.IsLittleEndian) 
                           this.bw.WriteLittleEndianUInt32(this.txTimeValue);
                        else
                           this.bw.Write(this.txTimeValue);
                     }
                     else
                        informerIO = true;
                        break;
                  case IsaVariableIXLSimpleType.IsaReal:
                     if ( rw_r.Value is float)
                     {
                        this.txRealValue = rw_r.ValueFloat;
                        if ( BitConverter.IsLittleEndian) 
                           this.bw.WriteLittleEndianFloat(this.txRealValue);
                        else
                           this.bw.Write(this.txRealValue);
                     }
                     else
                        informerIO = true;
                        break;
                  case IsaVariableIXLSimpleType.IsaLreal:
                     if ( rw_r.Value is double)
                     {
				            this.txDoubleValue = rw_r.ValueDouble;
                        if ( BitConverter.IsLittleEndian) 
						         this.bw.WriteLittleEndianDouble(this.txDoubleValue);
                        else
						         this.bw.Write(this.txDoubleValue);
                     }
                     else
                       informerIO = true;
                        break;
			         case IsaVariableIXLSimpleType.IsaUsint:
                           if (rw_r.Value is byte)
                           {
				            this.txUsintValue = rw_r.ValueByte;
                            this.bw.Write(this.txUsintValue);
                           }
                           else
                              informerIO = true;
                        break;
                  case IsaVariableIXLSimpleType.IsaInt:
                           if (rw_r.Value is Int16)
                           {
                              this.txIntValue = rw_r.ValueInt16;
                                     if (BitConverter.IsLittleEndian)
                                        this.bw.WriteLittleEndianInt16(this.txIntValue);
                                     else
                                        this.bw.Write(this.txIntValue);
                           }
                           else
                              informerIO = true;
                        break;
                  case IsaVariableIXLSimpleType.IsaUint:
                           if (rw_r.Value is ushort)
                           {
				                this.txUintValue = rw_r.ValueUInt16;
                              if (BitConverter.IsLittleEndian)
						            this.bw.WriteLittleEndianUInt16(this.txUintValue);
                              else
						            this.bw.Write(this.txUintValue);
                           }
                           else
                              informerIO = true;
                        break;
                  case IsaVariableIXLSimpleType.IsaUdint:
                           if (rw_r.Value is uint)
                           {
				            this.txUdintValue = rw_r.ValueUInt32;
                        if ( BitConverter.IsLittleEndian) 
						         this.bw.WriteLittleEndianUInt32(this.txUdintValue);
                        else
						         this.bw.Write(this.txUdintValue);
                           }
                           else
                              informerIO = true;
                        break;
                  case IsaVariableIXLSimpleType.IsaLint:
                           if (rw_r.Value is Int64)
                           {
				                this.txLintValue = rw_r.ValueInt64;
                              if (BitConverter.IsLittleEndian)
						            this.bw.WriteLittleEndianInt64(this.txLintValue);
                              else
						            this.bw.Write(this.txLintValue);
                           }
                           else
                              informerIO = true;
                        break;
                  case IsaVariableIXLSimpleType.IsaUlint:
                           if (rw_r.Value is UInt64)
                           {
				            this.txUlintValue = rw_r.ValueUInt64;
                        if (BitConverter.IsLittleEndian)
						         this.bw.WriteLittleEndianUInt64(this.txUlintValue);
                        else
						         this.bw.Write(this.txUlintValue);
                           }
                           else
                              informerIO = true;
                        break;
                  case IsaVariableIXLSimpleType.IsaDate:
                           if (rw_r.Value is uint)
                           {
				                this.txDateValue = rw_r.ValueUInt32;
                              if (BitConverter.IsLittleEndian)
                                 this.bw.WriteLittleEndianUInt32(this.txDateValue);
                              else
                                 this.bw.Write(this.txDateValue);
                           }
                           else
                              informerIO = true;
                        break;
                  case IsaVariableIXLSimpleType.IsaString:
                           if (rw_r.Value is string)
                           {
                              this.txStringValue = rw_r.ValueString;
                              // The text goes from Encoding.Default bytes to ISO-8859-1 bytes. The
                              // count byte caps characters at the field length, at most that many
                              // converted bytes are written, and a zero terminator follows.
                              byte[] defaultBytes = Encoding.Default.GetBytes(this.txStringValue);
                              byte[] sBytes = Encoding.Convert(Encoding.Default, Encoding.GetEncoding("iso-8859-1"), defaultBytes);
                              byte fieldLength = (byte)(rw_r.Size - 3);
                              byte stringLength = (byte)Math.Min(this.txStringValue.Length, fieldLength);
                              this.bw.Write(fieldLength);
                              this.bw.Write(stringLength);
                              this.bw.Write(sBytes, 0, Math.Min(sBytes.Length, (int)stringLength));
                              this.bw.Write((byte)(0));
                           }
                           else
                              informerIO = true;
                        break ;
                        }
                    }

                    // One mismatch marks every item in the batch BAD_CONFIG_ERROR and returns
                    // false before anything is sent. errNo and retCheck keep their success values.
                    if ( informerIO)
				    {
					    //** Inform OPC received clients : bad quality data
					    foreach( ReadWriteRequest rw_r in recordList)
						    {
							    Form1.OPCLog.Debug("WRITE error BAD DATA TYPE for item VA:" + rw_r.VA);
							    rw_r.Quality = Softing.OPCToolbox.EnumQuality.BAD_CONFIG_ERROR;
						    }
					    // Inform OPC client
					    this.etcpStatus = EtcpError.Etcp_Err_BadParameter;
					   return false;
				    }

            // The integrity byte is written last, after the value blocks; it is the byte counted
            // in the initial message size.
            this.integrityFlag = 0xAA; //binary 10101010
                this.bw.Write(this.integrityFlag);
                // The whole message goes out in one Write call.
                theNetStream.Write(this.txMemStream.ToArray(), 0, (int)this.txMemStream.Length);    

               // Quality starts GOOD and is downgraded below. The stream must implement
               // IIsaNetworkStream; otherwise the cast throws, and the generic catch marks every
               // item BAD_COMM_FAILURE and rethrows.
               Softing.OPCToolbox.EnumQuality quality = Softing.OPCToolbox.EnumQuality.GOOD ;
               ((IIsaNetworkStream)theNetStream).ReadHeaderFromNet(br, this.rxHeader, resourceNumber);

               // A generic error reply marks every request bad and returns here.
               if (this.rxHeader.CommandCode == GENERIC_MSG_PROC_ANS)
               {
                  //** Read The RESPONSE // NORMAL ANSWER
                  EtcpGenericAnswerBody body = new EtcpGenericAnswerBody();
                  // The error details come from this fresh body. retCheck takes its Rc_Trc, and
                  // etcpStatus becomes RxGenericError whatever that value is.
                  body.ReadBodyFromNet(br);
                  this.errNo						= body.ErrNo;
                  this.retCheck					= body.Rc_Trc;
                  this.etcpStatus					= EtcpError.Etcp_Err_RxGenericError ;
	               Form1.OPCLog.Error("IsaComResThread : WRITE ERROR (no exception) , RC: " + this.retCheck );
                  quality = Softing.OPCToolbox.EnumQuality.BAD_DEVICE_FAILURE;
                  foreach( ReadWriteRequest rw_r in recordList)
                     rw_r.Quality = quality;
	               return false ;
               }
                    
               // An unexpected code still falls through to read the body. A successful check then
               // leaves BAD_COMM_FAILURE and RxBadAnswerCode. A failed check overrides both with
               // BAD_DEVICE_FAILURE and RxBadRetCheck.
               if ( this.rxHeader.CommandCode != NORMAL_WRITE_ANS)
               {
                    this.etcpStatus = EtcpError.Etcp_Err_RxBadAnswerCode;
                    quality = Softing.OPCToolbox.EnumQuality.BAD_COMM_FAILURE;
                    returnStatus = false ;
               }

 				// The body is read in every non-generic case, so the reply is consumed from the
 				// stream.
 				this.rxBody.ReadBodyFromNet(br);

                if (this.rxBody.Rc_Trc != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
                {
               		    this.errNo						= this.rxBody.ErrNo;
                    this.retCheck					= this.rxBody.Rc_Trc;
               		    this.etcpStatus					= EtcpError.Etcp_Err_RxBadRetCheck ;
                    quality = Softing.OPCToolbox.EnumQuality.BAD_DEVICE_FAILURE;
                    returnStatus = false ;

                }
               // One quality, GOOD or the downgrade chosen above, is applied to every item.
               foreach( ReadWriteRequest rw_r in recordList)
               {
                  rw_r.Quality = quality;
               }

            }
            catch (System.Net.Sockets.SocketException nse)
            {
                // Socket errors are reported as a timeout status. Each catch marks every item
                // BAD_COMM_FAILURE before rethrowing, so the caller gets both the exception and
                // the updated qualities.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                    Form1.OPCLog.Error("WriteRequest : Socket Exception " , nse);
                foreach( ReadWriteRequest rw_r in recordList)
               {
                  rw_r.Quality = Softing.OPCToolbox.EnumQuality.BAD_COMM_FAILURE;  
                            }


               throw ;
            }
            catch (System.IO.IOException ioe)
            {
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                    Form1.OPCLog.Error("WriteRequest : Timeout " , ioe);
                foreach( ReadWriteRequest rw_r in recordList)
                {
                    rw_r.Quality = Softing.OPCToolbox.EnumQuality.BAD_COMM_FAILURE;
	             }

               throw ;
            }
            catch ( Exception exc)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("WriteRequest : Exception ", exc);
                foreach( ReadWriteRequest rw_r in recordList)
                   rw_r.Quality = Softing.OPCToolbox.EnumQuality.BAD_COMM_FAILURE;

               throw ;
            }

            // Returns true only when the reply code was NORMAL_WRITE_ANS and the return check was
            // successful.
            return returnStatus ;

         }

#endregion
   }
}

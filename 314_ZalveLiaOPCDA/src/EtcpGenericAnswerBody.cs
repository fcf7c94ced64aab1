/*
 * Holds an error number, a return check and an integrity flag, and converts them to and from a
 * 6-byte body: a 4-byte error number, a 1-byte check and a 1-byte flag. Unlike the command
 * classes, it implements IBodySerialization directly. Reading logs a warning whenever the check is
 * anything other than ISA_RC_SUCCESSFUL.
 */
using System;
using System.IO;
using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
	internal class EtcpGenericAnswerBody : IBodySerialization
	{	
		private uint errNo;
		private IsaReturnedCheck rc_Trc;
		/// <summary>
		/// Not set in the constructor, so it starts at 0.
		/// </summary>
		private byte integrityFlag;	
		
		public uint ErrNo
		{
			get
			{
				return this.errNo;
			}
		}
		
		public IsaReturnedCheck Rc_Trc
		{
			get
			{
				return this.rc_Trc;
			}
		}

		public byte IntegrityFlag
		{
			get
			{
				return this.integrityFlag;
			}

			set
			{
				this.integrityFlag = value;
			}
		}
		
		public EtcpGenericAnswerBody()
		{
			this.errNo = 0;
			this.rc_Trc = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
		}
		
		/// <summary>
		/// The body will be wrote in a stream.
		/// </summary>
		public void BuildBodyForNet(BinaryWriter bw)
		{
			// Write the bytes
			if (System.BitConverter.IsLittleEndian)
			{
				bw.WriteLittleEndianUInt32(this.errNo);
			}
			else
			{
				bw.Write(this.errNo);
			}

			// The check is narrowed to one byte, matching the single byte ReadBodyFromNet reads
			// back.
			byte tempValue = (byte)rc_Trc;
			
			bw.Write(tempValue);
			bw.Write(this.integrityFlag);
		}
		
		/// <summary>
		/// Read the body.
		/// </summary>
		public void ReadBodyFromNet(BinaryReader br)
		{																									
			if (System.BitConverter.IsLittleEndian)
			{
				this.errNo = br.ReadLittleEndianUInt32();
			}
			else
			{
				this.errNo = br.ReadUInt32();
			}	
            				
			this.rc_Trc = (IsaReturnedCheck) br.ReadByte();

            if (this.rc_Trc != IsaReturnedCheck.ISA_RC_SUCCESSFUL)
            {
                // The warning is logged before the flag is read, so it carries only the error
                // number and the check.
                Form1.OPCLog.Warn("EtcpGenericAnswerBody errNo: (" + errNo + ") rc_Trc : " + this.rc_Trc);
            }

            integrityFlag = br.ReadByte();
		}
	}
}

/*
 * Sends a request whose body is four zero bytes, and reads back a target name, a version number
 * and an OS name. SendGetSystemInfo clears the three values, then hands the stream, reader and
 * notification ID to the inherited Execute. The properties are read-only and set only by
 * ReadBodyFromNet. Dispose runs in finally after every send.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    internal class EtcpGetSystemInfo : EtcpMessageProc
    {
        private const byte ISA_RQ_CMG_GET_SYSTEM_INFO = 111;
        /// <summary>
        /// Both names are read as exactly this many characters. There is no length prefix and no
        /// trimming, so any padding characters stay in the strings.
        /// </summary>
        private const byte ANSWER_NAME_SIZE = 15;
        
        /************* Variable used for the request */
        private byte reservedByte;

        /*************  Variable used for the answer */
        private string targetName;
        private ushort targetVersion;
        private string targetOS;
        public string TargetName
        {
            get
            {
                return this.targetName;
            }
        }

        public string TargetOS
        {
            get
            {
                return this.targetOS;
            }
        }
        
        public ushort TargetVersion
        {    
            get
            {
                return this.targetVersion;
            }
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public EtcpGetSystemInfo()
        {
            this.requestCode = ISA_RQ_CMG_GET_SYSTEM_INFO;
            // 10 plus the 4 reserved bytes written by BuildBodyForNet.
            this.requestSize = 14;
            this.reservedByte = 0;
            this.targetName = "";
            this.targetVersion = 0;
            this.targetOS = "";		
        }
        
        /// <summary>
        /// Send the Mesage to the target.
        /// </summary>
        public bool SendGetSystemInfo(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            try
            {
                bool bRetVal = true;
                
                this.targetName = "";
                this.targetVersion = 0;
                this.targetOS = "";
                
                bRetVal = this.Execute(theNetStream, br, notificationID);
                
                return bRetVal;

			}
			catch (System.IO.IOException ex)
			{
				// Any IOException is recorded as Etcp_Err_TimeOut, logged and rethrown. Other
				// exceptions get Etcp_Err_SystemException.
				this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetSystemInfo : Timeout ", ex);
                throw;
			}
			catch (Exception ex)
			{
				this.etcpStatus = EtcpError.Etcp_Err_SystemException;
				Form1.OPCLog.Error("SendGetSystemInfo : Exception ", ex);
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
			bw.Write(this.reservedByte);
			bw.Write(this.reservedByte);
			bw.Write(this.reservedByte);
        }
        
        /// <summary>
        /// Read the body.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
			// Two leading reserved bytes are read and dropped before the name.
			this.reservedByte = br.ReadByte();
			this.reservedByte = br.ReadByte();
		
			char[] buffer = new char[ANSWER_NAME_SIZE];
            buffer = br.ReadChars(buffer.Length);
			string name = new string(buffer);
			this.targetName = name;
		
			// One reserved byte separates the name from the 2-byte version.
			this.reservedByte = br.ReadByte();

            if (System.BitConverter.IsLittleEndian)
            {
                this.targetVersion = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.targetVersion = br.ReadUInt16();
            }

			// The OS name reuses the buffer's length, so it is read with the same fixed width as
			// the target name. A trailing reserved byte then closes the body.
			buffer = br.ReadChars(buffer.Length);
			string OSName = new string(buffer);
			this.targetOS = OSName;
			
			this.reservedByte = br.ReadByte();
        }
    }
}

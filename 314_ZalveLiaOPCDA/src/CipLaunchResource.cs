using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Starts one resource on the controller with a command line; the request length depends on
    /// that text.
    /// </summary>
    internal class CipLaunchResource : CipMessageProc
    {
        private const byte ISA_RQ_CMG_KER_LAUNCH = 0x50; // CIP request code

        #region ISA_Q_CMG_KER_LAUNCH_NBCON in
        private readonly byte reservedByte;                     //above : assert(reservedByte == 0)
        private UInt16 resourceNumber;                          //above : length_ok(2)
        private String commandLine;
        #endregion ISA_Q_CMG_KER_LAUNCH_NBCON in

        #region ISA_A_CMG_KER_LAUNCH_NBCON no out
        #endregion ISA_A_CMG_KER_LAUNCH_NBCON no out

        public CipLaunchResource()
        {
            requestCode = ISA_RQ_CMG_KER_LAUNCH;
            reservedByte = 0;
        }

        #region send / receive

        /// <summary>
        /// Template Method : 
        ///  - root class builds the header 
        ///  - build body 
        ///  - send 
        ///  - receive answer 
        /// </summary>
        public bool SendLaunchResource(NetworkStream theNetStream, BinaryReader br, UInt16 resNumber, String cmdLine, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                resourceNumber = resNumber;
                commandLine = cmdLine;

                // Size is rebuilt on every call from the command line length.
                requestSize = 8; // header
                requestSize++; // reservedByte
                requestSize++;
                requestSize += 2;   // resourceNumber
                // Example: a 10-character command line gives 8 + 2 + 2 + 10 + 2 = 24.
                requestSize += (UInt32)cmdLine.Length; // cmdLine
                requestSize++;      // add 0 terminates string
                requestSize++;

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceLaunch : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceLaunch : Exception ", ex);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// builds ISA_Q_CMG_KER_LAUNCH_NBCON in
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // ISA_Q_CMG_KER_LAUNCH_NBCON attributs
            bw.Write(reservedByte);

            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(resourceNumber);           // all others are <= 255, only this one may be 2 bytes..
            else
                bw.Write(resourceNumber);                             // all others are <= 255, only this one may be 2 bytes..

            // The command-line characters follow the 2-byte number, and a zero byte ends the
            // string.
            char[] mess = commandLine.ToCharArray();
            bw.Write(mess);
            bw.Write(reservedByte);
        }

        /// <summary>
        /// no attributes to read
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {

        }

        #endregion send / receive
    }
}

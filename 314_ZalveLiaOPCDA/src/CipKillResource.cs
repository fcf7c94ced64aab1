using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Stops one resource on the controller, given by its number; the reply has no body.
    /// </summary>
    internal class CipKillResource : CipMessageProc
    {
        private const byte ISA_RQ_CMG_KER_KILL = 0x52; // CIP request code

        #region ISA_Q_CMG_KER_KILL_NBCON in
        /// <summary>
        /// Always written as 0 in front of the resource number.
        /// </summary>
        private readonly byte retCode;                     //above : assert(retCode == 0)
        private UInt16 resourceNumber;                     // routine number in controller
        #endregion ISA_Q_CMG_KER_KILL_NBCON in

        #region ISA_A_CMG_KER_KILL_NBCON no out
        #endregion ISA_A_CMG_KER_KILL_NBCON no out

        /// <summary>
        /// constructor
        /// </summary>
        public CipKillResource()
        {
            requestCode = ISA_RQ_CMG_KER_KILL;
            // Header plus the leading zero byte and the 2-byte resource number.
            requestSize = 13;

            retCode = 0;
        }

        #region send / receive
        /// <summary>
        /// Template Method : 
        ///  - root class builds the header 
        ///  - build body 
        ///  - send 
        ///  - receive answer 
        /// </summary>
        public bool SendKillResource(NetworkStream theNetStream, BinaryReader br, UInt16 resNumber, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                resourceNumber = resNumber;

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                // The log text uses the launch name for this kill request.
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
        /// builds the ISA_Q_CMG_KER_KILL_NBCON
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // ISA_Q_CMG_KER_KILL_NBCON attributs
            bw.Write(retCode);

            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(resourceNumber);           // all others are <= 255, only this one may be 2 bytes..
            else
                bw.Write(resourceNumber);                             // all others are <= 255, only this one may be 2 bytes..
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

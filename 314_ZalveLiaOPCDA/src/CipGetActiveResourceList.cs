/*
 * Queries the controller for its list of active resources and lets callers walk the returned
 * numbers one at a time. SendGetActiveResourceList clears the counts and the read cursor, calls
 * the inherited SendMessage with the value 15000, and disposes the object in its finally block on
 * every exit path. BuildBodyForNet writes a 3-byte request body and ReadBodyFromNet fills the
 * counts and activeResourceList. After a reply has been parsed, ActiveResourceCount and
 * NextActiveResource read that state, and ResetListIndex rewinds the cursor.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    internal class CipGetActiveResourceList : CipMessageProc
    {
        private const byte ISA_RQ_CMG_RES_ACTIVELISTGET = 0x53; // CIP request code for CMG component
        private const byte MAX_RESOURCES_IN_LIST = 32;  // 32 * 2 bytes = 64 bytes

        #region ISA_Q_CMG_RES_ACTIVELISTGET_NBCON in  (fix size = 13 bytes long)
        /// <summary>
        /// Written as the first body byte; it is set to zero and never changed.
        /// </summary>
        private byte reservedByte;
        private UInt16 resourceCountMax;        // should be equal to MAX_STORED_RESOURCES_IN_LIST

        #endregion ISA_Q_CMG_RES_ACTIVELIST_NBCON in  (fix size = 13 bytes long)

        #region ISA_A_CMG_RES_ACTIVELISTGET_NBCON out (size = 13 bytes + list)
        private UInt16 activeResourceCount;         // the number of active routine in this controller
        private UInt16 activeResourceCountInList;   // the number of active routine in this controller
        /// <summary>
        /// Stays null until ReadBodyFromNet parses a reply. NextActiveResource checks the count
        /// before indexing, so it never touches the null array.
        /// </summary>
        private UInt16[] activeResourceList = null;
        #endregion ISA_A_CMG_RES_ACTIVELISTGET_NBCON out (size = 13 bytes + list)

        /// <summary>
        /// Read cursor into activeResourceList, shared by NextActiveResource, ResetListIndex and
        /// SendGetActiveResourceList.
        /// </summary>
        private int index;

        #region GETTERS and SETTERS

        public UInt16 ActiveResourceCount
        {
            get { return activeResourceCount; }
        }
        /// <summary>
        /// Returns the entry at the cursor and advances it, but never past the last entry. For a
        /// list [5, 7], successive reads give 5, 7, 7, 7 until ResetListIndex is called. An empty
        /// list gives 0.
        /// </summary>
        public UInt16 NextActiveResource
        {
            get
            {
                if (activeResourceCountInList == 0)
                    return 0;

                UInt16 toReturn = activeResourceList[index];

                if (index < activeResourceCountInList - 1)
                    index++;   // get to next position

                return toReturn;
            }
        }
        #endregion GETTERS and SETTERS

        public CipGetActiveResourceList()
        {
            requestCode = ISA_RQ_CMG_RES_ACTIVELISTGET;
            // The request size is 10 plus the body length; here 10 + 3 (one reserved byte and a
            // 2-byte maximum count).
            requestSize = 13;

            reservedByte = 0;
            resourceCountMax = MAX_RESOURCES_IN_LIST;   // we can expect MAX_RESOURCES_IN_LIST stored routines 

            activeResourceCountInList = 0;
            activeResourceCount = 0;
            index = 0;
        }

        public void ResetListIndex()
        {
            index = 0;
        }

        /// <summary>
        /// Template Method : 
        ///  - build body 
        ///  - send 
        ///  - receive answer 
        /// </summary>
        public bool SendGetActiveResourceList(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                // Zeroing the counts first means a failed or exceptional send leaves
                // NextActiveResource returning 0 rather than stale entries.
                activeResourceCount = 0;
                activeResourceCountInList = 0;

                index = 0;

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                // An IOException is recorded as a timeout and any other exception as a system
                // exception. Both are logged and rethrown, so the caller still sees the exception
                // while etcpStatus keeps the cause.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetActiveResourceList : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetActiveResourceList : Exception ", ex);
                throw;
            }
            finally
            {
                // Runs after success, a false return or a rethrow alike, so each instance serves a
                // single send.
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The body is the zero byte followed by the 2-byte count 32, with the write method
            // chosen by the host's byte order.
            bw.Write(reservedByte);

            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(resourceCountMax);           // all others are <= 255, only this one may be 2 bytes..
            else
                bw.Write(resourceCountMax);                             // all others are <= 255, only this one may be 2 bytes..
        }

        /// <summary>
        /// The reply layout is the total active count, the number of entries carried in this reply,
        /// then that many 2-byte resource numbers.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
                activeResourceCount = br.ReadLittleEndianUInt16();
            else
                activeResourceCount = br.ReadUInt16();

            if (BitConverter.IsLittleEndian)
                activeResourceCountInList = br.ReadLittleEndianUInt16();
            else
                activeResourceCountInList = br.ReadUInt16();

            // Sized from the reply's own count; a count of 0 gives an empty array and the loop
            // below reads nothing more.
            activeResourceList = new UInt16[activeResourceCountInList];

            for (UInt16 i = 0; i < activeResourceCountInList; i++)
            {
                if (BitConverter.IsLittleEndian)
                    activeResourceList[i] = br.ReadLittleEndianUInt16();
                else
                    activeResourceList[i] = br.ReadUInt16();
            }
        }
    }
}

/*
 * Fetches the list of resources stored on the controller and lets callers step through the
 * resource numbers. SendGetStoredResourceList zeroes the counts and the cursor, calls the
 * inherited SendMessage with 15000, and disposes the object in its finally block. BuildBodyForNet
 * sends a zero byte plus the 2-byte maximum count of 32. ReadBodyFromNet reads the total, the
 * number of entries in this reply, and the entries themselves. StoredResourceCount,
 * NextStoredResource and ResetListIndex then read that parsed state.
 */
using System;
using System.IO;
using System.Net.Sockets;


namespace ZalveLia.OPC.DA
{
    internal class CipGetStoredResourceList : CipMessageProc
    {
        private const byte ISA_RQ_CMG_RES_STOREDLISTGET = 0x54;	    // CIP request code for CMG component
        private const byte MAX_RESOURCES_IN_LIST = 32;                  // 32 * 2 bytes = 64 bytes

        #region ISA_Q_CMG_RES_STOREDLIST_NBCON in  (fix size = 13 bytes long)
        /// <summary>
        /// Always zero; sent as the first body byte.
        /// </summary>
        private readonly byte reservedByte;
        private readonly UInt16 resourceCountMax;                       // should be equal to MAX_STORED_RESOURCES_IN_LIST

        #endregion ISA_Q_CMG_RES_STOREDLIST_NBCON in  (fix size = 13 bytes long)

        #region ISA_A_CMG_RES_STOREDLISTGET_NBCON out  (size = 13 bytes + list)
        private UInt16 storedResourceCount;                      // the number of stored routine on this controller
        private UInt16 storedResourceCountInList;                // the number of stored routine on this controller
        /// <summary>
        /// Null until a reply is parsed; NextStoredResource relies on storedResourceCountInList
        /// being 0 in that case.
        /// </summary>
        private UInt16[] storedResourceList = null;
        #endregion ISA_A_CMG_RES_STOREDLISTGET_NBCON out  (size = 13 bytes + list)

        /// <summary>
        /// Position of the next entry NextStoredResource will hand out.
        /// </summary>
        private int index;

        #region GETTERS and SETTERS
        public UInt16 StoredResourceCount
        {
            get { return storedResourceCount; }
        }
        #endregion GETTERS and SETTERS

        public CipGetStoredResourceList()
        {
            requestCode = ISA_RQ_CMG_RES_STOREDLISTGET;
            // 10 plus the 3-byte body (reserved byte and 2-byte count).
            requestSize = 13;

            reservedByte = 0;
            resourceCountMax = MAX_RESOURCES_IN_LIST;   // we can expect MAX_RESOURCES_IN_LIST stored routines 

            storedResourceCountInList = 0;
            storedResourceCount = 0;

            index = 0;
        }

        /// <summary>
        /// Rewinds the cursor so the list can be walked again from the first entry without a new
        /// request.
        /// </summary>
        public void ResetListIndex()
        {
            index = 0;
        }
        /// <summary>
        ///  The getter for storedResourceList
        /// </summary>
        public UInt16 NextStoredResource
        {
            // Returns 0 when the reply held no entries. Otherwise it returns the current entry and
            // advances until the last one, which is then repeated. With entries [3, 9, 4], five
            // reads give 3, 9, 4, 4, 4.
            get
            {
                if (storedResourceCountInList == 0)
                    return 0;

                UInt16 toReturn = storedResourceList[index];

                if (index < storedResourceCountInList - 1)
                    index++;    // get to next position

                return toReturn;
            }
        }

        /// <summary>
        /// Template Method : 
        ///  - build body 
        ///  - send 
        ///  - receive answer 
        /// </summary>
        public bool SendGetStoredResourceList(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool toReturn = true;

                // Clearing the counts before the exchange makes NextStoredResource return 0 if the
                // request fails.
                storedResourceCount = 0;
                storedResourceCountInList = 0;

                index = 0;

                toReturn = SendMessage(theNetStream, br, notificationID, 15000);

                return toReturn;
            }
            catch (IOException ex)
            {
                // The timeout and general-exception paths both log and rethrow after recording the
                // cause in etcpStatus.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetStoredResourceList : Timeout ", ex);
                throw;
            }
            catch (Exception ex)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetStoredResourceList : Exception ", ex);
                throw;
            }
            finally
            {
                // Executes on every exit path, including the rethrows.
                Dispose();
            }
        }

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The zero byte goes first, followed by resourceCountMax in the byte order chosen
            // below.
            bw.Write(reservedByte);

            if (BitConverter.IsLittleEndian)
                bw.WriteLittleEndianUInt16(resourceCountMax);           // all others are <= 255, only this one may be 2 bytes..
            else
                bw.Write(resourceCountMax);                             // all others are <= 255, only this one may be 2 bytes..
        }

        /// <summary>
        /// Reads the total stored count first, then the in-list count that sizes the array, then
        /// one 2-byte number per entry.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
                storedResourceCount = br.ReadLittleEndianUInt16();
            else
                storedResourceCount = br.ReadUInt16();

            if (BitConverter.IsLittleEndian)
                storedResourceCountInList = br.ReadLittleEndianUInt16();
            else
                storedResourceCountInList = br.ReadUInt16();

            // A zero in-list count gives an empty array, and the loop then reads nothing.
            storedResourceList = new UInt16[storedResourceCountInList];

            for (UInt16 i = 0; i < storedResourceCountInList; i++)
            {
                if (BitConverter.IsLittleEndian)
                    storedResourceList[i] = br.ReadLittleEndianUInt16();
                else
                    storedResourceList[i] = br.ReadUInt16();
            }
        }
    }
}

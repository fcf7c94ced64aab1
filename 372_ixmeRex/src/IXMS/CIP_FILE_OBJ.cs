using System;
using telvoTor.ECIP.CIP;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// <b>CIP File Object</b>
    /// </summary>
    public abstract class CIP_FILE_OBJ
    {
        /// <summary>
        /// Method to terminate and check sum calculation
        /// </summary>
        /// <param name="curChkSm">Current check sum calculation</param>
        public static void ChecksumTerminate(ref ushort curChkSm)
        {
            // Completes the checksum by taking its two's complement in 16 bits, so adding the
            // stored sum to the raw byte sum wraps to zero. For example a running sum of 0x1234
            // becomes 0xEDCC, and 0x1234 + 0xEDCC = 0x10000. A running sum of 0 stays 0 after the
            // cast.
            curChkSm = (ushort)(0x10000 - curChkSm);
        }

        /// <summary>
        /// Method to update the checksum
        /// </summary>
        /// <param name="curChkSm">The check sum</param>
        /// <param name="pBuff">pBuff is a pointer a the bytes that are used to update
        /// the check sum.</param>
        public static void ChecksumUpdate(ref ushort curChkSm, byte[] pBuff)
        {
            ushort cur_checksum = curChkSm;

            // Each byte is added unsigned and the ushort wraps silently past 0xFFFF. An empty
            // buffer leaves the checksum unchanged.
            for (uint i = 0; i < pBuff.Length; ++i)
            {
                cur_checksum += pBuff[i];
            }

            curChkSm = cur_checksum;
        }

    }
}

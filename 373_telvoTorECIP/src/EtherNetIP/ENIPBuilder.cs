using System;
using System.Text;

namespace telvoTor.ECIP.EtherNetIP
{
    public static class ENIPBuilder
    {
        /// <summary>
        /// Request data is two little-endian ushorts, 1 and then 0. The session handle and context
        /// start at zero because no session exists yet.
        /// </summary>
        public static ENIPEncap EncodeRegisterSessionRequest()
        {
            ushort num1 = 1;
            ushort num2 = 0;
            byte[] dst = new byte[4];
            int index1 = 0;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(num1), 0, (Array)dst, index1, 2);
            int num3 = index1 + 2;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(num2), 0, (Array)dst, num3, 2);
            return new ENIPEncap()
            {
                Data = dst,
                Command = ENIPEncap.ENIPCommand.RegisterSession,
                Status = ENIPEncap.ENIPStatus.Success,
                SenderContext = 0UL,
                SessionHandle = 0U
            };
        }
    }
}

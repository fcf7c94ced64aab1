/*
 * Creates the encapsulation message that opens a session: a RegisterSession command whose 4-byte
 * payload holds protocol version 1 followed by option flags 0, with the session handle and sender
 * context set to zero.
 */
using System;
using System.Text;

namespace telvoTor.ECIP.EtherNetIP
{
    public static class ENIPBuilder
    {
        public static ENIPEncap EncodeRegisterSessionRequest()
        {
            ushort protocolVersion = 1;
            ushort optionFlags = 0;
            byte[] dst = new byte[4];
            int protocolVersionOffset = 0;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(protocolVersion), 0, (Array)dst, protocolVersionOffset, 2);
            int optionFlagsOffset = protocolVersionOffset + 2;
            Buffer.BlockCopy((Array)BitConverter.GetBytes(optionFlags), 0, (Array)dst, optionFlagsOffset, 2);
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

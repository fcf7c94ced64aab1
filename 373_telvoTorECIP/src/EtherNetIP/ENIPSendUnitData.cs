/*
 * Builds and parses the SendUnitData encapsulation around a common packet format. Encode writes a
 * zero interface handle and a zero timeout ahead of the encoded common packet format. It then
 * wraps this body in a new ENIPEncap with command SendUnitData, keeping the session handle of any
 * Encap already assigned. Decode works on an Encap that was decoded beforehand.
 */
using System;

namespace telvoTor.ECIP.EtherNetIP
{
    internal class ENIPSendUnitData
    {
        ENIPEncap encap;
        ENIPCommonPacketFormat commonPacketFormat;

        public ENIPEncap Encap { get => encap; set => encap = value; }
        public ENIPCommonPacketFormat CommonPacketFormat { get => commonPacketFormat; set => commonPacketFormat = value; }

        public ENIPSendUnitData()
        {
            commonPacketFormat = new ENIPCommonPacketFormat();
        }
        public void Encode()
        {
            int index = 0;
            // Encoding the common packet format first gives the RawData whose length sizes the
            // body; for example, 20 bytes of it make a 26-byte body.
            commonPacketFormat.Encode();

            int length = 4 + 2 + commonPacketFormat.RawData.Length;
            byte[] buf = new byte[length];
            //Interface Handle
            uint interfaceHandle = 0;
            Buffer.BlockCopy(BitConverter.GetBytes(interfaceHandle), 0, buf, index, 4);
            index += 4;
            //Timeout
            UInt16 timeout = 0;
            Buffer.BlockCopy(BitConverter.GetBytes(timeout), 0, buf, index, 2);
            index += 2;
            //Raw Buf
            Buffer.BlockCopy(commonPacketFormat.RawData, 0, buf, index, commonPacketFormat.RawData.Length);

            ENIPEncap encap = new ENIPEncap();
            encap.Data = buf;
            encap.Command = ENIPEncap.ENIPCommand.SendUnitData;
            encap.Status = ENIPEncap.ENIPStatus.Success;
            encap.SenderContext = 0;
            encap.SessionHandle = this.encap != null ? this.encap.SessionHandle : 0;
            encap.Encode();

            // Replaces any encapsulation set earlier, keeping its session handle (0 if none was set).
            this.encap = encap;
        }

        public bool Decode()
        {
            // Any other command returns false without replacing the common packet format.
            if (encap.Command != ENIPEncap.ENIPCommand.SendUnitData)
            {
                return false;
            }

            byte[] buf = encap.Data;
            // The zero interface handle and timeout always take the first 6 bytes, so a shorter
            // body cannot hold them.
            if (buf.Length < 6)
            {
                return false;
            }

            //data
            byte[] data = new byte[buf.Length - 4 - 2];
            // Those 6 leading bytes are skipped rather than stored. The rest goes to a new common
            // packet format, whose Decode decides the result.
            Buffer.BlockCopy(buf, 4 + 2, data, 0, buf.Length - 4 - 2);

            commonPacketFormat = new ENIPCommonPacketFormat();
            commonPacketFormat.RawData = data;
            return commonPacketFormat.Decode();
        }
    }
}

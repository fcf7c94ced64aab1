/*
 * Decodes the target's answer to an ETCP connect request, which holds two 32-bit words: a leading
 * word kept only in nullDword, and the dialog version exposed through DialogVersion.
 */
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal class EtcpConnectAnswerFrame : IBodySerialization
    {
        uint nullDword;
        uint dialogVersion;

        public uint DialogVersion
        {
            get { return this.dialogVersion; }
        }

        public EtcpConnectAnswerFrame()
        {
        }

        public void BuildBodyForNet(BinaryWriter bw)
        {
        }

        /// <summary>
        /// The frame is only ever read, so BuildBodyForNet writes nothing. Each word is read by one
        /// of two methods, chosen by host byte order.
        /// </summary>
        public void ReadBodyFromNet(BinaryReader br)
        {
            if (System.BitConverter.IsLittleEndian)
            {
                nullDword = br.ReadLittleEndianUInt32();
            }
            else
            {
                nullDword = br.ReadUInt32();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                dialogVersion = br.ReadLittleEndianUInt32();
            }
            else
            {
                dialogVersion = br.ReadUInt32();
            }
        }
    }
}

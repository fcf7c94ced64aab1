/*
 * Writes a message body to, and reads it from, binary streams.
 */
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal interface IBodySerialization
    {
        void BuildBodyForNet(BinaryWriter bw);
        void ReadBodyFromNet(BinaryReader br);
    }
}

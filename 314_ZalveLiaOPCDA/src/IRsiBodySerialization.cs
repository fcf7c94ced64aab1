/*
 * A body write and read pair of the same shape, as a distinct type.
 */
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal interface IRsiBodySerialization
    {
        void BuildBodyForNet(BinaryWriter bw);
        void ReadBodyFromNet(BinaryReader br);
    }
}

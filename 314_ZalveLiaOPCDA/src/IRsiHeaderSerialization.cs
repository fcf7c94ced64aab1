/*
 * A header write and read pair with a Boolean read result, as its own type.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal interface IRsiHeaderSerialization
    {
        void BuildHeaderForNet(BinaryWriter bw);
        Boolean ReadHeaderFromNet(BinaryReader br);
    }
}

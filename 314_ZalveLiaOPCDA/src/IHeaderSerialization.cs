/*
 * Writes a header, and reads one back reporting success as a Boolean.
 */
using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal interface IHeaderSerialization
    {
        void BuildHeaderForNet(BinaryWriter bw);
        Boolean ReadHeaderFromNet(BinaryReader br);
    }

}

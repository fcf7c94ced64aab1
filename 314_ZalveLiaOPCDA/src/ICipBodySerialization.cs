/*
 * Same two-method body write and read contract, as a separate type.
 */
using System.IO;

namespace ZalveLia.OPC.DA
{
    internal interface ICipBodySerialization
    {
        void BuildBodyForNet(BinaryWriter bw);
        void ReadBodyFromNet(BinaryReader br);
    }
}

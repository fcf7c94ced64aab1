using System;
using ZalveLia.Opc.Api;
using System.IO;

namespace ZalveLia.OPC.DA
{
    // A serialized ISaNetwork stream
    // same sending function shared by etcp and cip protocols
    // same reception header function, but different reception body function

    internal interface IIsaNetworkStream
    {
        void Write(byte[] buffer, int offset, int size);
        /// <summary>
        /// This returns a detailed check result and takes the expected resource number, while
        /// reading from memory returns only true or false.
        /// </summary>
        IsaReturnedCheck ReadHeaderFromNet(BinaryReader br, IHeaderSerialization theRxHeader, UInt16 theResNumber);
        bool ReadHeaderFromMem(BinaryReader br, IHeaderSerialization theRxHeader);
    }
}

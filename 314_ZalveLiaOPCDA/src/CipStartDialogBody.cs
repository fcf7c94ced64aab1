/*
 * Serializes the body of a start-dialog request and does not parse anything from the reply. Unlike
 * the request classes, it implements ICipBodySerialization directly, so another object has to send
 * it. All of its fields are readonly, so the values fixed by the constructor are the ones written.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipStartDialogBody : ICipBodySerialization
    {
        readonly ushort resourceNumber;
        readonly byte integrityFlag1;
        readonly ushort clientNumber;
        readonly uint dialogVersion;
        readonly byte integrityFlag2;

        /// <summary>
        /// All fields are left at zero, including both flag bytes, which are set to 0xAA only by
        /// the three-argument constructor.
        /// </summary>
        public CipStartDialogBody()
        {
        }

        public CipStartDialogBody(ushort resNum, ushort clientNum, uint dlgVer)
        {
            this.resourceNumber = resNum;
            this.integrityFlag1 = 0xAA;
            this.clientNumber = clientNum;
            this.dialogVersion = dlgVer;
            this.integrityFlag2 = 0xAA;
        }

        /// <summary>
        /// Writes 10 bytes: ushort resource, flag byte, ushort client, uint version and flag byte.
        /// Each multi-byte value's byte order is chosen per host.
        /// </summary>
        public void BuildBodyForNet(BinaryWriter bw)
        {
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.resourceNumber);
            }
            else
            {
                bw.Write(this.resourceNumber);
            }
            bw.Write(this.integrityFlag1);
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.clientNumber);
            }
            else
            {
                bw.Write(this.clientNumber);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.dialogVersion);
            }
            else
            {
                bw.Write(this.dialogVersion);
            }
            bw.Write(this.integrityFlag2);
        }

        /// <summary>
        /// The reply body is not read here.
        /// </summary>
        public void ReadBodyFromNet(BinaryReader br)
        {
        }
    }
}

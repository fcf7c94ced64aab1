/*
 * Wraps an EPath with padded packing behind a 16-bit size that counts the path in 16-bit words.
 * Encode writes that count followed by the path's current RawData. Decode reads the count, checks
 * that the image is long enough, and gives a new EPath the raw path bytes.
 */
using System;
using System.Text;

using telvoTor.Utility;
using telvoTor.ECIP.CIP;

namespace telvoTor.ECIP.EtherNetIP
{
    public class TCPInterfacePhysicalLinkObject
    {
        private byte[] rawData;
        private ushort pathSize;
        private EPath path;

        public byte[] RawData
        {
            set { rawData = value; }
            get { return rawData; }
        }

        public ushort PathSize
        {
            set { pathSize = value; }
            get { return pathSize; }
        }

        public EPath Path
        {
            set { path = value; }
            get { return path; }
        }

        public TCPInterfacePhysicalLinkObject()
        {
            pathSize = 0;
            path = new EPath();
            path.PackingType = EPath.EPathPackingType.Padded;
        }

        public void Encode()
        {
            int offset = 0;
            int bufferSize = 2 + path.RawData.Length;
            byte[] tempBuffer = new byte[bufferSize];

            // The count is the path's byte length halved, so a 6-byte padded path gives 3.
            pathSize = (ushort)(path.RawData.Length / 2);
            Buffer.BlockCopy(BitConverter.GetBytes(pathSize), 0, tempBuffer, offset, 2);
            offset = offset + 2;
            Buffer.BlockCopy(path.RawData, 0, tempBuffer, offset, path.RawData.Length);
            offset = offset + 1;

            rawData = tempBuffer;
        }

        public bool Decode()
        {
            if (rawData.Length < 2) return false;

            int offset = 0;
            pathSize = BitConverter.ToUInt16(rawData, offset);
            offset = offset + 2;
            // The image must hold the 2-byte count plus count × 2 path bytes; any bytes past that
            // are ignored.
            if (rawData.Length < 2 + (pathSize * 2)) return false;
            byte[] tempArray = new byte[(pathSize * 2)];
            Buffer.BlockCopy(rawData, offset, tempArray, 0, pathSize * 2);
            path = new EPath();
            path.PackingType = EPath.EPathPackingType.Padded;
            // The new EPath only receives the padded packing type and its raw bytes; no EPath
            // decode method is called here.
            path.RawData = tempArray;

            return true;
        }
    }
}

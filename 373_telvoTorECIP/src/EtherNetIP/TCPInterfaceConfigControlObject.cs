/*
 * Packs a configuration method code and a DNS-enable flag into one 32-bit control word and unpacks
 * it. The method takes the low three bits and the flag takes position 4. Bit 3 and every bit above
 * position 4 stay clear on Encode and are ignored on Decode.
 */
using telvoTor.Utility;

namespace telvoTor.ECIP.EtherNetIP
{
    public class TCPInterfaceConfigControlObject
    {
        private uint rawData;
        private TCPInterfaceConfigControlMethod configMethod;
        private bool dNSEnable;

        public uint RawData
        {
            set { rawData = value; }
            get { return rawData; }
        }

        public TCPInterfaceConfigControlMethod ConfigMethod
        {
            set { configMethod = value; }
            get { return configMethod; }
        }

        public bool DNSEnable
        {
            set { dNSEnable = value; }
            get { return dNSEnable; }
        }

        public TCPInterfaceConfigControlObject()
        {
            configMethod = TCPInterfaceConfigControlMethod.Static;
            dNSEnable = false;
        }

        public void Encode()
        {
            // Masking with 0x07 keeps method codes 0-7, so a code of 9 would encode as 1.
            uint tempUint = (uint)(((byte)configMethod) & 0x07);

            NumberHelper.SetBitValue(ref tempUint, 4, dNSEnable);

            byte[] tempBuffer = new byte[4];
            uint tempChecksum = ArrayHelper.CalculateCRC32ofArray(tempBuffer);

            rawData = tempUint;
        }

        public bool Decode()
        {
            // Word 0x12 gives method 2, and with bit 4 set DNSEnable comes out true.
            configMethod = (TCPInterfaceConfigControlMethod)(byte)(rawData & 0x07);
            dNSEnable = NumberHelper.CheckBitValue(rawData, 4);

            return true;
        }
    }
}

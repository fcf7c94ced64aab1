/*
 * Packs a configuration status code and four flags into one 32-bit status word and unpacks it
 * again. Encode puts the status in the low four bits and the flags at bit positions 4 to 7,
 * leaving all higher bits clear. Decode reads the same positions from RawData and ignores
 * everything above position 7.
 */
using telvoTor.Utility;

namespace telvoTor.ECIP.EtherNetIP
{
    public class TCIPInterfaceStatusObject
    {
        private uint rawData;
        private TCIPInterfaceStatusConfigStatus status;
        private bool mCastPending;
        private bool interfaceConfigPending;
        private bool aCDStatus;
        private bool aCDFault;

        public uint RawData
        {
            set { rawData = value; }
            get { return rawData; }
        }

        public TCIPInterfaceStatusConfigStatus Status
        {
            set { status = value; }
            get { return status; }
        }

        public bool MCastPending
        {
            set { mCastPending = value; }
            get { return mCastPending; }
        }

        public bool InterfaceConfigPending
        {
            set { interfaceConfigPending = value; }
            get { return interfaceConfigPending; }
        }

        public bool ACDStatus
        {
            set { aCDStatus = value; }
            get { return aCDStatus; }
        }

        public bool ACDFault
        {
            set { aCDFault = value; }
            get { return aCDFault; }
        }

        public TCIPInterfaceStatusObject()
        {
            status = TCIPInterfaceStatusConfigStatus.NotSet;
            mCastPending = false;
            interfaceConfigPending = false;
            aCDStatus = false;
            aCDFault = false;
        }

        public void Encode()
        {
            // Only the low four bits of the status survive, so an enum value of 0x12 would encode
            // as 2.
            uint tempUint = (uint)((byte)status & 0x0F);

            NumberHelper.SetBitValue(ref tempUint, 4, mCastPending);
            NumberHelper.SetBitValue(ref tempUint, 5, interfaceConfigPending);
            NumberHelper.SetBitValue(ref tempUint, 6, aCDStatus);
            NumberHelper.SetBitValue(ref tempUint, 7, aCDFault);

            rawData = tempUint;
        }

        public bool Decode()
        {
            // If NumberHelper counts position 0 as the lowest bit, RawData 0x35 gives status 5
            // with bits 4 and 5 set, so MCastPending and InterfaceConfigPending come out true and
            // the two ACD flags false.
            status = (TCIPInterfaceStatusConfigStatus)(byte)(rawData & 0x0F);
            mCastPending = NumberHelper.CheckBitValue(rawData, 4);
            interfaceConfigPending = NumberHelper.CheckBitValue(rawData, 5);
            aCDStatus = NumberHelper.CheckBitValue(rawData, 6);
            aCDFault = NumberHelper.CheckBitValue(rawData, 7);

            return true;
        }
    }
}

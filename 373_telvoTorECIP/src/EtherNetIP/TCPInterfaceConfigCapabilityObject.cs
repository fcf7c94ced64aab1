/*
 * Holds eight capability flags and packs them into bit positions 0 to 7 of one 32-bit word, in the
 * order the fields are declared. Encode rebuilds RawData from zero each time, so only those eight
 * positions can ever be set. Decode reads the same positions and ignores the rest. Both directions
 * use NumberHelper with the same index for each flag, so a word made by Encode decodes to the same
 * flags.
 */
using telvoTor.Utility;

namespace telvoTor.ECIP.EtherNetIP
{
    public class TCPInterfaceConfigCapabilityObject
    {
        /// <summary>
        /// Packed word; the constructor does not set it, so it stays 0 until Encode runs or a
        /// caller assigns it.
        /// </summary>
        private uint rawData;
        private bool bootPClient;
        private bool dNSClient;
        private bool dHCPClient;
        private bool dHCPDNSUpdate;
        private bool configSettable;
        private bool hardwareConfigrable;
        private bool configRequiresReset;
        private bool aCDCapable;

        public uint RawData
        {
            set { rawData = value; }
            get { return rawData; }
        }

        public bool BootPClient
        {
            set { bootPClient = value; }
            get { return bootPClient; }
        }

        public bool DNSClient
        {
            set { dNSClient = value; }
            get { return dNSClient; }
        }

        public bool DHCPClient
        {
            set { dHCPClient = value; }
            get { return dHCPClient; }
        }

        public bool DHCPDNSUpdate
        {
            set { dHCPDNSUpdate = value; }
            get { return dHCPDNSUpdate; }
        }

        public bool ConfigSettable
        {
            set { configSettable = value; }
            get { return configSettable; }
        }

        public bool HardwareConfigrable
        {
            set { hardwareConfigrable = value; }
            get { return hardwareConfigrable; }
        }

        public bool ConfigRequiresReset
        {
            set { configRequiresReset = value; }
            get { return configRequiresReset; }
        }

        public bool ACDCapable
        {
            set { aCDCapable = value; }
            get { return aCDCapable; }
        }

        public TCPInterfaceConfigCapabilityObject()
        {
            bootPClient = false;
            dNSClient = false;
            dHCPClient = false;
            dHCPDNSUpdate = false;
            configSettable = false;
            hardwareConfigrable = false;
            configRequiresReset = false;
            aCDCapable = false;
        }

        public void Encode()
        {
            // Starting from 0 means a flag cleared since the last Encode is really clear in the
            // new word, not carried over from the old RawData.
            uint tempUint = 0;

            // Taking position 0 as the lowest bit: BootPClient, DHCPClient and ConfigSettable true
            // with the others false set positions 0, 2 and 4, which gives 1 + 4 + 16 = 0x15.
            NumberHelper.SetBitValue(ref tempUint, 0, bootPClient);
            NumberHelper.SetBitValue(ref tempUint, 1, dNSClient);
            NumberHelper.SetBitValue(ref tempUint, 2, dHCPClient);
            NumberHelper.SetBitValue(ref tempUint, 3, dHCPDNSUpdate);
            NumberHelper.SetBitValue(ref tempUint, 4, configSettable);
            NumberHelper.SetBitValue(ref tempUint, 5, hardwareConfigrable);
            NumberHelper.SetBitValue(ref tempUint, 6, configRequiresReset);
            NumberHelper.SetBitValue(ref tempUint, 7, aCDCapable);

            rawData = tempUint;
        }

        /// <summary>
        /// Always returns true: every 32-bit value is accepted, and bits above position 7 are not
        /// examined.
        /// </summary>
        public bool Decode()
        {
            bootPClient = NumberHelper.CheckBitValue(rawData, 0);
            dNSClient = NumberHelper.CheckBitValue(rawData, 1);
            dHCPClient = NumberHelper.CheckBitValue(rawData, 2);
            dHCPDNSUpdate = NumberHelper.CheckBitValue(rawData, 3);
            configSettable = NumberHelper.CheckBitValue(rawData, 4);
            hardwareConfigrable = NumberHelper.CheckBitValue(rawData, 5);
            configRequiresReset = NumberHelper.CheckBitValue(rawData, 6);
            aCDCapable = NumberHelper.CheckBitValue(rawData, 7);

            return true;
        }
    }
}

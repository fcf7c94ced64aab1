/*
 * Assembles and parses a full TCP/IP interface image made of three 32-bit words (status,
 * capability, control), a physical link path, the interface configuration and a host name. Encode
 * has every child encode itself, then joins the three words and the children's RawData arrays in
 * that order. Decode takes the pieces off the front of RawData and uses the path size word to find
 * where the path ends. It hands the rest to the configuration object, then finds where the host
 * name starts by re-encoding the decoded domain name. Decode replaces each child with a new
 * instance, so references taken before a decode do not reflect its result.
 */
using System;
using System.Text;

using telvoTor.Utility;

namespace telvoTor.ECIP.EtherNetIP
{
    public class TCPInterfaceObject
    {
        private byte[] rawData;
        private TCIPInterfaceStatusObject status;
        private TCPInterfaceConfigCapabilityObject configurationCapability;
        private TCPInterfaceConfigControlObject configurationControl;
        private TCPInterfacePhysicalLinkObject physicalLink;
        private TCPInterfaceConfigObject configuration;
        private string hostName;

        public byte[] RawData
        {
            set { rawData = value; }
            get { return rawData; }
        }

        public TCIPInterfaceStatusObject Status
        {
            set { status = value; }
            get { return status; }
        }

        public TCPInterfaceConfigCapabilityObject ConfigurationCapability
        {
            set { configurationCapability = value; }
            get { return configurationCapability; }
        }

        public TCPInterfaceConfigControlObject ConfigurationControl
        {
            set { configurationControl = value; }
            get { return configurationControl; }
        }

        public TCPInterfacePhysicalLinkObject PhysicalLink
        {
            set { physicalLink = value; }
            get { return physicalLink; }
        }

        public TCPInterfaceConfigObject Configuration
        {
            set { configuration = value; }
            get { return configuration; }
        }

        public string HostName
        {
            set { hostName = value; }
            get { return hostName; }
        }

        public TCPInterfaceObject()
        {
            status = new TCIPInterfaceStatusObject();
            configurationCapability = new TCPInterfaceConfigCapabilityObject();
            configurationControl = new TCPInterfaceConfigControlObject();
            physicalLink = new TCPInterfacePhysicalLinkObject();
            configuration = new TCPInterfaceConfigObject();
            hostName = "";
        }

        public void Encode()
        {
            int offset = 0;
            // Physical link and configuration must be encoded before the size is computed, because
            // bufferSize depends on the lengths of their fresh RawData arrays.
            physicalLink.Encode();
            configuration.Encode();
            // The 12 covers the three 32-bit words; a 4-byte path (2 + 4 = 6 bytes of link data),
            // a 24-byte configuration and an 8-byte host name give 12 + 6 + 24 + 8 = 50.
            int bufferSize = 12 + physicalLink.RawData.Length + configuration.RawData.Length + ArrayHelper.StringToArray(hostName).Length;
            byte[] tempBuffer = new byte[bufferSize];

            status.Encode();
            Buffer.BlockCopy(BitConverter.GetBytes(status.RawData), 0, tempBuffer, offset, 4);
            offset = offset + 4;
            configurationCapability.Encode();
            Buffer.BlockCopy(BitConverter.GetBytes(configurationCapability.RawData), 0, tempBuffer, offset, 4);
            offset = offset + 4;
            configurationControl.Encode();
            Buffer.BlockCopy(BitConverter.GetBytes(configurationControl.RawData), 0, tempBuffer, offset, 4);
            offset = offset + 4;
            physicalLink.Encode();
            Buffer.BlockCopy(physicalLink.RawData, 0, tempBuffer, offset, physicalLink.RawData.Length);
            offset = offset + physicalLink.RawData.Length;
            configuration.Encode();
            Buffer.BlockCopy(configuration.RawData, 0, tempBuffer, offset, configuration.RawData.Length);
            offset = offset + configuration.RawData.Length;
            byte[] tempArray = ArrayHelper.StringToArray(hostName); ;
            Buffer.BlockCopy(tempArray, 0, tempBuffer, offset, tempArray.Length);
            offset = offset + tempArray.Length;

            rawData = tempBuffer;
        }

        public bool Decode()
        {
            // Images under 38 bytes are rejected outright; later checks cover the variable-length
            // parts.
            if (rawData.Length < 38) return false;

            int offset = 0;

            status = new TCIPInterfaceStatusObject();
            status.RawData = BitConverter.ToUInt32(rawData, offset);
            status.Decode();
            offset = offset + 4;
            configurationCapability = new TCPInterfaceConfigCapabilityObject();
            configurationCapability.RawData = BitConverter.ToUInt32(rawData, offset);
            configurationCapability.Decode();
            offset = offset + 4;
            configurationControl = new TCPInterfaceConfigControlObject();
            configurationControl.RawData = BitConverter.ToUInt32(rawData, offset);
            configurationControl.Decode();
            offset = offset + 4;
            // The path size counts 16-bit words, so the link section is the 2-byte count plus
            // twice that many bytes: a count of 3 takes 8 bytes.
            int tempCount = BitConverter.ToUInt16(rawData, offset);
            // Returns false when the declared path runs past the end, by which point status,
            // capability and control have already been replaced.
            if (rawData.Length < offset + (tempCount * 2) + 2) return false;
            byte[] tempArray = new byte[(tempCount * 2) + 2];
            Buffer.BlockCopy(rawData, offset, tempArray, 0, tempArray.Length);
            physicalLink = new TCPInterfacePhysicalLinkObject();
            physicalLink.RawData = tempArray;
            physicalLink.Decode();
            offset = offset + tempArray.Length;
            if (rawData.Length < offset + 22) return false;
            configuration = new TCPInterfaceConfigObject();
            // The configuration object receives every byte after the path, host name included, and
            // parses only its own fields from the front.
            tempArray = new byte[rawData.Length - offset];
            Buffer.BlockCopy(rawData, offset, tempArray, 0, tempArray.Length);
            configuration.RawData = tempArray;
            configuration.Decode();

            // The configuration decode does not report where it stopped, so the host name's start
            // is recomputed as 20 fixed bytes plus the re-encoded domain name. This lines up only
            // if StringToArray yields the same byte count that StringFromArray consumed.
            offset = offset + 20 + ArrayHelper.StringToArray(configuration.DomainName).Length;
            // Fewer than two bytes left means no host name: hostName keeps its previous value and
            // the decode still counts as a success.
            if (rawData.Length < offset + 2) return true;

            hostName = ArrayHelper.StringFromArray(rawData, ref offset);

            return true;
        }
    }
}

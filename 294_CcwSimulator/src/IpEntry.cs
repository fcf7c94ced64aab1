/*
 * Describes one IP address of a network adapter, both as display text and as packed integers. The
 * adapter constructor reads the adapter's MAC, first gateway and the subnet mask matching the
 * address, and converts each to an unsigned integer. The description-only constructor leaves those
 * numbers at zero. ToString returns the list text: the address plus a description cut to 60
 * characters.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace Ccw.Simulator
{
    public class IpEntry
    {
        private const int LenLimit = 60;
        private const int MacBytesCount = 6;
        private const int IpBytesCount = 4;
        private const int ByteMaxValue = 256;

        public IPAddress Ip { get; private set; }
        public string Description { get; private set; }
        public string Display { get; private set; }
        public UInt64 MacAddress { get; private set; }
        public UInt32 Gateway { get; private set; }
        public UInt32 IpValue { get; private set; }
        public UInt32 SubnetMask { get; private set; }

        public IpEntry(IPAddress ip, NetworkInterface ni)
        {
            Ip = ip;
            ni.GetIPProperties().GetIPv4Properties();
            MacAddress = GetMacAddress(ni);
            IpValue = ConvertIpStringToInt(ip.ToString());
            Gateway = GetGateway(ni);
            SubnetMask = GetSubnetMask(ni);
            Description = ni.Description;
            Display = GetDisplayValue(ip, ni.Description);
        }

        public IpEntry(IPAddress ip, string description)
        {
            Ip = ip;
            Description = description;
            Display = GetDisplayValue(ip, description);
        }

        public override string ToString()
        {
            return Display;
        }

        /// <summary>
        /// Packs six bytes with the first byte lowest: 01-02-03-04-05-06 gives 0x060504030201; any
        /// other length returns 0.
        /// </summary>
        private UInt64 GetMacAddress(NetworkInterface ni)
        {
            UInt64 address = 0;
            UInt64 multiple = 1;
            byte[] bytes = ni.GetPhysicalAddress().GetAddressBytes();
            if (bytes.Length == MacBytesCount)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    address += bytes[i] * multiple;
                    multiple *= ByteMaxValue;
                }
            }

            return address;
        }

        /// <summary>
        /// Takes the mask of the unicast entry equal to Ip; 0 if the adapter lists no such address.
        /// </summary>
        private UInt32 GetSubnetMask(NetworkInterface ni)
        {
            foreach (UnicastIPAddressInformation ipInfo in ni.GetIPProperties().UnicastAddresses)
            {
                if (ipInfo.Address.Equals(Ip))
                {
                    return ConvertIpStringToInt(ipInfo.IPv4Mask.ToString());
                }
            }

            return 0;
        }

        /// <summary>
        /// Only the first gateway is used; an adapter without one gives 0.
        /// </summary>
        private UInt32 GetGateway(NetworkInterface ni)
        {
            foreach (GatewayIPAddressInformation ipInfo in ni.GetIPProperties().GatewayAddresses)
            {
                return ConvertIpStringToInt(ipInfo.Address.ToString());
            }

            return 0;
        }

        private UInt32 ConvertIpStringToInt(string ipString)
        {
            UInt32 ret = 0;
            UInt32 multiple = 1;
            string[] ipParts = ipString.Split('.');
            if (ipParts.Length == IpBytesCount)
            {
                for (int i = ipParts.Length - 1; i >= 0; i--)
                {
                    ret += UInt32.Parse(ipParts[i]) * multiple;
                    multiple *= ByteMaxValue;
                }
            }

            return ret;
        }

        private string GetDisplayValue(IPAddress ip, string description)
        {
            string ipString = ip.ToString();
            // A description over 60 characters is cut to its first 60 and marked with an ellipsis.
            if (description.Length > LenLimit)
            {
                return string.Format("{0} - {1}...", ipString, description.Substring(0, LenLimit));
            }

            return string.Format("{0} - {1}", ipString, description);
        }
    }
}

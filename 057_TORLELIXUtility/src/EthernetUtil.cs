namespace TORLELIX.Utility
{
    #region References
    using System;

    #endregion

    /// <summary>
    /// Ethernet utility allowing verifying ethernet parameters like
    /// IP address, subnet mask and gateway.
    /// </summary>
    public static class EthernetUtil
    {
        #region Constants
        /// <summary>
        /// Required count of fields of IP address and subnet mask.
        /// </summary>
        public const int IPFieldNumer = 4;

        /// <summary>
        /// The first field value of multicast ip address class D.
        /// </summary>
        public const int MulticastIPFirstField = 224;

        /// <summary>
        /// The max value of first field of class A IP address.
        /// </summary>
        private const int ClassAIPMaxValue = 127;

        /// <summary>
        /// The max value of first field of class B IP address.
        /// </summary>
        private const int ClassBIPMaxValue = 191;

        /// <summary>
        /// The max value of first field of class C IP address.
        /// </summary>
        private const int ClassCIPMaxValue = 223;

        /// <summary>
        /// The Invalid address first field.
        /// </summary>
        public const string LocalAddressFirstField = @"127";

        /// <summary>
        /// The invalid address field.
        /// </summary>
        public const string IPFieldZero = @"0";

        /// <summary>
        /// The invalid address field.
        /// </summary>
        public const string IPLastFieldInvalidMax = @"255";

        /// <summary>
        /// The invalid broadcast IP address.
        /// </summary>
        public const string BroadcastIP = @"255.255.255.255";

        /// <summary>
        /// The invalid allzero IP address.
        /// </summary>
        public const string ZeroIP = @"0.0.0.0";

        /// <summary>
        /// The first field of the DHCPAuto IP address.
        /// </summary>
        public const string DHCPAutoIPFirstField = @"169";

        /// <summary>
        /// The second field of the DHCPAuto IP address.
        /// </summary>
        public const string DHCPAutoIPSecondField = @"254";

        /// <summary>
        /// The subnet mask for class A IP address.
        /// </summary>
        public const string ClassASubnetMask = @"255.0.0.0";

        /// <summary>
        /// The subnet mask for class B IP address.
        /// </summary>
        public const string ClassBSubnetMask = @"255.255.0.0";

        /// <summary>
        /// The subnet mask for class C IP address.
        /// </summary>
        public const string ClassCSubnetMask = @"255.255.255.0";

        /// <summary>
        /// The subnet mask for class D IP address.
        /// </summary>
        public const string ClassDSubnetMask = @"240.0.0.0";

        /// <summary>
        /// The splip char  of the the string.
        /// </summary>
        private const char AddressSplitChar = '.';

        #endregion

        #region VerifyIP
        /// <summary>
        /// Verify the ip address format not match rule.
        /// </summary>
        /// <param name="ipAddress">Ip address string.</param>
        /// <returns>true if valid.</returns>
        public static bool VerifyIP(string ipAddress)
        {
            if (string.IsNullOrWhiteSpace(ipAddress))
            {
                return false;
            }

            var ipAddressFields = ipAddress.Split(AddressSplitChar);
            Collections.ReplaceAll(ipAddressFields, string.IsNullOrWhiteSpace, IPFieldZero);

            // Any field count other than four throws rather than returning false.
            if (ipAddressFields.Length == IPFieldNumer)
            {
                // 127.0.0.1 is reserved for loopback;
                // 224.0.0.0 to 224.0.0.255 are reserved for local purposes.
                // ipAddressFields[0] ==   0 is reserved for default rule for routing
                // IPs ending in 255 or 0 are broadcast or reserved
                // Check for broadcast IP -- 255.255.255.255
                // Check for all zero IP --0.0.0.0
                // DHCPAutoIPFirstField = @"169", DHCPAutoIPSecondField         = @"254" -- do not have DHCP so assign an Automatic IP
                if (ipAddressFields[0].EqualsOrdinal(LocalAddressFirstField)
                    || ConvertUtil.UInt16Parse(ipAddressFields[0]) >= MulticastIPFirstField
                    || ipAddressFields[0].EqualsOrdinal(IPFieldZero)
                    || ipAddressFields[3].EqualsOrdinal(IPFieldZero)
                    || ipAddressFields[3].EqualsOrdinal(IPLastFieldInvalidMax)
                    || ipAddress.EqualsOrdinal(BroadcastIP)
                    || ipAddress.EqualsOrdinal(ZeroIP)
                    || ipAddressFields[0].EqualsOrdinal(DHCPAutoIPFirstField) && ipAddressFields[1].EqualsOrdinal(DHCPAutoIPSecondField))
                {
                    return false;
                }

                return true;
            }

            throw new Exception("Can't parse the IP Address correctly.");
        }
        #endregion  // VerifyIP

        #region VerfiySubnetMask
        /// <summary>
        /// Verify the subnet mask.
        /// </summary>
        /// <param name="subnetMask">Subnet mask string.</param>
        /// <returns>true if valid.</returns>
        public static bool VerifySubnetMask(string subnetMask)
        {
            if (string.IsNullOrWhiteSpace(subnetMask))
            {
                return false;
            }

            // Only the exact broadcast text is rejected; any other non-empty string is accepted.
            return subnetMask != BroadcastIP;
        }
        #endregion

        #region VerifyGateway
        /// <summary>
        /// Verify gateway.
        /// </summary>
        /// <param name="ipAddress">Ip address string.</param>
        /// <param name="subnetMask">Subnet mask string.</param>
        /// <param name="gateway">Gateway string.</param>
        /// <returns>true if valid.</returns>
        public static bool VerifyGateway(string ipAddress, string subnetMask, string gateway)
        {
            if (string.IsNullOrWhiteSpace(ipAddress) || string.IsNullOrWhiteSpace(subnetMask) || string.IsNullOrWhiteSpace(gateway))
            {
                return false;
            }

            UInt32 ipAddressUint;
            UInt32 subnetMaskUint;
            UInt32 gatewayUint;
            ipAddressUint = ConvertUtil.ConvertIPStringToUINT(ipAddress);
            subnetMaskUint = ConvertUtil.ConvertIPStringToUINT(subnetMask);
            gatewayUint = ConvertUtil.ConvertIPStringToUINT(gateway);

            // A zero gateway means no gateway is used and is always accepted, before any other
            // test.
            if (gatewayUint == 0)
            {
                return true;
            }

            if (subnetMaskUint == 0)
            {
                subnetMaskUint = AutoGenerateSubnetMask(ipAddress);
            }

            // Parse it manually since it is not for form with dot.
            var gatewayFields = gateway.Split(AddressSplitChar);
            Collections.ReplaceAll(gatewayFields, string.IsNullOrWhiteSpace, IPFieldZero);

            if (gatewayFields.Length == IPFieldNumer)
            {
                // true when the ipAddress and gateway do not belong to the same subnet
                bool isSameSubnet = (ipAddressUint & subnetMaskUint) != (gatewayUint & subnetMaskUint);

                if (gatewayFields[0].EqualsOrdinal(LocalAddressFirstField)
                    || ConvertUtil.UInt16Parse(gatewayFields[0]) > MulticastIPFirstField
                    || gateway.EqualsOrdinal(BroadcastIP)
                    || gatewayFields[0].EqualsOrdinal(DHCPAutoIPFirstField) && gatewayFields[1].EqualsOrdinal(DHCPAutoIPSecondField)
                    || isSameSubnet
                    || gatewayFields[0].EqualsOrdinal(IPFieldZero))
                {
                    return false;
                }

                return true;
            }
            else
            {
                throw new Exception("Can't parse the gateway correctly.");
            }
        }
        #endregion  // VerifyGateway

        #region AutoGenerateSubnetMask
        /// <summary>
        /// Auto generate subnet mask.
        /// </summary>
        /// <param name="ipAddress">Ip address string. </param>
        /// <returns> unsigned integer.</returns>
        public static UInt32 AutoGenerateSubnetMask(string ipAddress)
        {
            var ipFields = ipAddress.Split(AddressSplitChar);

            if (ipFields.Length == IPFieldNumer)
            {
                // An empty first field is treated as zero and maps to the class A mask.
                if (string.IsNullOrWhiteSpace(ipFields[0]))
                {
                    return ConvertUtil.ConvertIPStringToUINT(ClassASubnetMask);
                }

                var firstFieldValue = ConvertUtil.Int32Parse(ipFields[0]);
                // Ranges: 0 to 127 class A, 128 to 191 class B, 192 to 223 class C, 224 and above
                // the class D mask.
                if (firstFieldValue >= 0 && firstFieldValue <= ClassAIPMaxValue)
                {
                    return ConvertUtil.ConvertIPStringToUINT(ClassASubnetMask);
                }
                else if (firstFieldValue <= ClassBIPMaxValue)
                {
                    return ConvertUtil.ConvertIPStringToUINT(ClassBSubnetMask);
                }
                else if (firstFieldValue <= ClassCIPMaxValue)
                {
                    return ConvertUtil.ConvertIPStringToUINT(ClassCSubnetMask);
                }
                else
                {
                    return ConvertUtil.ConvertIPStringToUINT(ClassDSubnetMask);
                }
            }

            throw new Exception("Can't parse the IP Address correctly.");
        }
        #endregion  // AutoGenerateSubnetMask
    }
}

/*
 * Holds a router's live values as nullable fields: a network status plus config and actual forms
 * of the single-byte address, IP address, subnet mask, gateway address and address source. Every
 * setter runs FailIfImmutable before writing. Equals compares only the groups selected by the
 * RecordTypes flags, config fields under ConfigNvsData and status with actual fields under
 * VolatileData, while GetHashCode mixes all eleven values and CloneUnfrozenOverride copies each
 * one into a new record.
 */
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
namespace LORLEVEX.Model.DPI.Router
{
    public class RouterLiveData : RecordInfo
    {
        /// <summary>
        /// Like every nullable field in this class, it stays null until a setter assigns it.
        /// </summary>
        private DpiNetworkStatusOptions? m_networkStatus;
        public DpiNetworkStatusOptions? NetworkStatus
        {
            [DebuggerStepThrough]
            get { return m_networkStatus; }
            set
            {
                FailIfImmutable();
                m_networkStatus = value;
            }
        }
        private byte? m_configSingleByteAddress;
        private byte? m_actualSingleByteAddress;
        /// <summary>
        /// ConfigIpAddress is backed by m_configurationIpAddress; the other properties use the m_
        /// prefix plus the property name.
        /// </summary>
        private IPv4Address? m_configurationIpAddress;
        private IPv4Address? m_actualIpAddress;
        private IPv4Address? m_configSubnetMask;
        private IPv4Address? m_actualSubnetMask;
        private IPv4Address? m_configGatewayAddress;
        private IPv4Address? m_actualGatewayAddress;
        private AddressSource? m_configAddressSource;
        private AddressSource? m_actualAddressSource;


        public byte? ConfigSingleByteAddress
        {
            [DebuggerStepThrough]
            get { return m_configSingleByteAddress; }
            set
            {
                FailIfImmutable();
                m_configSingleByteAddress = value;
            }
        }

        public byte? ActualSingleByteAddress
        {
            [DebuggerStepThrough]
            get { return m_actualSingleByteAddress; }
            set
            {
                FailIfImmutable();
                m_actualSingleByteAddress = value;
            }
        }

        public IPv4Address? ConfigIpAddress
        {
            [DebuggerStepThrough]
            get { return m_configurationIpAddress; }
            set
            {
                FailIfImmutable();
                m_configurationIpAddress = value;
            }
        }

        public IPv4Address? ActualIpAddress
        {
            [DebuggerStepThrough]
            get { return m_actualIpAddress; }
            set
            {
                FailIfImmutable();
                m_actualIpAddress = value;
            }
        }

        public IPv4Address? ConfigSubnetMask
        {
            [DebuggerStepThrough]
            get { return m_configSubnetMask; }
            set
            {
                FailIfImmutable();
                m_configSubnetMask = value;
            }
        }

        public IPv4Address? ActualSubnetMask
        {
            [DebuggerStepThrough]
            get { return m_actualSubnetMask; }
            set
            {
                FailIfImmutable();
                m_actualSubnetMask = value;
            }
        }

        public IPv4Address? ConfigGatewayAddress
        {
            [DebuggerStepThrough]
            get { return m_configGatewayAddress; }
            set
            {
                FailIfImmutable();
                m_configGatewayAddress = value;
            }
        }

        public IPv4Address? ActualGatewayAddress
        {
            [DebuggerStepThrough]
            get { return m_actualGatewayAddress; }
            set
            {
                FailIfImmutable();
                m_actualGatewayAddress = value;
            }
        }

        public AddressSource? ConfigAddressSource
        {
            [DebuggerStepThrough]
            get { return m_configAddressSource; }
            set
            {
                FailIfImmutable();
                m_configAddressSource = value;
            }
        }

        public AddressSource? ActualAddressSource
        {
            [DebuggerStepThrough]
            get { return m_actualAddressSource; }
            set
            {
                FailIfImmutable();
                m_actualAddressSource = value;
            }
        }

        /// <summary>
        /// Nullable values compare with lifted ==: two nulls are equal, and null against a value is
        /// unequal. Example: with recordType ConfigNvsData, two records whose ConfigIpAddress is
        /// null on both sides pass that check, while null on one side and a set address on the
        /// other fail it.
        /// </summary>
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var otherData = obj as RouterLiveData;

            // A null obj, or one that is not a RouterLiveData, makes the as-cast yield null, so
            // the result is false.
            if (otherData.IsNull())
                return false;

            var retVal = true;

            // With both flags set all eleven fields are checked; with neither flag set, any two
            // RouterLiveData records compare equal.
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                retVal &= ConfigSingleByteAddress == otherData.ConfigSingleByteAddress;
                retVal &= ConfigIpAddress == otherData.ConfigIpAddress;
                retVal &= ConfigGatewayAddress == otherData.ConfigGatewayAddress;
                retVal &= ConfigSubnetMask == otherData.ConfigSubnetMask;
                retVal &= ConfigAddressSource == otherData.ConfigAddressSource;
            }
            if (recordType.HasFlag(RecordTypes.VolatileData))
            {
                // NetworkStatus sits in the volatile group with the actual fields, so a
                // ConfigNvsData-only comparison ignores it.
                retVal &= NetworkStatus == otherData.NetworkStatus;
                retVal &= ActualSingleByteAddress == otherData.ActualSingleByteAddress;
                retVal &= ActualIpAddress == otherData.ActualIpAddress;
                retVal &= ActualGatewayAddress == otherData.ActualGatewayAddress;
                retVal &= ActualSubnetMask == otherData.ActualSubnetMask;
                retVal &= ActualAddressSource == otherData.ActualAddressSource;
            }

            return retVal;
        }

        public override int GetHashCode()
        {
            // The hash covers both the config and the volatile group regardless of which flags a
            // later Equals call uses.
            return IntHashAlgorithm.GetHashCode
                (
                ActualGatewayAddress,
                ActualIpAddress,
                ActualSingleByteAddress,
                ActualSubnetMask,
                ConfigGatewayAddress,
                ConfigIpAddress,
                ConfigAddressSource,
                ConfigSingleByteAddress,
                ConfigSubnetMask,
                ActualAddressSource,
                NetworkStatus
                );
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // The initializer assigns through the public setters, so it depends on FailIfImmutable
            // allowing writes on a freshly created record; NetworkStatus and every config and
            // actual field are carried over, eleven values in all.
            return new RouterLiveData()
            {
                ActualGatewayAddress = ActualGatewayAddress,
                ActualIpAddress = ActualIpAddress,
                ActualSingleByteAddress = ActualSingleByteAddress,
                ActualSubnetMask = ActualSubnetMask,
                ConfigGatewayAddress = ConfigGatewayAddress,
                ConfigIpAddress = ConfigIpAddress,
                ConfigAddressSource = ConfigAddressSource,
                ConfigSingleByteAddress = ConfigSingleByteAddress,
                ConfigSubnetMask = ConfigSubnetMask,
                ActualAddressSource = ActualAddressSource,
                NetworkStatus = NetworkStatus
            };
        }
    }
}

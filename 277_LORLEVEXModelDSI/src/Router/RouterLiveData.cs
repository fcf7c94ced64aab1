/*
 * Stores a router's configured and actual addressing side by side: single-byte address, IP
 * address, subnet mask, gateway and address source. Each value is nullable and starts null. Every
 * setter calls FailIfImmutable, so fields can change only before the record is frozen. Equals
 * compares only the groups selected by the RecordTypes flags, while GetHashCode and
 * CloneUnfrozenOverride cover all ten fields.
 */
namespace LORLEVEX.Model.DSI.Router
{
    using System;
    using System.Diagnostics;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;
    using LORLEVEX.Model.StdDrive.Router;

    public class RouterLiveData : RecordInfo
    {
        #region private variables
        /// <summary>
        /// Each value is kept as a Config and Actual pair of the same type. All ten fields start
        /// null until a setter assigns them.
        /// </summary>
        private byte? m_configSingleByteAddress = null;
        private byte? m_actualSingleByteAddress = null;
        private IPv4Address? m_configIpAddress = null;
        private IPv4Address? m_actualIpAddress = null;
        private IPv4Address? m_configSubnetMask = null;
        private IPv4Address? m_actualSubnetMask = null;
        private IPv4Address? m_configGatewayAddress = null;
        private IPv4Address? m_actualGatewayAddress = null;
        private AddressSource? m_configAddressSource = null;
        private AddressSource? m_actualAddressSource = null;
        #endregion

        /// <summary>
        /// Every property follows the same pattern: the getter returns its field, and the setter
        /// throws through FailIfImmutable once the record is frozen.
        /// </summary>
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
            get { return m_configIpAddress; }
            set
            {
                FailIfImmutable(); 
                m_configIpAddress = value;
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

        #region Methods
        /// <summary>
        /// Returns false when obj is null or not a RouterLiveData. With neither flag set, any two
        /// RouterLiveData objects compare equal.
        /// </summary>
        public override Boolean Equals(RecordInfo obj, RecordTypes recordType)
        {
            RouterLiveData compareAgainst = obj as RouterLiveData;
            if (compareAgainst.IsNull())
                return false;

            // Starts true and is only narrowed by &=, so a single mismatch in a selected group
            // makes the result false.
            Boolean result = true;

            // HasFlag needs every bit of the flag present in recordType. The five Config fields
            // count only for ConfigNvsData: records that differ only in ActualIpAddress are equal
            // when recordType holds ConfigNvsData alone.
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                // This is lifted nullable equality: two nulls are equal, and a null against a
                // value is not.
                result &= ConfigSingleByteAddress == compareAgainst.ConfigSingleByteAddress;
                result &= ConfigIpAddress == compareAgainst.ConfigIpAddress;
                result &= ConfigGatewayAddress == compareAgainst.ConfigGatewayAddress;
                result &= ConfigSubnetMask == compareAgainst.ConfigSubnetMask;
                result &= ConfigAddressSource == compareAgainst.ConfigAddressSource;
            }

            // The Actual values count only when recordType contains every bit of AllLiveData.
            if (recordType.HasFlag(RecordTypes.AllLiveData))
            {
                result &= ActualSingleByteAddress == compareAgainst.ActualSingleByteAddress;
                result &= ActualIpAddress == compareAgainst.ActualIpAddress;
                result &= ActualGatewayAddress == compareAgainst.ActualGatewayAddress;
                result &= ActualSubnetMask == compareAgainst.ActualSubnetMask;
                result &= ActualAddressSource == compareAgainst.ActualAddressSource;
            }

            return result;
        }
        #endregion

        #region Standard Overrides
        /// <summary>
        /// All ten fields are hashed whatever flags Equals used, so two records that are equal
        /// under a narrower recordType can still hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(ActualGatewayAddress,
                                                ActualIpAddress,
                                                ActualSingleByteAddress,
                                                ActualSubnetMask,
                                                ConfigGatewayAddress,
                                                ConfigIpAddress,
                                                ConfigAddressSource,
                                                ConfigSingleByteAddress,
                                                ConfigSubnetMask,
                                                ActualAddressSource);
        }

        /// <summary>
        /// Copies all ten fields into a new record through its setters, which pass FailIfImmutable
        /// because the new record is not frozen.
        /// </summary>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            RouterLiveData clone = new RouterLiveData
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
                ActualAddressSource = ActualAddressSource
            };

            return clone;
        }
        #endregion
    }
}

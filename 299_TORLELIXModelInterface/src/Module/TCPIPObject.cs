using System;

using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface.Module
{
    /// <summary>
    /// TCPIP Obj
    /// </summary>
    public class TCPIPObject
    {
        #region Contructor

        /// <summary>
        /// Initializes a new instance of the TCPIPObj class.
        /// </summary>
        /// <param name="cipObj">Cip obj.</param>
        public TCPIPObject(IConfigObject cipObj)
        {
            this.CIPObj = cipObj;
        }

        #endregion
        
        #region Member Variables
        
        /// <summary>
        /// Gets or sets the CIP obj.
        /// </summary>
        /// <value>The CIP obj.</value>
        public IConfigObject CIPObj 
        {
            get
            {
                return cipObjValue_;
            }
            
            set
            {
                cipObjValue_ = value;
            }        
        }
        
        /// <summary>
        /// Gets or sets the startup mode.
        /// </summary>
        /// <value>The startup mode.</value>
        public StartupConfig StartupMode 
        {
            get
            {
                // The startup mode is stored as an int attribute and cast straight to the enum,
                // with no range check.
                return (StartupConfig)CIPUtil.GetCIPObjectValue<Int32>(CIPObj, TCPIPObjectFullNames.StartupConfig);
            }
            set
            {
                CIPUtil.SetCIPObjectValue(CIPObj, TCPIPObjectFullNames.StartupConfig, (int)value);
            }
        }

        /// <summary>
        /// Gets the address value with the string format that like "255.255.255.255"
        /// </summary>
        /// <param name="fullName">The Obj fullName.</param>
        private string GetAddressValue(string fullName)
        {
            // The attribute holds the address as a 32-bit unsigned value. ConvertUtil turns it
            // into dotted text.
            UInt32 value = CIPUtil.GetCIPObjectValue<UInt32>(CIPObj, fullName);
            
            string strValue = ConvertUtil.ConvertUINTToIPString(value);
            
            return strValue;
        }

        /// <summary>
        /// Sets the address value.
        /// </summary>
        /// <param name="fullName">Full name.</param>
        /// <param name="value">Value.</param>
        private void SetAddressValue(string fullName, string value)
        {
            // The string is converted back to a 32-bit value before storing, so values that parse
            // to the same number are stored the same way.
            UInt32 uintValue = ConvertUtil.ConvertIPStringToUINT(value);

            CIPUtil.SetCIPObjectValue(CIPObj, fullName, uintValue);
        }

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value>The IP address.</value>
        public string IPAddress 
        {
            get
            {
                return GetAddressValue(TCPIPObjectFullNames.IPAddress);
            }
            set
            {
                SetAddressValue(TCPIPObjectFullNames.IPAddress, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the subnet mask.
        /// </summary>
        /// <value>The subnet mask.</value>
        public string SubnetMask
        {
            get
            {
                return GetAddressValue(TCPIPObjectFullNames.NetworkMask);
            }
            set
            {
                SetAddressValue(TCPIPObjectFullNames.NetworkMask, value);
            }
        }

        /// <summary>
        /// Gets or sets the gateway address.
        /// </summary>
        /// <value>The gateway address.</value>
        public string GatewayAddress 
        {
            get
            {
                 return GetAddressValue(TCPIPObjectFullNames.GatewayAddress);
            }
            set
            {
                SetAddressValue(TCPIPObjectFullNames.GatewayAddress, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the primary dns.
        /// </summary>
        /// <value>The primary dns.</value>
        public string PrimaryDns 
        {
            get
            {
                return GetAddressValue(TCPIPObjectFullNames.PrimaryDns);
            }
            set
            {
                SetAddressValue(TCPIPObjectFullNames.PrimaryDns, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the secondary dns.
        /// </summary>
        /// <value>The secondary dns.</value>
        public string SecondaryDns
        {
            get
            {
                return GetAddressValue(TCPIPObjectFullNames.SecondaryDns);
            }
            set
            {
                SetAddressValue(TCPIPObjectFullNames.SecondaryDns, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the domain name.
        /// </summary>
        /// <value>The name of the domain.</value>
        public string DomainName 
        {
            get
            {
                return CIPUtil.GetCIPObjectValue<string>(CIPObj, TCPIPObjectFullNames.DomainName);
            }
            set
            {
                CIPUtil.SetCIPObjectValue(CIPObj, TCPIPObjectFullNames.DomainName, value);
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether this instance is DHCP client.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is DHCP client; otherwise, <c>false</c>.
        /// </value>
        public bool IsDHCPClient 
        {
            get
            {
                return CIPUtil.GetCIPObjectValue<bool>(CIPObj, TCPIPObjectFullNames.DHCPClient);
            }  
        }        

        /// <summary>
        /// Gets a value indicating whether this instance is configuration settable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is configuration settable; otherwise, <c>false</c>.
        /// </value>
        public bool IsConfigurationSettable 
        {
            get
            {
                 return CIPUtil.GetCIPObjectValue<bool>(CIPObj, TCPIPObjectFullNames.ConfigurationSettable);
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether this instance is ACD capable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is ACD capable; otherwise, <c>false</c>.
        /// </value>
        public bool IsACDCapable 
        {
            get
            {
                return CIPUtil.GetCIPObjectValue<bool>(CIPObj, TCPIPObjectFullNames.AcdCapable);                
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [select ACD].
        /// </summary>
        /// <value>
        /// <c>true</c> if [select ACD]; otherwise, <c>false</c>.
        /// </value>
        public bool SelectACD 
        {
            get
            {
                // Only a stored 1 counts as true. Any other byte value reads as false.
                return CIPUtil.GetCIPObjectValue<byte>(CIPObj, TCPIPObjectFullNames.SelectAcd) == 1 ? true : false;
            }
            set
            {
                byte acdValue = value ? (byte)1 : (byte)0; 
                CIPUtil.SetCIPObjectValue(CIPObj, TCPIPObjectFullNames.SelectAcd, acdValue);
            }
        }

        /// <summary>
        ///Gets a value indicating whether [is ACD conflict].
        /// </summary>
        /// <value><c>true</c> if [is ACD conflict]; otherwise, <c>false</c>.</value>
        public bool IsACDConflict 
        {
            get
            {
                 // Only a stored status byte of 1 reports a conflict.
                 return CIPUtil.GetCIPObjectValue<byte>(CIPObj, TCPIPObjectFullNames.AcdStatus) == 1 ? true : false;
            }
        }

        #endregion
       
        #region Method

        /// <summary>
        /// Equalses the specified obj.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // This stays false unless the startup modes match and either both are DHCP or the
            // addresses match.
            bool IsEqual = false;
            if (obj != null)
            {
                TCPIPObject tcpipObj = obj as TCPIPObject;
                if (tcpipObj != null)
                {
                    // Compare ACD select
                    if (!tcpipObj.SelectACD.Equals(this.SelectACD))
                    {
                        return false;    
                    }
                    
                    // Only equals startup mode are candidates
                    if (tcpipObj.StartupMode == this.StartupMode)
                    {
                        // If both are DHCP mode, then returns true. 
                        // Specific config properties are random, so no compare here.
                        if (tcpipObj.StartupMode == StartupConfig.DHCP)
                        {
                            return true;   
                        }
                        else
                        {
                            // Only the IP address, subnet mask and gateway are compared. DNS
                            // servers and the domain name can differ between equal objects.
                            IsEqual = tcpipObj.IPAddress.EqualsOrdinal(this.IPAddress) &&
                                tcpipObj.SubnetMask.EqualsOrdinal(this.SubnetMask) &&
                                tcpipObj.GatewayAddress.EqualsOrdinal(this.GatewayAddress);
                        }
                    }
                }
            }

            return IsEqual;
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public void CopyTo(TCPIPObject obj)
        {
            // A null target throws ArgumentException, not ArgumentNullException.
            if (obj == null)
            {
                throw new ArgumentException("The TCPIP object can't be null.");
            }

            // The startup mode and ACD selection are not copied, only the address settings and the
            // domain name.
            obj.IPAddress = this.IPAddress;
            obj.SubnetMask = this.SubnetMask;
            obj.GatewayAddress = this.GatewayAddress;
            obj.PrimaryDns = this.PrimaryDns;
            obj.SecondaryDns = this.SecondaryDns;
            obj.DomainName = this.DomainName;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        public override int GetHashCode()
        {
 	        // The base hash is reference-based while Equals compares values, so equal objects can
 	        // hash differently.
 	        return base.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Private fields.
        /// </summary>
        private IConfigObject cipObjValue_;
    }
}

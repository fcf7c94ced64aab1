using System;

using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface.Module
{
    /// <summary>
    /// Ethernet Link Object
    /// </summary>
    public class EthernetLinkObject
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EthernetLinkObject class.
        /// </summary>
        /// <param name="cipObj">Cip obj.</param>
        public EthernetLinkObject(IConfigObject cipObj)
        {
            // All properties read and write through this object, so it must be set before any of
            // them is used.
            CIPObj = cipObj;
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
        /// Gets or sets the port state config.
        /// </summary>
        /// <value>The port state config.</value>
        public AdminState PortStateConfig 
        {
            get
            {   
                // The value is stored as an int but narrowed to byte before the enum cast, so only
                // the low 8 bits count.
                return (AdminState)(byte)CIPUtil.GetCIPObjectValue<int>(CIPObj, EthernetLinkObjectFullNames.AdminState);
            }
            set
            {
                // The setter writes back through the same byte-to-int path, so a round trip keeps
                // the value.
                CIPUtil.SetCIPObjectValue(CIPObj, EthernetLinkObjectFullNames.AdminState,(int)(byte)value);
            }
        }
        /// <summary>
        /// Gets or sets the auto neg config.
        /// </summary>
        /// <value>The auto neg config.</value>
        public bool AutoNegoConfig 
        {
            get
            {
                 return CIPUtil.GetCIPObjectValue<bool>(CIPObj, EthernetLinkObjectFullNames.AutoNegotiate);
            }
            set
            {
                 // True is stored as byte 1 and false as byte 0. The getter reads the same field
                 // as bool.
                 CIPUtil.SetCIPObjectValue(CIPObj, EthernetLinkObjectFullNames.AutoNegotiate, (byte)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// Gets or sets the forced inf speed.
        /// </summary>
        /// <value>The forced inf speed.</value>
        public Int32 ForcedInfSpeed
        {
            get
            {
                return  CIPUtil.GetCIPObjectValue<Int32>(CIPObj, EthernetLinkObjectFullNames.ForcedInterfaceSpeed);
            }
            set
            {
                CIPUtil.SetCIPObjectValue(CIPObj, EthernetLinkObjectFullNames.ForcedInterfaceSpeed, value);
            }
        }

        /// <summary>
        /// Gets or sets the forced duplex mode.
        /// </summary>
        /// <value>The forced duplex mode.</value>
        public DuplexMode ForcedDuplexMode 
        {
            get
            {
                return (DuplexMode)CIPUtil.GetCIPObjectValue<byte>(CIPObj, EthernetLinkObjectFullNames.ForcedDuplexMode);
            }
            set
            {
                CIPUtil.SetCIPObjectValue(CIPObj, EthernetLinkObjectFullNames.ForcedDuplexMode, (byte)value);
            }
        }

        #endregion

        /// <summary>
        /// Equals the specified other.
        /// </summary>
        /// <param name="obj">The other.</param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj != null)
            {
                EthernetLinkObject other = obj as EthernetLinkObject;
                if (other != null)
                {
                    if(other.PortStateConfig != this.PortStateConfig)
                    {
                        return false;
                    }

                    if(other.AutoNegoConfig != this.AutoNegoConfig)
                    {
                        return false;
                    }
                    
                    // With auto-negotiation on, forced speed and duplex are ignored in the
                    // comparison, since they do not apply.
                    if (this.AutoNegoConfig)
                    {
                        return true;
                    }
                    else
                    {
                        if (other.ForcedInfSpeed != this.ForcedInfSpeed ||
                            other.ForcedDuplexMode != this.ForcedDuplexMode)
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Gets the hash code of this object.
        /// </summary>
        public override int GetHashCode()
        {
 	        // The base hash is reference-based, while Equals compares values. Equal objects can
 	        // therefore hash differently, so these objects should not be used as keys in hashed
 	        // collections.
 	        return base.GetHashCode();
        }
        
        /// <summary>
        /// Private fields.
        /// </summary>
        private IConfigObject cipObjValue_;
    }
}

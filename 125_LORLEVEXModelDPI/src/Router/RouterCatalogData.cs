/*
 * Holds a router's catalog description for the DPI model: parameter-data objects for the
 * single-byte, IP, subnet and gateway addresses and for the address-source setting, each in a
 * config and an actual form, plus two address-source selection maps and some network and support
 * flags. Scalar setters call FailIfImmutable before writing, so they are meant for use before the
 * instance is frozen. OnFrozen freezes the nested IP, subnet and gateway parameter objects and
 * swaps both selection maps for their AsReadOnly results. CloneUnfrozen builds a fresh copy by
 * cloning each nested parameter object and copying each map entry into new, empty maps.
 */
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
namespace LORLEVEX.Model.DPI.Router
{
    public class RouterCatalogData : FreezableBase
    {
        /// <summary>
        /// Like the other parameter-data fields, this one has no setter, so outside code always
        /// works with the object created here; inside the class the field is reassigned only on the
        /// new instance built in CloneUnfrozen.
        /// </summary>
        IPAddressParametersData m_configSingleByteParameter = new IPAddressParametersData();
        public IPAddressParametersData ConfigSingleByteParameter { [DebuggerStepThrough]
    get { return m_configSingleByteParameter; } }
        /// <summary>
        /// Each Actual field mirrors a config-side field of the same type, and CloneUnfrozen clones
        /// both sides of every pair separately.
        /// </summary>
        IPAddressParametersData m_actualSingleByteParameter = new IPAddressParametersData();
        public IPAddressParametersData ActualSingleByteParameter { [DebuggerStepThrough]
    get { return m_actualSingleByteParameter; } }
        IPAddressParametersData m_ipAddressParameters = new IPAddressParametersData();
        public IPAddressParametersData IPAddressParameters { [DebuggerStepThrough]
    get { return m_ipAddressParameters; } }
        IPAddressParametersData m_actualIPAddressParameters = new IPAddressParametersData();
        public IPAddressParametersData ActualIPAddressParameters { [DebuggerStepThrough]
    get { return m_actualIPAddressParameters; } }
        IPAddressParametersData m_subnetAddressParameters = new IPAddressParametersData();
        public IPAddressParametersData SubnetAddressParameters { [DebuggerStepThrough]
    get { return m_subnetAddressParameters; } }
        IPAddressParametersData m_actualSubnetAddressParameters = new IPAddressParametersData();
        public IPAddressParametersData ActualSubnetAddressParameters { [DebuggerStepThrough]
    get { return m_actualSubnetAddressParameters; } }
        IPAddressParametersData m_gatewayAddressParameters = new IPAddressParametersData();
        public IPAddressParametersData GatewayAddressParameters { [DebuggerStepThrough]
    get { return m_gatewayAddressParameters; } }
        IPAddressParametersData m_actualGatewayAddressParameters = new IPAddressParametersData();
        public IPAddressParametersData ActualGatewayAddressParameters { [DebuggerStepThrough]
    get { return m_actualGatewayAddressParameters; } }
        /// <summary>
        /// Unlike the parameter objects, the flags and enum values below are assigned through
        /// setters, and each setter runs the FailIfImmutable check before the field is written.
        /// </summary>
        bool m_isDescriptorSupported;
        public bool IsDescriptorSupported { [DebuggerStepThrough]
    get { return m_isDescriptorSupported;} 
    set
    {
        FailIfImmutable();
        m_isDescriptorSupported = value;
    } }
        DpiNetworkDescriptorOptions m_descriptor;
        public DpiNetworkDescriptorOptions Descriptor { [DebuggerStepThrough]
    get { return m_descriptor; } 
    set
    {
        FailIfImmutable();
        m_descriptor = value;
    } }
        IPAddressParametersData m_addressSourceConfigParameterNumber = new IPAddressParametersData();
        public IPAddressParametersData AddressSourceConfigParameterNumber
        {
            [DebuggerStepThrough]
            get
            {
                return m_addressSourceConfigParameterNumber;
            }
        }
        /// <summary>
        /// Starts as an empty Dictionary; OnFrozen replaces the field with its AsReadOnly result,
        /// so the property returns a different object before and after freezing.
        /// </summary>
        IDictionary<AddressSource, ushort> m_addressSourceConfigSelections = new Dictionary<AddressSource, ushort>();
        public IDictionary<AddressSource, ushort> AddressSourceConfigSelections { [DebuggerStepThrough]
    get { return m_addressSourceConfigSelections; } }
        IPAddressParametersData m_addressSourceActualParameterNumber = new IPAddressParametersData();
        public IPAddressParametersData AddressSourceActualParameterNumber
        {
            [DebuggerStepThrough]
            get
            {
                return m_addressSourceActualParameterNumber;
            }
        }
        IDictionary<AddressSource, ushort> m_addressSourceActualSelections = new Dictionary<AddressSource, ushort>();
        public IDictionary<AddressSource, ushort> AddressSourceActualSelections { [DebuggerStepThrough]
    get { return m_addressSourceActualSelections; } }
        NetworkType m_network;
        public NetworkType Network
        {
            [DebuggerStepThrough]
            get
            {
                return m_network;
            }
            set
            {
                FailIfImmutable();
                m_network = value;
            }
        }
        /// <summary>
        /// Defaults to false, while IsRealSupported defaults to true, so a new instance reports
        /// real support and not virtual support.
        /// </summary>
        public bool IsVirtualSupported
        {
            [DebuggerStepThrough]
            get { return m_isVirtualSupported; }
            set
            {
                FailIfImmutable();
                m_isVirtualSupported = value;
            }
        }
        private bool m_isVirtualSupported;
        bool m_isRealSupported = true;
        public bool IsRealSupported
        {
            [DebuggerStepThrough]
            get { return m_isRealSupported; }
            set
            {
                FailIfImmutable();
                m_isRealSupported = value;
            }
        }

        /// <summary>
        /// The copy shares no parameter-data objects or dictionaries with this instance, so it can
        /// be edited after this one is frozen.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            // The first nested object is cloned in the object initializer and the rest follow;
            // private fields are written directly because their properties have no setters.
            var retVal = new RouterCatalogData()
            {
                m_addressSourceActualParameterNumber = (IPAddressParametersData) AddressSourceActualParameterNumber.CloneUnfrozen()
            };
            // The new instance's dictionaries start empty, so AddRange copies the source entries
            // into a map with no prior keys.
            retVal.AddressSourceActualSelections.AddRange(AddressSourceActualSelections);
            retVal.m_addressSourceConfigParameterNumber = (IPAddressParametersData) AddressSourceConfigParameterNumber.CloneUnfrozen();
            retVal.AddressSourceConfigSelections.AddRange(AddressSourceConfigSelections);
            // Scalars go through the public setters, whose FailIfImmutable check looks at the new
            // instance's state rather than this one's, so copying from a frozen source still
            // reaches the new fields.
            retVal.Descriptor = Descriptor;
            retVal.m_gatewayAddressParameters = (IPAddressParametersData) GatewayAddressParameters.CloneUnfrozen();
            retVal.IsDescriptorSupported = IsDescriptorSupported;
            retVal.IsRealSupported = IsRealSupported;
            retVal.IsVirtualSupported = IsVirtualSupported;
            retVal.Network = Network;
            retVal.m_subnetAddressParameters = (IPAddressParametersData) SubnetAddressParameters.CloneUnfrozen();
            retVal.m_actualGatewayAddressParameters = (IPAddressParametersData) ActualGatewayAddressParameters.CloneUnfrozen();
            retVal.m_actualSubnetAddressParameters = (IPAddressParametersData) ActualSubnetAddressParameters.CloneUnfrozen();
            retVal.m_actualIPAddressParameters = (IPAddressParametersData) ActualIPAddressParameters.CloneUnfrozen();
            retVal.m_ipAddressParameters = (IPAddressParametersData) IPAddressParameters.CloneUnfrozen();
            retVal.m_configSingleByteParameter = (IPAddressParametersData) ConfigSingleByteParameter.CloneUnfrozen();
            retVal.m_actualSingleByteParameter = (IPAddressParametersData) ActualSingleByteParameter.CloneUnfrozen();
            return retVal;
        }

        /// <summary>
        /// The base is called first, then the IP, subnet and gateway parameter objects are frozen,
        /// config and actual alike.
        /// </summary>
        protected override void OnFrozen()
        {
            base.OnFrozen();

            IPAddressParameters.Freeze();
            ActualIPAddressParameters.Freeze();
            GatewayAddressParameters.Freeze();
            ActualGatewayAddressParameters.Freeze();
            SubnetAddressParameters.Freeze();
            ActualSubnetAddressParameters.Freeze();

            // Reassigning the fields rather than changing the dictionaries' contents means both
            // Selections properties hand out the AsReadOnly results from now on; CloneUnfrozen
            // reads through those properties, so after freezing it copies from the wrapped maps.
            m_addressSourceActualSelections = m_addressSourceActualSelections.AsReadOnly();
            m_addressSourceConfigSelections = m_addressSourceConfigSelections.AsReadOnly();
        }
    }
}

/*
 * Connects the router side of a DPI module to the rest of the model through four pieces. A proxy
 * reads and writes a one-byte network address through the owner's parameter item. One adapter
 * stores router live data as XML elements and reads it back. A decorator over another live cache
 * adapter removes router parameter values from comparison data. A catalog adapter turns catalog
 * XML into RouterCatalogData and attaches that object to a DpiRouterClass.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using NetPropTypes = LORLEVEX.Model.StdDrive.Router.NetworkType;
using NetworkStatusOptions = LORLEVEX.Model.DPI.Router.DpiNetworkStatusOptions;

namespace LORLEVEX.Model.DPI.Router
{
    #region Classes

    #region Proxies

    /// <summary>
    /// Contains proxy classes to provide control.
    /// </summary>
    class DpiSingleByteAddressValueProxyWriter : IWritable<byte>
    {
        /// <summary>
        /// Owner of the address value; every member casts its Parameter to IDpiBasicParameterItem,
        /// so an owner whose parameter is another type throws InvalidCastException on first use.
        /// </summary>
        private StdDrive.Router.IStdDriveByteAddressValue m_owner;

        public DpiSingleByteAddressValueProxyWriter(StdDrive.Router.IStdDriveByteAddressValue owner)
        {
            m_owner = owner;
        }

        public void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            // Forwards to the parameter's internal read source, passing the updater, token and
            // callback through unchanged.
            var internalParam = (BasicParameters.IDpiBasicParameterItem)m_owner.Parameter;
            internalParam.InternalValue.ReadSource.BeginRead(updater, userToken, callback);
        }

        public byte ReadValue(TaskToken token)
        {
            var item = (BasicParameters.IDpiBasicParameterItem)m_owner.Parameter;
            // Picks the request by who manages the item: a parameters class gets a parameter read
            // message, anything else gets a diagnostics read built from the port number, the
            // virtual-device flag and the item instance.
            var message = (item.Manager is DPI.Parameters.IDpiParametersClass)
                ? DPI.Parameters.ParametersValueDpiAdapter.GetReadMessage(item)
                : DPI.Diagnostics.DiagnosticsValueDpiAdapter.GetReadMessage(m_owner.Manager.PortNumber, ((IDpiModuleData)m_owner.Manager).IsVirtualDevice, item.Instance);

            // Runs a blocking BasicSyncRead over the owner's connection and parses the reply as
            // uint with the parameters adapter's parser for both message kinds; in an unchecked
            // context the byte cast keeps only the low 8 bits, so a reply of 300 becomes 44.
            return (byte)token.TryResponse<IConnection, DpiMessage, DpiExtensions.TryParseDel<uint>, uint>(DpiExtensions.BasicSyncRead<uint>, m_owner.Manager.Connection, message, DPI.Parameters.ParametersValueDpiAdapter.TryParseData);
        }

        public void BeginWrite(byte value, object userToken, Action<Response> callback)
        {
            var realItem = (BasicParameters.IDpiBasicParameterItem)m_owner.Parameter;
            // The byte is first converted with GetInternalValue, so the write source receives the
            // item's internal representation rather than the raw address.
            realItem.InternalValue.WriteSource.BeginWrite(realItem.GetInternalValue(value), userToken, callback);
        }
    }

    #endregion

    #region InternalValues

    /// <summary>
    /// Wrapper around iuxml state.
    /// </summary>
    public class RouterLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        #region Constant

        /// <summary>
        /// Element names shared by SaveData and LoadData; changing one side only makes previously
        /// saved elements fall through LoadData's switch and stay null.
        /// </summary>
        const string s_XmlNetworkStatus = "NetworkStatus";
        const string s_XmlConfigSingleByteAddress = "ConfigSingleByteAddress";
        const string s_XmlActualSingleByteAddress = "ActualSingleByteAddress";
        const string s_XmlConfigIpAddress = "ConfigIpAddress";
        const string s_XmlActualIpAddress = "ActualIpAddress";
        const string s_XmlConfigGatewayAddress = "ConfigGatewayAddress";
        const string s_XmlActualGatewayAddress = "ActualGatewayAddress";
        const string s_XmlConfigSubnetMask = "ConfigSubnetMask";
        const string s_XmlActualSubnetMask = "ActualSubnetMask";
        const string s_XmlConfigAddressSource = "ConfigAddressSource";
        const string s_XmlActualAddressSource = "ActualAddressSource";

        #endregion

        #region Interfaces

        /// <summary>
        /// Highest data version this adapter reports handling.
        /// </summary>
        public Version MaxSupportedVersion { [DebuggerStepThrough] get { return DpiModuleData.Version1; } }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            // Requires a RouterLiveData instance; any other RecordInfo throws
            // InvalidCastException.
            var data = (RouterLiveData)databaseData;

            #region Config

            // The two flag checks are independent, so a record carrying both ConfigNvsData and
            // VolatileData writes both groups; a null value writes no element and loads back as
            // null.
            if (data.RecordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                if (data.ConfigSingleByteAddress.HasValue)
                {
                    // Numbers are written as decimal text so LoadData's integer parsers can read
                    // them back.
                    writer.WriteElementString(s_XmlConfigSingleByteAddress, Math2.ToDecString(data.ConfigSingleByteAddress.Value));
                }
                if (data.ConfigIpAddress.HasValue)
                {
                    writer.WriteElementString(s_XmlConfigIpAddress, data.ConfigIpAddress.Value.ToString());
                }
                if (data.ConfigGatewayAddress.HasValue)
                {
                    writer.WriteElementString(s_XmlConfigGatewayAddress, data.ConfigGatewayAddress.Value.ToString());
                }
                if (data.ConfigSubnetMask.HasValue)
                {
                    writer.WriteElementString(s_XmlConfigSubnetMask, data.ConfigSubnetMask.Value.ToString());
                }
                if (data.ConfigAddressSource.HasValue)
                {
                    // The address source enum is stored as its integer value in decimal.
                    writer.WriteElementString(s_XmlConfigAddressSource, Math2.ToDecString((int)data.ConfigAddressSource.Value));
                }
            }

            #endregion

            #region Device

            // Volatile group: live status plus the actual addresses the device is using.
            if (data.RecordType.HasFlag(RecordTypes.VolatileData))
            {
                if (data.NetworkStatus.HasValue)
                {
                    // Network status is narrowed to a byte, matching the byte parse in LoadData.
                    writer.WriteElementString(s_XmlNetworkStatus, Math2.ToDecString((byte)data.NetworkStatus.Value));
                }
                if (data.ActualSingleByteAddress.HasValue)
                {
                    writer.WriteElementString(s_XmlActualSingleByteAddress, Math2.ToDecString(data.ActualSingleByteAddress.Value));
                }
                if (data.ActualIpAddress.HasValue)
                {
                    writer.WriteElementString(s_XmlActualIpAddress, data.ActualIpAddress.Value.ToString());
                }
                if (data.ActualGatewayAddress.HasValue)
                {
                    writer.WriteElementString(s_XmlActualGatewayAddress, data.ActualGatewayAddress.Value.ToString());
                }
                if (data.ActualSubnetMask.HasValue)
                {
                    writer.WriteElementString(s_XmlActualSubnetMask, data.ActualSubnetMask.Value.ToString());
                }
                if (data.ActualAddressSource.HasValue)
                {
                    writer.WriteElementString(s_XmlActualAddressSource, Math2.ToDecString((int)data.ActualAddressSource.Value));
                }
            }
            #endregion
        }

        /// <summary>
        /// Builds a fresh RouterLiveData from whatever child elements are present; unrecognised
        /// element names are skipped and fields with no element stay null.
        /// </summary>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            var data = new RouterLiveData();

            foreach (var current in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    // Each known element's text is consumed here, turning the decimal or dotted
                    // text written by SaveData back into the typed field.
                    case s_XmlConfigSingleByteAddress: data.ConfigSingleByteAddress = (byte?)Math2.ParseIntegerByte(reader.ReadElementContentAsString()); break;
                    // Parses the text produced by IPv4Address.ToString in SaveData.
                    case s_XmlConfigIpAddress: data.ConfigIpAddress = IPv4Address.Parse(reader.ReadElementContentAsString()); break;
                    case s_XmlConfigGatewayAddress: data.ConfigGatewayAddress = IPv4Address.Parse(reader.ReadElementContentAsString()); break;
                    case s_XmlConfigSubnetMask: data.ConfigSubnetMask = IPv4Address.Parse(reader.ReadElementContentAsString()); break;
                    case s_XmlConfigAddressSource: data.ConfigAddressSource = (StdDrive.Router.AddressSource)Math2.ParseIntegerInt(reader.ReadElementContentAsString()); break;

                    // Read as a byte and cast to the status enum, mirroring the byte written in
                    // SaveData.
                    case s_XmlNetworkStatus: data.NetworkStatus = (NetworkStatusOptions)Math2.ParseIntegerByte(reader.ReadElementContentAsString()); break;
                    case s_XmlActualSingleByteAddress: data.ActualSingleByteAddress = (byte?)Math2.ParseIntegerByte(reader.ReadElementContentAsString()); break;
                    case s_XmlActualIpAddress: data.ActualIpAddress = IPv4Address.Parse(reader.ReadElementContentAsString()); break;
                    case s_XmlActualGatewayAddress: data.ActualGatewayAddress = IPv4Address.Parse(reader.ReadElementContentAsString()); break;
                    case s_XmlActualSubnetMask: data.ActualSubnetMask = IPv4Address.Parse(reader.ReadElementContentAsString()); break;
                    case s_XmlActualAddressSource: data.ActualAddressSource = (StdDrive.Router.AddressSource)Math2.ParseIntegerByte(reader.ReadElementContentAsString()); break;
                }
            }

            return data;
        }

        #endregion
    }

    /// <summary>
    ///	This live data adapter is a decorator to the parameter adapter.
    ///	It is here to ensure that the Addres Source is not compared.
    /// </summary>
    public class RouterLiveParameterCompareAdapter : ILiveCacheAdapter
    {
        /// <summary>
        /// Router class whose parameters and compare setting drive the filtering in GetData.
        /// </summary>
        public IDpiRouterClass Manager { get; private set; }

        /// <summary>
        /// Wrapped adapter that supplies the real data; it may be null, in which case SetData does
        /// nothing and GetData returns null.
        /// </summary>
        public ILiveCacheAdapter BaseAdapter { get; private set; }

        /// <summary>
        /// Initializes a new instance of parameter live data adapter.
        /// </summary>
        /// <param name="manager">
        /// The manager for the parameter adapter.
        /// </param>
        public RouterLiveParameterCompareAdapter(IDpiRouterClass manager, ILiveCacheAdapter baseAdapter)
        {
            Manager = manager;
            BaseAdapter = baseAdapter;
        }

        /// <summary>
        /// Passes straight through; this decorator only changes what GetData returns.
        /// </summary>
        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            BaseAdapter?.SetData(recordData, options, utcTimeStamp, updater);
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            options |= GetLiveDataOptions.None;

            // The wrapped data must be ParameterLiveData; a null base adapter gives null, which
            // the next check handles.
            var result = (DPI.Parameters.ParameterLiveData)BaseAdapter?.GetData(loadTypes, options);

            if (result.IsNull()) { return null; }

            // do a precompare to see if we need to do the comparison
            if (!Manager.CompareClassNotParameters) { return result; }

            // An empty item used as the reference: once an entry's value is cleared, matching this
            // means the entry holds nothing else worth comparing.
            var comparisonInfo = new DPI.Parameters.ParameterLiveItemData();

            // Use this data to determine if we need a compare
            foreach (BasicParameters.IDpiBasicParameterItem parameter in Manager.RouterParamaters)
            {
                // Receives the dataset entry for the router parameter being checked.
                DPI.Parameters.ParameterLiveItemData current;

                // Are we managed by parameter class -- and in the dataset
                if (parameter.Manager == Manager.Parameters && result.Parameters.TryGetValue(parameter.Instance, out current))
                {
                    // remove the value so it does not get compared
                    current.Value = null;

                    // The entry's value is cleared first, so an entry that matches the empty item
                    // is dropped from the result, while one that still differs in other fields
                    // stays without its value.
                    if (current.Equals(comparisonInfo)) // When equal to ParameterLiveItemData are there really no changes
                    {
                        result.Parameters.Remove(parameter.Instance);
                    }
                }
            }

            // Returns the base data with router-managed parameter values nulled and emptied
            // entries removed; when CompareClassNotParameters is false it came back untouched.
            return result;
        }
    }

    #endregion

    /// <summary>
    /// Reads the router section of a catalog; GetCatalogData builds the RouterCatalogData and
    /// SetCatalogData attaches it to the target router class.
    /// </summary>
    class RouterCatalogAdapter : ICatalogAdapter
    {
        /// <summary>
        /// Child element and attribute names recognised in the router catalog section.
        /// </summary>
        private const string XmlVirtual = "Virtual", XmlReal = "Real", XmlSupportsDescriptor = "SupportsDescriptor", XmlNetworkDescriptor = "NetworkDescriptor",
            XmlNetConfig = "NetConfigParameter", XmlNetActual = "NetActualParameter",
            XmlIPAddress = "IPAddress", XmlActualIPAddress = "ActualIPAddress",
            XmlGateway = "Gateway", XmlActualGateway = "ActualGatewayAddress",
            XmlSubnet = "Subnet", XmlActualSubnet = "ActualSubnetAddress",
            XmlNetworkType = "NetworkType", XmlEnumValue = "EnumValue";
        private const string
            s_XmlAddressSourceActual = "AddressSourceActual", s_XmlAddressSourceConfig = "AddressSourceConfig", s_XmlParameter = "Parameter", s_XmlDiagnostic = "Diagnostic", s_XmlEnum = "Enum", s_XmlValue = "Value", s_XmlSource = "Source";

        /// <summary>
        /// Expects the object produced by GetCatalogData and a DpiRouterClass target; other types
        /// throw InvalidCastException.
        /// </summary>
        public void SetCatalogData(object auxData, object target) { ((DpiRouterClass)target).CatalogData = (RouterCatalogData)auxData; }

        public object GetCatalogData(System.Xml.XmlNode sourceData)
        {
            RouterCatalogData sect = new RouterCatalogData();

            // Children with unrecognised names are ignored; repeated parameter elements append to
            // the existing lists rather than replacing them.
            foreach (System.Xml.XmlNode child in sourceData.ChildNodes)
            {
                switch (child.Name)
                {
                    case XmlVirtual: sect.IsVirtualSupported = bool.Parse(child.InnerText); break;
                    case XmlReal: sect.IsRealSupported = bool.Parse(child.InnerText); break;
                    case XmlNetConfig: sect.ConfigSingleByteParameter.Parameters.Add(Math2.ParseIntegerUShort(child.InnerText)); break;
                    case XmlNetActual: sect.ActualSingleByteParameter.Parameters.Add(Math2.ParseIntegerUShort(child.InnerText)); break;
                    case XmlSupportsDescriptor: sect.IsDescriptorSupported = bool.Parse(child.InnerText); break;
                    case XmlIPAddress: this.ParseIPAddress(child, sect.IPAddressParameters); break;
                    case XmlActualIPAddress: this.ParseIPAddress(child, sect.ActualIPAddressParameters); break;
                    case XmlGateway: this.ParseIPAddress(child, sect.GatewayAddressParameters); break;
                    case XmlActualGateway: this.ParseIPAddress(child, sect.ActualGatewayAddressParameters); break;
                    case XmlSubnet: this.ParseIPAddress(child, sect.SubnetAddressParameters); break;
                    case XmlActualSubnet: this.ParseIPAddress(child, sect.ActualSubnetAddressParameters); break;
                    // The network type comes from the EnumValue attribute, not the element text,
                    // so that attribute must be present.
                    case XmlNetworkType: sect.Network = Math2.ParseEnum<NetPropTypes>(child.Attributes[XmlEnumValue].Value); break;
                    case s_XmlAddressSourceActual: this.ParseSource(child, sect.AddressSourceActualParameterNumber, sect.AddressSourceActualSelections); break;
                    case s_XmlAddressSourceConfig: this.ParseSource(child, sect.AddressSourceConfigParameterNumber, sect.AddressSourceConfigSelections); break;
                    // The descriptor is written in hex, unlike the decimal parameter numbers.
                    case XmlNetworkDescriptor: sect.Descriptor = (DpiNetworkDescriptorOptions)Math2.ParseHexUShort(child.InnerText); break;
                }
            }

            return sect;
        }

        /// <summary>
        /// Used for both the actual and config address source; the Parameter attribute is required,
        /// Diagnostic is optional and defaults to false, and each Enum child maps its Source
        /// attribute to its Value in the given dictionary.
        /// </summary>
        private void ParseSource(System.Xml.XmlNode nodeToParse, IPAddressParametersData parameter, IDictionary<StdDrive.Router.AddressSource, ushort> addressSourceActualSelections)
        {
            ushort param = Math2.ParseIntegerUShort(nodeToParse.Attributes[s_XmlParameter].Value);
            var isDiagnostic = false;

            if (nodeToParse.Attributes[s_XmlDiagnostic].IsNotNull())
            {
                isDiagnostic = bool.Parse(nodeToParse.Attributes[s_XmlDiagnostic].Value);
            }

            // The parameter number is appended and the diagnostic flag overwritten, so a repeated
            // source element adds a second number but keeps only the last flag.
            parameter.Parameters.Add(param);
            parameter.IsDiagnostic = isDiagnostic;

            foreach (System.Xml.XmlNode child in nodeToParse.ChildNodes)
            {
                switch (child.Name)
                {
                    case s_XmlEnum:
                        ushort value = Math2.ParseIntegerUShort(child.Attributes[s_XmlValue].Value);
                        StdDrive.Router.AddressSource source = Math2.ParseEnum<StdDrive.Router.AddressSource>(child.Attributes[s_XmlSource].Value);
                        // Under the IDictionary contract a second Enum child with the same Source
                        // fails on Add; children with other names are ignored.
                        addressSourceActualSelections.Add(source, value);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads exactly four parameter numbers from the first four child nodes; extra children are
        /// ignored, and with fewer than four the missing index returns null and the InnerText
        /// access throws.
        /// </summary>
        private void ParseIPAddress(System.Xml.XmlNode parentNode, IPAddressParametersData ipSet)
        {
            var isDiagnostic = false;

            var diagNode = parentNode.Attributes[s_XmlDiagnostic];

            // The flag becomes true only when the attribute exists and parses as true; a present
            // but malformed value throws FormatException.
            if (diagNode.IsNotNull() && bool.Parse(diagNode.Value))
            {
                isDiagnostic = true;
            }

            // All four numbers are parsed into a local list before ipSet is touched, so a parse
            // failure leaves both the flag and the parameter list of ipSet unchanged.
            var dataList = new List<ushort>();

            dataList.Add(Math2.ParseIntegerUShort(parentNode.ChildNodes[0].InnerText));
            dataList.Add(Math2.ParseIntegerUShort(parentNode.ChildNodes[1].InnerText));
            dataList.Add(Math2.ParseIntegerUShort(parentNode.ChildNodes[2].InnerText));
            dataList.Add(Math2.ParseIntegerUShort(parentNode.ChildNodes[3].InnerText));

            ipSet.IsDiagnostic = isDiagnostic;
            // Appends rather than replaces, so a second element of the same kind adds four more
            // numbers.
            ipSet.Parameters.AddRange(dataList);
        }
    }

    #endregion
}

/*
 * Turns a router catalog XML node into a RouterCatalogData record and attaches that record to a
 * DsiRouterClass. GetCatalogData scans only the direct children and dispatches on element name.
 * Single-byte network elements add one parameter number each, and address elements supply four
 * parameter numbers and a diagnostic flag. The network type comes from an attribute, and the
 * address-source elements fill a parameter number plus a table from AddressSource to raw value.
 * Children with other names are ignored.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Router
{
    class RouterCatalogAdapter : ICatalogAdapter
    {
        /// <summary>
        /// Element and attribute names matched against the catalog XML; the switch compares them
        /// exactly, so case matters.
        /// </summary>
        const string s_SmlNetConfig = "NetConfigParameter";
        const string s_XmlNetActual = "NetActualParameter";
        const string s_XmlIPAddress = "IPAddress";
        const string s_XmlActualIPAddress = "ActualIPAddress";
        const string s_XmlGateway = "Gateway";
        const string s_XmlActualGateway = "ActualGatewayAddress";
        const string s_XmlSubnet = "Subnet";
        const string s_XmlActualSubnet = "ActualSubnetAddress";
        const string s_XmlNetworkType = "NetworkType";
        const String s_XmlEnumValue = "EnumValue";
        const string s_XmlAddressSourceActual = "AddressSourceActual";
        const string s_XmlAddressSourceConfig = "AddressSourceConfig";
        const string s_XmlParameter = "Parameter";
        const string s_XmlDiagnostic = "Diagnostic";
        const string s_XmlEnum = "Enum";
        const string s_XmlValue = "Value";
        const string s_XmlSource = "Source";

        /// <summary>
        /// Both casts throw InvalidCastException unless auxData is a RouterCatalogData and target
        /// is a DsiRouterClass.
        /// </summary>
        public void SetCatalogData(object auxData, object target)
        {
            ((DsiRouterClass)target).CatalogData = (RouterCatalogData)auxData;
        }

        public object GetCatalogData(XmlNode sourceData)
        {
            RouterCatalogData auxData = new RouterCatalogData();
            // Repeated elements accumulate. Two NetConfigParameter children add two numbers, while
            // a repeated address element appends another four numbers and overwrites that set's
            // diagnostic flag.
            foreach (XmlNode innerNode in sourceData.ChildNodes)
            {
                switch (innerNode.Name)
                {
                    case s_SmlNetConfig:
                        auxData.ConfigSingleByteParameter.Parameters.Add(innerNode.InnerText.ParseIntegerUShort());
                        break;
                    case s_XmlNetActual:
                        auxData.ActualSingleByteParameter.Parameters.Add(innerNode.InnerText.ParseIntegerUShort());
                        break;
                    case s_XmlIPAddress:
                        ParseIPAddress(innerNode, auxData.IPAddressParameters);
                        break;
                    case s_XmlActualIPAddress:
                        ParseIPAddress(innerNode, auxData.ActualIPAddressParameters);
                        break;
                    case s_XmlGateway:
                        ParseIPAddress(innerNode, auxData.GatewayAddressParameters);
                        break;
                    case s_XmlActualGateway:
                        ParseIPAddress(innerNode, auxData.ActualGatewayAddressParameters);
                        break;
                    case s_XmlSubnet:
                        ParseIPAddress(innerNode, auxData.SubnetAddressParameters);
                        break;
                    case s_XmlActualSubnet:
                        ParseIPAddress(innerNode, auxData.ActualSubnetAddressParameters);
                        break;
                    case s_XmlNetworkType:
                        // A missing EnumValue attribute makes the attribute indexer return null,
                        // so reading Value throws NullReferenceException.
                        auxData.Network = innerNode.Attributes[s_XmlEnumValue].Value.ParseEnum<NetworkType>();
                        break;
                    case s_XmlAddressSourceActual:
                            ParseSource(innerNode, auxData.AddressSourceActualParameterNumber, auxData.AddressSourceActualSelections);
                        break;
                    case s_XmlAddressSourceConfig:
                        ParseSource(innerNode, auxData.AddressSourceConfigParameterNumber, auxData.AddressSourceConfigSelections);
                        break;
                }

            }
            return auxData;
        }

        private void ParseSource(XmlNode nodeToParse, IPAddressParametersData parameter, IDictionary<AddressSource, UInt16> addressSourceActualSelections)
        {
            // The Parameter attribute is required. Diagnostic is optional and defaults to false,
            // but when it is present it must parse as a Boolean.
            UInt16 parameterNumber = nodeToParse.Attributes[s_XmlParameter].Value.ParseIntegerUShort();
            Boolean isDiag = false;
            if(nodeToParse.Attributes[s_XmlDiagnostic].IsNotNull())
            {
                isDiag = Boolean.Parse(nodeToParse.Attributes[s_XmlDiagnostic].Value);
            }
            parameter.Parameters.Add(parameterNumber);
            parameter.IsDiagnostic = isDiag;
            // Only Enum children are read, each mapping a source to its raw parameter value; under
            // the IDictionary contract, Add throws if the same source appears twice.
            foreach (XmlNode innerNodeChoice in nodeToParse.ChildNodes)
            {
                switch (innerNodeChoice.Name)
                {
                    case s_XmlEnum:
                        UInt16 valueActual = innerNodeChoice.Attributes[s_XmlValue].Value.ParseIntegerUShort();
                        AddressSource source = innerNodeChoice.Attributes[s_XmlSource].Value.ParseEnum<AddressSource>();
                        addressSourceActualSelections.Add(source, valueActual);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the first four child nodes by position as parameter numbers without checking their
        /// element names. With fewer than four children, ChildNodes[i] returns null and the
        /// InnerText access throws.
        /// </summary>
        private void ParseIPAddress(XmlNode parentNode, IPAddressParametersData ipSet)
        {
            Boolean isDiag = false;
            XmlAttribute diagAb = parentNode.Attributes[s_XmlDiagnostic];
            // The diagnostic flag is true only when the attribute is present and parses to true.
            if (diagAb.IsNotNull() && Boolean.Parse(diagAb.Value))
            {
                isDiag = true;
            }
            // All four numbers are parsed before ipSet is touched, so a parse failure leaves the
            // set unchanged.
            List<UInt16> added = new List<ushort>();
            added.Add(parentNode.ChildNodes[0].InnerText.ParseIntegerUShort());
            added.Add(parentNode.ChildNodes[1].InnerText.ParseIntegerUShort());
            added.Add(parentNode.ChildNodes[2].InnerText.ParseIntegerUShort());
            added.Add(parentNode.ChildNodes[3].InnerText.ParseIntegerUShort());
            ipSet.IsDiagnostic = isDiag;
            ipSet.Parameters.AddRange(added);
        }
    }
}

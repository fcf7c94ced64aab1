/*
 * Turns the XML configuration of the peripheral-ports class into a PeripheralPortCatalogData and
 * attaches it to, or reads it from, an IDpiPeripheralPortsClass. GetCatalogData(XmlNode) walks the
 * direct children and, by element name, calls helpers that parse the port list, the per-port
 * driver tables and the disallowed peripherals; it ignores any element it does not recognise.
 * SetCatalogData and GetCatalogData(object) only move the finished object to and from the target,
 * so the XML overload has to produce it first. Malformed numbers or booleans raise exceptions
 * instead of being skipped.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    /// <summary>
    /// Helper for translating xml configuration data for this class to/from runtime P/O.
    /// </summary>
    class PeripheralPortCatalogAdapter : ICatalogAdapter
    {
        #region Private Members
        private const string DefaultAvailablePeriphPortsString = "DefaultAvailablePeriphPorts";
        private const string DriverInfoStructureString = "DriverInfoStructure";
        private const string UseActivePortsString = "UseActivePorts";
        private const string DisallowedPeripheralsString = "DisallowedPeripherals";
        private const string AccessLevelParameter = "AccessLevelParameter";
        private const string PortString = "Port";
        private const string PortNumberString = "PortNumber";
        /// <summary>
        /// Element and attribute names used inside the driver and exclusion sections.
        /// </summary>
        internal const string DriverString = "Driver";
        internal const string DriverCodeString = "DriverCode";
        internal const string AdditionalSlotsString = "AdditionalSlots";
        internal const string QuantityLimitString = "QuantityLimit";
        internal const string ExcludeString = "Exclude";
        internal const string FamilyString = "Family";
        internal const string ConfigString = "Config";
        internal const string DatabaseOverride = "DatabaseOverride";
        #endregion

        #region Public Methods

        /// <summary>
        /// The casts throw InvalidCastException if auxData or target has any other type.
        /// </summary>
        public void SetCatalogData(object auxData, object target)
        {
            ((IDpiPeripheralPortsClass)target).CatalogData = (PeripheralPortCatalogData)auxData;
        }

        public object GetCatalogData(XmlNode sourceData)
        {
            PeripheralPortCatalogData catalogData = new PeripheralPortCatalogData();

            foreach (XmlNode node in sourceData.ChildNodes)
            {
                // A repeated element overwrites the scalar fields, while driver info and excluded
                // peripherals are appended.
                switch (node.Name)
                {
                    case DefaultAvailablePeriphPortsString:

                        catalogData.PortBitFlags = ParseXmlPeriphPortList(node);
                        break;

                    case DriverInfoStructureString:

                        catalogData.DriverInfo.AddRange(ParseXmlCompatibleDriverInfo(node));
                        break;

                    case UseActivePortsString:

                        // bool.Parse accepts "true" or "false" in any letter case, with
                        // surrounding whitespace, and throws FormatException for anything else.
                        catalogData.UseActivePorts = bool.Parse(node.InnerText);
                        break;

                    case AccessLevelParameter:

                        catalogData.AccessLevelParameter = ushort.Parse(node.InnerText,
                            CultureInfo.InvariantCulture);
                        break;

                    case DisallowedPeripheralsString:

                        catalogData.ExcludedPeripherals.AddRange(UpdateDisallowedPeripherals(node));
                        break;

                    case DatabaseOverride:
                        // OuterXml keeps the element's own tag together with its content.
                        catalogData.DatabaseOverride = node.OuterXml;
                        break;

                    default:
                        break;
                }
            }

            return catalogData;
        }

        public object GetCatalogData(object target)
        {
            return ((IDpiPeripheralPortsClass)target).CatalogData;
        }
        #endregion

        #region Private Methods

        private PortBitFlags ParseXmlPeriphPortList(XmlNode item)
        {
            // Empty entries are dropped, so "1,,3," still yields two ports. int.Parse allows
            // spaces around each number.
            var values = item.InnerText.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var portBits = (PortBitFlags)0;

            foreach (string s in values)
            {
                int shift = 1;
                int port = int.Parse(s, CultureInfo.InvariantCulture);
                // Each port sets one bit: "0,3" gives 1 | 8 = 9. C# takes the shift count modulo
                // 32, so only ports 0–31 map to distinct bits.
                shift <<= port;
                portBits |= (PortBitFlags)shift;
            }

            return portBits;
        }

        private SortedList<ushort, IList<DriverInfo>> ParseXmlCompatibleDriverInfo(XmlNode xmlData)
        {
            SortedList<ushort, IList<DriverInfo>> driverInfoMap = new SortedList<ushort, IList<DriverInfo>>();
            ushort port;
            XmlAttribute attribute;

            foreach (XmlNode node in xmlData)
            {
                string nodeName = node.Name;

                // Only Port children are read, and a Port without a PortNumber attribute is
                // skipped.
                if (nodeName == PortString)
                {
                    attribute = node.Attributes[PortNumberString];
                    if (attribute != null)
                    {
                        port = ushort.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        // SortedList.Add throws ArgumentException when the same port number
                        // appears twice.
                        driverInfoMap.Add(port, ParseXmlDriverInfos(node));
                    }
                }
            }

            return driverInfoMap;
        }

        private List<DriverInfo> ParseXmlDriverInfos(XmlNode xmlData)
        {
            List<DriverInfo> list = new List<DriverInfo>();
            XmlAttribute attribute;
            ushort driverCode;
            sbyte additionalSlots;
            byte quantityLimit;

            foreach (XmlNode node in xmlData)
            {
                string nodeName = node.Name;

                // A Driver is kept only when DriverCode, AdditionalSlots and QuantityLimit are all
                // present. If any one is missing, the entry is dropped without an error.
                if (nodeName == DriverString)
                {

                    attribute = node.Attributes[DriverCodeString];
                    if (attribute != null)
                    {
                        driverCode = Math2.ParseIntegerUShort(attribute.Value);

                        attribute = node.Attributes[AdditionalSlotsString];
                        if (attribute != null)
                        {
                            additionalSlots = Math2.ParseIntegerSByte(attribute.Value);

                            attribute = node.Attributes[QuantityLimitString];
                            if (attribute != null)
                            {
                                quantityLimit = Math2.ParseIntegerByte(attribute.Value);

                                list.Add(new DriverInfo(additionalSlots, driverCode, quantityLimit));
                            }
                        }
                    }
                }
            }

            return list;
        }

        private Dictionary<uint, ISet<uint>> UpdateDisallowedPeripherals(XmlNode node)
        {
            Dictionary<uint, ISet<uint>> excludedPeripherals = new Dictionary<uint, ISet<uint>>();

            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == ExcludeString)
                {
                    XmlAttribute familyAtt = childNode.Attributes[FamilyString];
                    if (!familyAtt.IsNull())
                    {
                        uint family = Math2.ParseIntegerUInt(familyAtt.Value);

                        ISet<uint> configSet;

                        // Exclude entries with the same family share one set, so their configs are
                        // merged and duplicates collapse.
                        if (!excludedPeripherals.TryGetValue(family, out configSet))
                        {
                            configSet = new HashSet<uint>();
                            excludedPeripherals[family] = configSet;
                        }

                        // A family with no Config still gets an entry with an empty set. The same
                        // variable is reused here to hold the Config attribute.
                        familyAtt = childNode.Attributes[ConfigString];

                        if (!familyAtt.IsNull())
                        {
                            uint config = Math2.ParseIntegerUInt(familyAtt.Value);
                            configSet.Add(config);
                        }
                    }

                }
            }

            return excludedPeripherals;
        }
        #endregion
    }
}

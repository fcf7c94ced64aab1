using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.HostInfo {
    /// <summary>
    /// Transform the specific catalog data for IDsiHostInfoClass objects.
    /// </summary>
    internal class HostInfoCatalogAdapter : ICatalogAdapter
    {
        #region Private Consants
        private const string s_PrimaryPortTag = "PrimaryPort";
        private const string s_CatalogTag = "Catalog";
        private const string s_IsPortsOrderedTag = "IsPortsOrdered";
        private const string s_IsPf520Tag = "IsPf520";
        private const string s_PeripheralTag = "Peripheral";
        private const string s_DriverCodesAttribute = "DriverCodes";
        private const string s_PortAttribute = "Port";
        private const string s_LoadRatioAttribute = "LoadRatio";
        private const string s_IsMultiDriveAttribute = "IsMultiDrive";
        private const string s_NameAttribute = "Name";
        private const string s_IconAttribute = "Icon";
        private const string s_Icon_22CommMulitDrive = "22CommMultiDrive";
        private const string s_Icon_520MultiDrive = "520MultiDrive";
        private const string s_Icon_1769SM2MultiDrive = "1769SM2MultiDrive"; // NOT SUPPORTED
        #endregion

        #region ICatalogAdapter Implementation
        /// <summary>
        /// See ICatalogAdapter.SetCatalogData
        /// </summary>
        public void SetCatalogData(object auxData, object target)
        {
            ((DsiHostInfoClass)target).CatalogData = (HostInfoCatalogData)auxData;
        }

        /// <summary>
        /// See ICatalogAdapter.GetCatalogData
        /// </summary>
        public object GetCatalogData(System.Xml.XmlNode sourceData)
        {
            HostInfoCatalogData catalogData = new HostInfoCatalogData();

            // Child elements are handled in document order; unknown names are ignored, and a
            // repeated PrimaryPort or Catalog element overwrites the earlier values.
            foreach(XmlNode item in sourceData.ChildNodes)
            {
                switch (item.Name)
                {
                    case s_PrimaryPortTag:
                        catalogData.PrimaryPort = ParsePrimaryPort(item);
                        break;

                    case s_CatalogTag:
                        ParseCatalog(item, catalogData);
                        break;

                    // The presence of the element alone sets the flag; its content and attributes
                    // are never read, and a missing element leaves it false.
                    case s_IsPortsOrderedTag:
                        catalogData.IsOrderedPorts = true;
                        break;

                    case s_IsPf520Tag:
                        catalogData.IsPf520_Single = true;
                        break;

                    // Each Peripheral element adds one entry keyed by its port, so two peripherals
                    // on the same port make the dictionary Add throw.
                    case s_PeripheralTag:
                        ParsePeripheral(item, catalogData);
                        break;
                    default:
                        break;
                }
            }

            return catalogData;
        }


        /// <summary>
        /// See ICatalogAdapter.GetCatalogData
        /// </summary>
        public object GetCatalogData(object target)
        {
            return ((DsiHostInfoClass)target).CatalogData;
        }
        #endregion

        #region ICatalogAdapter Helper Methods
        /// <summary>
        /// Gets a peripheral item from the node and populates the collection of 
        /// DSI peripheral configuration items.
        /// </summary>
        /// <param name="item">The node that contains the Intiialization Data for an associated DSI peripheral config item.</param>
        /// <param name="catalogData">The collection to update</param>
        private void ParsePeripheral(XmlNode item, HostInfoCatalogData catalogData)
        {
            // DriverCodes, Port and LoadRatio are all required; a missing attribute gives a null
            // reference before Value can be read.
            List<uint> dpiDriverCodes = Math2.ParseDecListUInt(item.Attributes[s_DriverCodesAttribute].Value);
            PeripheralCatalogItemData peripheralItem = new PeripheralCatalogItemData();

            peripheralItem.Port = byte.Parse(item.Attributes[s_PortAttribute].Value, CultureInfo.InvariantCulture);
            peripheralItem.LoadRatio = uint.Parse(item.Attributes[s_LoadRatioAttribute].Value, CultureInfo.InvariantCulture);
            // Cast unboxes each boxed uint as DsiDriverCode, which succeeds only when the enum's
            // underlying type is uint. Duplicate codes are collapsed by the set.
            peripheralItem.DriverCodes.AddRange(dpiDriverCodes.Cast<DsiDriverCode>());

            // This runs on unfrozen data; after Freeze the dictionary is read-only and Add would
            // fail.
            catalogData.PeripheralInfo.Add(peripheralItem.Port, peripheralItem);
        }


        /// <summary>
        /// Gets the catalog item from the node and populates the collection of DSI catalog items.
        /// </summary>
        /// <param name="item">The node that contains the Intiialization Data for an associated DSI catalog item.</param>
        /// <param name="catalogData">The collection to update</param>
        private void ParseCatalog(XmlNode item, HostInfoCatalogData catalogData)
        {

            // IsMultiDrive is optional and is compared case-insensitively with "True", so "true"
            // and "TRUE" both count. Any other value leaves the flag as it was.
            XmlAttribute multiDriveAttr = item.Attributes[s_IsMultiDriveAttribute];
            if (multiDriveAttr.IsNotNull() && string.Equals(multiDriveAttr.Value, true.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                catalogData.AppCatalogData.IsMultidrive = true;
            }

            // Name and Icon are required, unlike IsMultiDrive.
            catalogData.AppCatalogData.Name = item.Attributes[s_NameAttribute].Value;
            switch (item.Attributes[s_IconAttribute].Value)
            {
                case s_Icon_22CommMulitDrive:
                    catalogData.AppCatalogData.Icon = LORLEVEX.Model.DSI.Properties.Resources.MultiDriveA;
                    break;
                case s_Icon_520MultiDrive:
                    catalogData.AppCatalogData.Icon = LORLEVEX.Model.DSI.Properties.Resources.MultiDrive_520A;
                    break;
                // Icon names not listed here, including the 1769SM2 one, give no icon rather than
                // an error.
                default:
                    catalogData.AppCatalogData.Icon = null;
                    break;
            }
        }

        /// <summary>
        /// Gets primary port from the node
        /// </summary>
        /// <param name="item">The node that contains the Intiialization Data for an associated DSI catalog item.</param>
        private byte ParsePrimaryPort(XmlNode item)
        {
            // The primary port goes through Math2.ParseIntegerByte, while the peripheral port uses
            // byte.Parse with the invariant culture, so the two may accept different text.
            return Math2.ParseIntegerByte(item.Attributes[s_PortAttribute].Value);
        }
        #endregion
    }
}

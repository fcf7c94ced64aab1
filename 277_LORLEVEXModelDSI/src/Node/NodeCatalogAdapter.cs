namespace LORLEVEX.Model.DSI.Node
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DSI.HostInfo;
    using LORLEVEX.Utilities;

    using DraroVioBrandCode = LORLEVEX.Model.StdDrive.DraroVioBrandCode;

    internal class NodeCatalogAdapter : ICatalogAdapter
    {

        #region Constant Names

        #region Attributes

        private const string s_IdString = "ID";

        #endregion

        #region Elements

        /// <summary>
        /// Name of mapping of driver codes to identities.
        /// </summary>
        private const string s_DriverCodesToIdentitiesString = "DriverCodesToIdentities";

        /// <summary>
        /// Name of moduleIdentity element.
        /// </summary>
        private const string s_ModuleIdentityString = "ModuleIdentity";

        /// <summary>
        /// Name of min-max element.
        /// </summary>
        private const string s_MinMaxString = "MinMax";

        /// <summary>
        /// Name of min element.
        /// </summary>
        private const string s_MinString = "Min";

        /// <summary>
        /// Name of max element.
        /// </summary>
        private const string s_MaxString = "Max";

        /// <summary>
        /// Name of FamilyCode element.
        /// </summary>
        private const string s_FamilyCodeString = "FamilyCode";

        /// <summary>
        /// Name of ConfigurationCode element.
        /// </summary>
        private const string s_ConfigCodeString = "ConfigCode";

        /// <summary>
        /// Name of DriverCode element.
        /// </summary>
        private const string s_DriverCodeString = "DriverCode";

        /// <summary>
        /// Name of String element.
        /// </summary>
        private const string s_StringsString = "Strings";

        /// <summary>
        /// Name of String element.
        /// </summary>
        private const string s_StringString = "String";

        /// <summary>
        /// Name of "text" element
        /// </summary>
        private const string s_TextString = "Text";

        /// <summary>
        /// Name of "lcid" element
        /// </summary>
        private const string s_LcidString = "LCID";

        /// <summary>
        /// Name of attribute or element to indicate code
        /// </summary>
        private const string s_CodeString = "Code";

        /// <summary>
        /// Name of element to describe accessory parts for each node.
        /// </summary>
        private const string s_AccessoryModulesString = "AccessoryModules";

        /// <summary>
        /// Name of element to indicate brand
        /// </summary>
        private const string s_BrandString = "Brand";

        /// <summary>
        /// Name of element to describe hidden devices.
        /// </summary>
        private const string s_HiddenDeviceString = "HiddenDevice";

        /// <summary>
        /// Name of element to describe a catalog organization set.
        /// </summary>
        private const string s_CatalogOrganizationSetString = "CatalogOrganizationSet";
        #endregion

        #endregion

        #region ICatalogAdapter Members

        /// <summary>
        /// Sets the catalog data for the selected driver.
        /// </summary>
        /// <param name="auxData"><see param="auxData">GetCatalogData</see></param>
        /// <param name="target"><c>IDsiNode</c></param>
        public void SetCatalogData(object auxData, object target)
        {
            ((DsiNode)target).CatalogData = (DsiXmlLimiting)auxData;
        }

        /// <summary>
        /// Gets the catalog data for the provided node.  This puts the data
        /// into a custom format that can be stored in the node.
        /// </summary>
        /// <param name="sourceData">xml data to convert</param>
        /// <returns><c>DsiXmlLimiting</c>IDsiNode</returns>
        public object GetCatalogData(XmlNode sourceData)
        {
            var xmlLimiting = new DsiXmlLimiting();

            // Text strings are read first so catalog sets can look up their group names by id.
            this.ParseTextStrings(xmlLimiting.TextStrings, sourceData);

            // Brand must come before driver codes, accessories and catalog sets, since their
            // ranges are stamped with the brand read so far.
            bool catalogInitialized = false;
            foreach (XmlNode node in sourceData)
            {
                switch (node.Name)
                {
                    case s_BrandString:
                        xmlLimiting.Brand = (DraroVioBrandCode)Math2.ParseIntegerUInt(node.InnerText);
                        catalogInitialized = true;
                        break;

                    case s_HiddenDeviceString:
                        byte family = Math2.ParseIntegerByte(node.Attributes[s_FamilyCodeString].Value);
                        byte config = Math2.ParseIntegerByte(node.Attributes[s_ConfigCodeString].Value);
                        // Key example: family 0x12 with config 0x34 gives 0x3412, family in the
                        // low byte and config in the high byte.
                        xmlLimiting.HiddenDevices.Add((ushort)(family + (config << 8)));
                        break;

                    case s_DriverCodesToIdentitiesString:
                        // This check throws only while warning logging is on; otherwise the ranges
                        // take the default brand.
                        if (!catalogInitialized && Logger.Instance.IsWarnEnabled)
                        {
                            throw new Exception("Identity Set being made before brand is determined.");
                        }

                        foreach (XmlNode driverMapping in node.ChildNodes)
                        {
                            // Ignore unknown lines
                            if (driverMapping.Name != s_DriverCodeString)
                            {
                                continue;
                            }

                            var driverCode = (DsiDriverCode)Math2.ParseIntegerUInt(driverMapping.Attributes[s_CodeString].Value);
                            var moduleIdSet = new ModuleIdRangeSet();
                            ParseXmlToModuleIdRangeSet(moduleIdSet, driverMapping, xmlLimiting.Brand);
                            // A repeated driver code replaces the earlier range set.
                            xmlLimiting.DriverCodeToIdRange[driverCode] = moduleIdSet;
                        }

                        break;

                    case s_AccessoryModulesString:
                        if (!catalogInitialized && Logger.Instance.IsWarnEnabled)
                        {
                            throw new Exception("Accessory IDs being made before brand is determined.");
                        }

                        ParseXmlToModuleIdRangeSet(xmlLimiting.AccessoryModules, node, xmlLimiting.Brand);
                        break;

                    case s_CatalogOrganizationSetString:
                        if (!catalogInitialized)
                        {
                            // Unlike the two checks above, this one throws whatever the logging
                            // level.
                            throw new ArgumentException("Catalog Organization String Set being made before brand is determined.");
                        }

                        var catalogSet = ParseXmlToCatalogSet(node, xmlLimiting.TextStrings, xmlLimiting.Brand);
                        xmlLimiting.CatalogOrganizationSets.Add(catalogSet);
                        break;
                }
            }

            return xmlLimiting;
        }

        private CatalogOrganizationSet ParseXmlToCatalogSet(XmlNode xmlNode, TextStrings textStrings, DraroVioBrandCode brand)
        {
            var catalogSet = new CatalogOrganizationSet();
            ParseXmlToModuleIdRangeSet(catalogSet.RangeSet, xmlNode, brand);
            // A missing ID attribute throws a null reference exception before this empty check
            // runs.
            string id = xmlNode.Attributes[s_IdString].Value;
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("name doesn't value for attribute");
            }

            string title;                       
            // An id with no text leaves the group name null instead of failing.
            textStrings.TryGetText(id, out title);
            catalogSet.GroupName = title;

            // Nested catalog sets are parsed recursively, so the XML depth sets the tree depth.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                if (node.Name != s_CatalogOrganizationSetString)
                {
                    continue;
                }
                catalogSet.Children.Add(ParseXmlToCatalogSet(node, textStrings, brand));
            }

            return catalogSet;
        }

        #region ShareWithPcNode

        /// <summary>
        /// This function will convert the an Xml node back into a range set.
        /// </summary>
        /// <param name="rangeSet">Range Set to populate</param>
        /// <param name="identitySet">Xml Node to read from</param>
        /// <param name="brand">brand this node belongs to</param>
        public static void ParseXmlToModuleIdRangeSet(ModuleIdRangeSet rangeSet, XmlNode identitySet, DraroVioBrandCode brand)
        {
            // Only ModuleIdentity children become ranges; other elements are skipped.
            foreach (XmlNode moduleRange in identitySet.ChildNodes)
            {
                if (moduleRange.Name != s_ModuleIdentityString)
                {
                    continue;
                }

                rangeSet.Ranges.Add(ParseXmlToModuleIdRange(moduleRange, brand));
            }
        }

        /// <summary>
        /// This will get the catalog data to save off in the file
        /// </summary>
        /// <param name="target"><c>IDsiNode</c> from which to get data</param>
        /// <returns><c>DsiXmlLimiting</c> for the file</returns>
        public object GetCatalogData(object target)
        {
            return ((DsiNode)target).CatalogData;
        }

        /// <summary>
        /// This function will parse the xml nodes and localizations from
        /// the xml document.
        /// </summary>
        /// <param name="toPopulate">Items to populate</param>
        /// <param name="outerNode">Xml node to read from</param>
        public void ParseTextStrings(TextStrings toPopulate, XmlNode outerNode)
        {
            var stringsNode = outerNode.SelectSingleNode(s_StringsString);

            // Every catalog entry must hold a Strings element; without one the whole catalog load
            // fails.
            if (stringsNode == null)
            {
                throw new Exception("No localized strings");
            }

            foreach (XmlNode stringSet in stringsNode.ChildNodes)
            {
                if (stringSet is XmlComment)
                {
                    // No comments
                    continue;
                }

                // Within Strings, any element other than String is an error rather than being
                // skipped.
                if (stringSet.Name != s_StringString)
                {
                    throw new Exception("Non-String in Strings XmlNode");
                }

                string id = stringSet.Attributes[s_IdString].Value;
                this.PopulateLanguageStrings(stringSet, toPopulate, id);
            }
        }
        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// This function will get a language string from the tags specified and
        /// place it into the localized strings catalog
        /// </summary>
        /// <param name="stringSet">Xml node containing strings</param>
        /// <param name="toPopulate">Items to populate</param>
        /// <param name="idText">Identifier for the localized string</param>
        private void PopulateLanguageStrings(XmlNode stringSet, TextStrings toPopulate, string idText)
        {
            int lcid;
            foreach (XmlNode childNode in stringSet.ChildNodes)
            {
                if (childNode is XmlComment)
                {
                    // Don't look at comments
                    continue;
                }
                else if (childNode.Name != s_TextString)
                {
                    continue;
                }

                // A Text element without an LCID attribute throws here.
                lcid = Math2.ParseIntegerInt(childNode.Attributes[s_LcidString].Value);
                toPopulate.Add(idText, lcid, childNode.InnerText);
            }
        }

        /// <summary>
        /// This will parse the Xml document to create a range of end points
        /// for two modules.
        /// </summary>
        /// <param name="moduleIdentity">Xml node</param>
        /// <param name="brand">Brand to assign to this identity.</param>
        /// <returns>Dictionary holding sets of identities.</returns>
        public static ModuleIdRange ParseXmlToModuleIdRange(XmlNode moduleIdentity, DraroVioBrandCode brand)
        {
            var catalogMinXml = new ModuleIdRange();
            catalogMinXml.Brand = brand;

            foreach (XmlNode node in moduleIdentity.ChildNodes)
            {
                // Only FamilyCode is read; other children of a module identity are ignored.
                switch (node.Name)
                {
                    case s_FamilyCodeString:
                        catalogMinXml.FamilyCode = ParseXmlToValueRange(node);
                        break;
                }
            }

            return catalogMinXml;
        }

        /// <summary>
        /// This function will read an identity statement and then create
        /// a new value range out of it.
        /// </summary>
        /// <param name="node">Xml node</param>
        /// <returns>value range for xml node</returns>
        public static ValueRange ParseXmlToValueRange(XmlNode node)
        {
            byte min = 0;
            byte max = 0;

            if (!node.HasChildNodes)
            {
                throw new ArgumentException("Unable to parse ValueRange: No child nodes in provided node");
            }

            // A text first child means one fixed value, so min and max are equal; 7 gives the
            // range 7 to 7.
            if (node.ChildNodes[0] is XmlText)
            {
                min = Math2.ParseIntegerByte(node.InnerText);
                max = min;

                return new ValueRange(min, max);
            }
            else
            {
                // Restriction.  
                var minMax = node.SelectSingleNode(s_MinMaxString);

                if (minMax == null)
                {
                    throw new ArgumentException("Unable to parse ValueRange: no value, nor min-max");
                }

                // Otherwise, use this
                min = Math2.ParseIntegerByte(minMax.Attributes[s_MinString].Value);
                // Both Min and Max must be present and fit in a byte.
                max = Math2.ParseIntegerByte(minMax.Attributes[s_MaxString].Value);
            }

            return new ValueRange(min, max);
        }

        #endregion
    }
}
